using Google2u;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PeriodicAdsManager : MonoBehaviour
{
    // This will be used to compare to our goal
    private TimeSpan timeSpan;
    private Coroutine timerRoutine;

    #region UnityHooks
    void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
        timerRoutine = StartCoroutine(TimerRoutine());
    }

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
        }
    }
    #endregion

    #region Main
    void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        // If this is listening to rewarded videos
        if(action == PlayerAction.OnRewardedAds)
        {
            lastEvent = PlayerDataManager.Instance.GetLastAdEvent();
        }
    }

    private IEnumerator TimerRoutine()
    {
        double requiredMinutes = 5;
        if(GameSettings.useTestAds)
        {
            requiredMinutes = 0.0003;
        }

        // We need at lest a second for our player data manager to load up
        yield return delay;

        // Fetch the last ad event
        lastEvent = PlayerDataManager.Instance.GetLastAdEvent();

        // Begin looping
        while (true)
        {
            // Determine if our player is eligible to watch an ad
            timeSpan = UnbiasedTime.Instance.Now() - lastEvent;

            // Compare the elapsed minutes against the required minutes
            if (timeSpan.TotalMinutes > requiredMinutes)
            {
                isWatchable = true;
            }
            else
            {
                isWatchable = false;
            }

            // If our ad is not watchable, display a timer
            if (!isWatchable)
            {
                timerLabel.text = TimeTools.ConvertSecondsToStringFormat((60 * 5) - timeSpan.TotalSeconds, "{1}m {2}s", "0");
            }

            // If our ad is watchable, display the Free ad string
            else
            {
                // Read these from UIDB
                timerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.FreeCoins).GetStringDataByIndex(GameManager.language).ToUpper();
            }

            // Wait for the next SS
            yield return delay;
        }
    }

    public void ShowRewardedVideo()
    {
        // Check first if the video is even available so that we don't waste the player's time
        if (isWatchable)
        {
            adButton.ShowRewardedVideo(HandleShowResult);
        }
        else
        {
            // ERROR SOUND
            AudioManager.Instance.Play("event:/UI/Error", 0f);

            // Let's show a message to the player that this ad isn't watchable
            GenericPromptManager.Instance.ShowError(PromptsDB.Instance.GetRow(PromptsDB.rowIds.AdNotAvailable).GetStringDataByIndex(GameManager.language));
        }
    }

    private void HandleShowResult(bool result)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewAds);

        //Instantiate the Reward and show it to player
        if (result)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            // Store our last event
            PlayerDataManager.Instance.SaveAdEvent(UnbiasedTime.Instance.Now());

            // Update to show that we are no longer watchable
            lastEvent = UnbiasedTime.Instance.Now();

            // Randomize amount of coins to issue to player
            List<Reward> rewards = new List<Reward>();
            rewards.Add(new Reward(RewardType.COIN, GameSettings.adCoinRewards[UnityEngine.Random.Range(0, GameSettings.adCoinRewards.Length)]));
            RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);

            RewardManager.Instance.ShowRewardMenu(true, false, false);

            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRewardedAds);

        }
        else if (!result)
        {
            Debug.LogWarning("Video failed to show");

            // Give a message to the player that the ad failed to show
            GenericPromptManager.Instance.ShowGenericPromptMenu(
                new GenericPromptData(
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.AdFailed).GetStringDataByIndex(GameManager.language),
                    null,
                    PopUpColor.VIOLET,
                    icon.sprite));

            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnFailedAds);
        }	
    }
    #endregion
    #region Components
    [SerializeField]
    bool isWatchable = true;
    [SerializeField]
    AdsButton adButton;
    [SerializeField]
    GameObject buttonFlash;
    [SerializeField]
    Image icon;
    [SerializeField]
    Text timerLabel;
    [SerializeField]
    DateTime lastEvent;
    WaitForSeconds delay = new WaitForSeconds(1f);
    #endregion
}
