/*
 * Picks whether the canvas scaler matches width or height from the screen's aspect ratio, once in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAdjuster : MonoBehaviour
{

    public CanvasScaler canvasScaler;

    private float lockThreshold = 0.55f;

    private void Awake()
    {
        if (!canvasScaler)
        {
            canvasScaler = GetComponent<CanvasScaler>();
        }

        float aspectThreshold = (float)Screen.width / (float)Screen.height;

        // A 9:16 screen gives 0.5625, which is above the threshold and so matches height (1); only
        // taller screens match width (0).
        if (aspectThreshold <= lockThreshold)
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
    }
}
