/*
 * Shows a menu button for the fortune wheel only while a seasonal event in fortune-wheel mode is
 * active, and keeps a label with the time left until the next spin. Enabling the button subscribes
 * it to the seasonal event manager's enable and disable events and checks the current state at
 * once. Setup hooks the wheel's end-of-spin event, so the label is recomputed after every spin.
 * RefreshLabel chooses between a running countdown and the claim text, and a click opens the wheel
 * menu through the wheel manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheelButton : MonoBehaviour {

    [SerializeField]
    private GameObject root;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Text timerLabel;

    /// <summary>
    /// Five hours by default, replaced in Awake by the hour count from game settings.
    /// </summary>
    public TimeSpan hoursBetweenSpins = new TimeSpan(5, 0, 0);

    /// <summary>
    /// Shared by every countdown step, so the label changes every 30 seconds and shows only hours
    /// and minutes.
    /// </summary>
    private readonly WaitForSeconds delay = new WaitForSeconds(30.0f);

    private const string timeFormat = "{0}h {1}m";

    private void Awake() {
        hoursBetweenSpins = new TimeSpan(GameSettings.hoursBetweenSpins, 0, 0);
    }

    private void OnEnable()
    {
        // Hidden first; CheckEvent shows it again if the current event qualifies.
        root.SetActive(false);
        button.onClick.AddListener(OnButtonClick);

        // Subscriptions happen only when a seasonal event manager exists; without one the button
        // stays hidden.
        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnEnableEvent += InitializeFortuneWheelSetup;

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnDisableEvent += DisableFortuneWheel;

        CheckEvent();
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(OnButtonClick);

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnEnableEvent -= InitializeFortuneWheelSetup;

        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnDisableEvent -= DisableFortuneWheel;
        
        if (FortuneWheelManager.Instance)
        {
            FortuneWheelManager.Instance.fortuneWheel.OnEndedSpin -= RefreshLabel;
        }
    }

    private void CheckEvent()
    {
        if (SeasonalEventManager.Instance)
        {
            Debug.Log("CheckEvent");
            if (SeasonalEventManager.Instance.state == SeasonalEventStatus.Active && SeasonalEventManager.Instance.eventData.eventMode == EventMode.FortuneWheel)
                InitializeFortuneWheelSetup();
            else
                DisableFortuneWheel();
        }
        else
        {
            DisableFortuneWheel();

        }
    }


    private void InitializeFortuneWheelSetup(params string[] param)
    {
        if (SeasonalEventManager.Instance.eventData.eventMode == EventMode.FortuneWheel)
        {
            ResourcesManager.Instance.LoadResource("FortuneWheel");
                      
            // Removing before adding keeps a single subscription when the enable event fires more
            // than once.
            FortuneWheelManager.Instance.fortuneWheel.OnEndedSpin -= RefreshLabel;
            FortuneWheelManager.Instance.fortuneWheel.OnEndedSpin += RefreshLabel;
    

            // RefreshLabel ignores its index, so 0 only satisfies the end-of-spin signature.
            RefreshLabel(0);
            root.SetActive(true);
        }
    }

    private void DisableFortuneWheel(params string[] param) {
                root.SetActive(false);
    }

    private void OnButtonClick() {
        AudioManager.Instance.Play("event:/UI/Confirm");

        FortuneWheelManager.Instance.ShowFortuneWheelMenu();
    }

    /// <summary>
    /// Reads the last spin time once, then rewrites the label every 30 seconds; with a 5 hour
    /// interval and 3h 20m elapsed it shows "1h 40m", and once the interval has passed it shows the
    /// claim text.
    /// </summary>
    private IEnumerator Countdown() {
        DateTime lastSpin = PlayerDataManager.Instance.GetLastFortuneWheelEvent();
        while (true) {
            TimeSpan timeSinceLastSpin = ServerTime.Instance.now - lastSpin;
            if (timeSinceLastSpin.TotalHours < hoursBetweenSpins.TotalHours) {
                TimeSpan remaining = hoursBetweenSpins - timeSinceLastSpin;
                timerLabel.text = string.Format(timeFormat, remaining.Hours, remaining.Minutes);
            }
            else {
                
                timerLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();
                StopAllCoroutines();
            }
            yield return delay;
        }
    }

    /// <summary>
    /// Restarting through StopAllCoroutines leaves only one countdown writing the label.
    /// </summary>
    private void RefreshLabel(int index) {
        DateTime lastSpin = PlayerDataManager.Instance.GetLastFortuneWheelEvent();
        TimeSpan timeSinceLastSpin = ServerTime.Instance.now - lastSpin;
        if (timeSinceLastSpin.TotalHours < hoursBetweenSpins.TotalHours) {
            StopAllCoroutines();
            StartCoroutine(Countdown());
        }
        else {
            timerLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();
            StopAllCoroutines();
        }
    }
}
