/*
 * Base of menus that fade in as a whole (RewardManager, HeroPanelManager). HideCanvasGroup makes
 * the menu's canvas group invisible at once; FadeInCanvasGroup brings it back to full alpha at
 * speed alpha per second of real time, so it also fades in while the game is paused. A new call
 * replaces a fade still running.
 */
using System.Collections;
using UnityEngine;

public class CanvasRoot : MonoBehaviour
{
    [SerializeField]
    protected CanvasGroup canvasGroup;

    private Coroutine fadeRoutine;

    /// <summary>
    /// The scene's canvas group, or the one on this object when the scene gives none.
    /// </summary>
    private CanvasGroup Group
    {
        get
        {
            if (!canvasGroup)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }
            return canvasGroup;
        }
    }

    public void FadeInCanvasGroup(float speed)
    {
        StopFade();
        fadeRoutine = StartCoroutine(FadeInRoutine(speed));
    }

    public void HideCanvasGroup()
    {
        StopFade();
        Group.alpha = 0f;
    }

    private void StopFade()
    {
        if (fadeRoutine != null)
        {
            StopCoroutine(fadeRoutine);
            fadeRoutine = null;
        }
    }

    private IEnumerator FadeInRoutine(float speed)
    {
        while (Group.alpha < 1f)
        {
            Group.alpha = Mathf.MoveTowards(Group.alpha, 1f, speed * Time.unscaledDeltaTime);
            yield return null;
        }
        fadeRoutine = null;
    }
}
