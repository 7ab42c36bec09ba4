/*
 * Flashes the whole screen a color that fades out: red when the team is hurt or lost, white for
 * reveals. The fade runs on unscaled time, so it also plays during slow motion and pauses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFlashManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static ScreenFlashManager _instance;

    public static ScreenFlashManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public Image flashImage;
    public Color redFlashColor = new Color(1f, 0f, 0f, 0.6f);
    public Color whiteFlashColor = new Color(1f, 1f, 1f, 0.8f);
    public float flashDuration = 0.3f;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void FlashRed()
    {
        Flash(redFlashColor);
    }

    public void FlashWhite()
    {
        Flash(whiteFlashColor);
    }

    void Flash(Color flashColor)
    {
        // A new flash replaces one still fading.
        StopAllCoroutines();
        StartCoroutine(FlashRoutine(flashColor));
    }

    IEnumerator FlashRoutine(Color flashColor)
    {
        flashImage.gameObject.SetActive(true);

        float elapsed = 0f;
        Color color = flashColor;

        while (elapsed < flashDuration)
        {
            color.a = Mathf.Lerp(flashColor.a, 0f, elapsed / flashDuration);
            flashImage.color = color;

            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }

        color.a = 0f;
        flashImage.color = color;
        flashImage.gameObject.SetActive(false);
    }
}
