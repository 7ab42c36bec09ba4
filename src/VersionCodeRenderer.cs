/*
 * Copies GameSettings.versionCode into a UI text label on Start, if a GameSettings instance
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionCodeRenderer : MonoBehaviour
{
    [SerializeField]
    private Text label;

    private void Start()
    {
        if (GameSettings.Instance)
        {
            label.text = GameSettings.versionCode;
        }
    }
}
