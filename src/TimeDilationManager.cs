/*
 * Slow motion for dramatic moments (defeat, revive): time drops to slowTimeScale and eases back to
 * normal over slowMotionTime real seconds. If something else takes over the time scale meanwhile
 * (a pause, or combat forcing real time), the slow motion lets go of it.
 */
using System.Collections;
using UnityEngine;

public class TimeDilationManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static TimeDilationManager _instance;

    public static TimeDilationManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public float slowTimeScale = 0.2f;
    public float slowMotionTime = 1f;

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

    public void StartSlowMotion()
    {
        StopAllCoroutines();
        StartCoroutine(SlowMotionRoutine());
    }

    IEnumerator SlowMotionRoutine()
    {
        float dilatedScale = slowTimeScale;
        Time.timeScale = dilatedScale;

        float elapsed = 0f;
        while (elapsed < slowMotionTime)
        {
            yield return null;

            if (CombatManager.Instance && CombatManager.forceRealTime)
            {
                Time.timeScale = 1f;
                yield break;
            }

            // Someone else set the time scale (e.g. a pause): leave it to them.
            if (Time.timeScale != dilatedScale)
            {
                yield break;
            }

            elapsed += Time.unscaledDeltaTime;
            dilatedScale = Mathf.Lerp(slowTimeScale, 1f, elapsed / slowMotionTime);
            Time.timeScale = dilatedScale;
        }

        Time.timeScale = 1f;
    }
}
