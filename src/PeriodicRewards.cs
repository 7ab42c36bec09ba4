using Google2u;
using NotificationSamples;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PeriodicRewards : MonoBehaviour {
    #region Fields

    [Header("Setup")]
    [SerializeField]
    Text timerLabel;
    [SerializeField]
    Button claimButton;
    [SerializeField]
    GameObject claimButtonFlash;
    [SerializeField]
    Image icon;

    [Header("Data")]
    bool _isClaimable = false;
    public bool isClaimable { get { return _isClaimable; } }
    [SerializeField]
    DateTime lastEvent;
    TimeSpan timeSpan;
    WaitForSeconds delay = new WaitForSeconds(1f);
    Coroutine timerRoutine;
    #endregion

    private void OnEnable()
    {
        timerRoutine = StartCoroutine(TimerRoutine());
    }

    private void OnDisable()
    {
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
        }
    }

    IEnumerator TimerRoutine()
    {
        // We need at lest a second for our player data manager to load up
        yield return delay;

        // Fetch the last periodic reward event
        lastEvent = PlayerDataManager.Instance.GetLastPeriodicRewardEvent();

        // Begin looping
        while (true)
        {
            // Refresh the time since the last claim
            timeSpan = UnbiasedTime.Instance.Now() - lastEvent;

            // Claimable once three hours have passed
            if (timeSpan.TotalHours > 3)
            {
                _isClaimable = true;
            }
            else
            {
                _isClaimable = false;
            }

            // If we are not claimable, display a timer
            if (!_isClaimable)
            {
                timerLabel.text = TimeTools.ConvertSecondsToStringFormat((3600 * 3) - timeSpan.TotalSeconds, "{0}h {1}m", "00");
            }

            // If we are claimable, display the claimable string
            else
            {
                // Read these from UIDB
                timerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();
            }

            // Wait for the next SS
            yield return delay;
        }   
    }

    public void ClaimRewards()
    {
        if (isClaimable)
        {
            // Highlight sfx
            AudioManager.Instance.Play("event:/UI/Confirm", 0f);

            // Crystals and stuff
            List<Reward> rewards = new List<Reward>();

            float rand = UnityEngine.Random.Range(0f, 100f);

            // Randomize rewards types
            // Coins
            if (rand < GameSettings.periodicCoinChance)
            {
                rewards.Add(new Reward(RewardType.COIN, GameSettings.periodicCoinRewards[UnityEngine.Random.Range(0, GameSettings.periodicCoinRewards.Length)]));
            }
            // Crystals
            else if(rand < GameSettings.periodicCoinChance + GameSettings.periodicCrystalChance)
            {
                rewards.Add(new Reward(RewardType.CRYSTAL, 10));
            }
            // Or Junk cards
            else
            {
                CharacterNameDB.rowIds heroName = CharacterNameDB.rowIds.Buddy;

                // Only grant released cards
                do
                {
                    heroName = GameSettings.commonCards[UnityEngine.Random.Range(0, GameSettings.commonCards.Count)];
                } while (!CharacterDataUtility.Instance.isReleased(heroName.ToString()));

                rewards.Add(new Reward(heroName, UnityEngine.Random.Range(4, 8), !CharacterDataManager.Instance.HasCharacter(heroName.ToString())));
            }

            // Push notifs
            PlayerActionTracker.OnPlayerAction += HandlePlayerAction;

            RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);

            RewardManager.Instance.ShowRewardMenu(true, false, false);

            // Store our last event
            PlayerDataManager.Instance.SavePeriodicRewardEvent(UnbiasedTime.Instance.Now());

            // Refresh the last event
            lastEvent = PlayerDataManager.Instance.GetLastPeriodicRewardEvent();

            // Refresh claimable bool
            _isClaimable = false;
        }

        // If not claimable, err sfx
        else
        {
            // ERROR PROMPT
            AudioManager.Instance.Play("event:/UI/Error", 0f);

            GenericPromptManager.Instance.ShowGenericPromptMenu(
                new GenericPromptData(
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoFreeGift).GetStringDataByIndex(GameManager.language),
                    null,
                    PopUpColor.VIOLET,
                    icon.sprite));
        }

    }

    void HandlePlayerAction(PlayerAction action, string[] param)
    {
        if(action == PlayerAction.OnClaimRewards)
        {
            InitiatePushNotificationRegistration();
        }
    }

    void InitiatePushNotificationRegistration()
    {
        // we will only do this once
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;

        ApplePushNotificationsManager.Instance.RegisterPushNotifications();
        AndroidPushNotificationsManager.Instance.RegisterPushNotifications();
    }
}
