/*
 * A small tween on a UI or sprite object: bounces, flashes and glows. DoTween runs progress from 0
 * to 1 over duration seconds of real time, DoReverseTween from 1 back to 0, and StopTween halts it
 * where it is. The tweened colour goes from startColor to endColor with progress (Shield sets them
 * per shield kind). A looping tween plays back and forth for as long as the component is enabled,
 * which is how a pulsing label is switched on and off.
 */
using UnityEngine;

public class Tweener : MonoBehaviour
{
    public Color startColor = Color.white;
    public Color endColor = Color.white;
    public float duration = 0.3f;
    public bool loop;

    /// <summary>
    /// Where the tween is, from 0 (start) to 1 (end).
    /// </summary>
    public float progress { get; private set; }
    public Color color { get { return Color.Lerp(startColor, endColor, progress); } }
    public bool isPlaying { get; private set; }

    private float direction = 1f;

    void OnEnable()
    {
        if (loop)
        {
            DoTween();
        }
    }

    public void DoTween()
    {
        progress = 0f;
        direction = 1f;
        isPlaying = true;
    }

    public void DoReverseTween()
    {
        progress = 1f;
        direction = -1f;
        isPlaying = true;
    }

    public void StopTween()
    {
        isPlaying = false;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }

        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        progress = Mathf.Clamp01(progress + direction * step);

        bool reachedEnd = direction > 0f ? progress >= 1f : progress <= 0f;
        if (reachedEnd)
        {
            if (loop)
            {
                direction = -direction;
            }
            else
            {
                isPlaying = false;
            }
        }
    }
}
