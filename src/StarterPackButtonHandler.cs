/*
 * Runs the starter pack's 48-hour countdown. Initialize shows the button and starts a coroutine
 * that, once a second, measures the time since the saved promo start. It pushes the remaining time
 * to its own label and to StarterPackManager. Once more than 48 hours have passed, it writes "-"
 * and hides itself.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackButtonHandler : MonoBehaviour
{
    [SerializeField]
    private DateTime lastEvent;
    private TimeSpan timeSpan;
    public Text timerLabel;
    private WaitForSeconds delay = new WaitForSeconds(1f);
    private bool _isClaimable = true;

    public void Initialize()
    {
        gameObject.SetActive(true);
        StartCoroutine(TimerRoutine());
    }

    public void DisableAndHideButton()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    IEnumerator TimerRoutine()
    {

        yield return delay;

        // The start time is read once, after the first one-second wait, and reused on every tick.
        lastEvent = PlayerDataManager.Instance.GetPromoStartTime();

        while (true)
        {
            timeSpan = UnbiasedTime.Instance.Now() - lastEvent;

            if (timeSpan.TotalHours > 48)
            {
                _isClaimable = false;
            }
            else
            {
                _isClaimable = true;
            }

            if (_isClaimable)
            {
                // 172800 is 48 hours in seconds, so after 1 hour the label is formatted from
                // 169200 seconds.
                timerLabel.text = TimeTools.ConvertSecondsToStringFormat((172800 - timeSpan.TotalSeconds), "{0}:{1}:{2}", "00");
                StarterPackManager.Instance.SetTimer(timerLabel.text);
            }
            else
            {
                timerLabel.text = "-";
                StarterPackManager.Instance.SetTimer(timerLabel.text);
                // StopAllCoroutines inside this call ends this coroutine, so the loop stops here.
                DisableAndHideButton();
            }

            yield return delay;
        }
    }
}
