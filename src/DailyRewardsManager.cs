/*
 * Runs a sixteen-day reward calendar. It builds the card views, creates and saves a reward set
 * from the manifest, drives the claim countdown and passes claimed rewards to the reward system.
 * Initialize runs shortly after Awake: it spawns one card per day, creates a set when the saved
 * one is missing or fails the check, and renders all cards. While the component is enabled, a
 * coroutine compares the unbiased clock with the saved last event time once a second to enable the
 * claim button. ClaimRewards grants the reward at the saved claimed count, advances that count and
 * starts a new set after the sixteenth claim.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class DailyRewardsManager : MonoBehaviour
{
    [Header("Setup")]
    public List<DailyReward> dailyRewardsManifest = new List<DailyReward>();

    [SerializeField] private DailyRewardCard dailyRewardCardTemplate;
    [SerializeField] private Transform contentRoot;
    [SerializeField] private Button claimButton;
    [SerializeField] private Text timerLabel;
    [SerializeField] private GameObject claimButtonFlash;

    private List<DailyRewardCard> dailyRewardCardsList = new List<DailyRewardCard>();

    /// <summary>
    /// One cached wait object is reused for every tick of the timer coroutine.
    /// </summary>
    private WaitForSeconds delay = new WaitForSeconds(1f);

    [Header("Data")]
    private bool _isClaimable;
    public bool isClaimable { get { return _isClaimable; } }

    [SerializeField] private System.DateTime lastEvent;

    private System.TimeSpan timeSpan;

    /// <summary>
    /// Heroes already chosen for the current set, used to keep hero rewards within one set
    /// distinct.
    /// </summary>
    private List<CharacterNameDB.rowIds> generatedHeroesInPool = new List<CharacterNameDB.rowIds>();

    private Coroutine timerRoutine;

    private void Awake()
    {
        // Initialize runs 0.2 seconds after Awake via Invoke, so the cards and reward data are not
        // ready during Awake itself.
        Invoke("Initialize", 0.2f);
    }

    private void Initialize()
    {
        // Generate cards
        for (int i = 0; i < 16; i++)
        {
            GameObject newCard = Instantiate<GameObject>(dailyRewardCardTemplate.gameObject, contentRoot);
            newCard.name = "DailyRewardCard " + i.ToString();
            newCard.SetActive(true);
            dailyRewardCardsList.Add(newCard.GetComponent<DailyRewardCard>());
        }

        // Generate rewards on first startup
        if (PlayerDataManager.Instance.GetDailyRewardsData().Count < 1 || PlayerDataManager.Instance.GetDailyRewardsData()[0].quantity < 1000)
        {
            GenerateNewRewards(true);
        }

        RenderRewardsMenu();
        InitializeNotice();
    }

    // Report claimable reward
    private void InitializeNotice()
    {
        if (CheckIsRewardClaimable())
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDailyRewardBecameClaimable);
        }
    }

    public static bool CheckIsRewardClaimable()
    {
        // Only activate after the required progress
        if (PlayerDataManager.Instance.GetPlayerProgress() >= GameSettings.dailyRewardsCheckAtProgress)
        {
            // Claiming needs the progress gate met and strictly more than 24 hours since the saved
            // last event on the unbiased clock; for example, 24.5 hours returns true and exactly
            // 24 returns false.
            if ((UnbiasedTime.Instance.Now() - PlayerDataManager.Instance.GetLastDailyRewardsEvent()).TotalHours > 24)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    private void OnEnable()
    {
        // The countdown starts each time the component is enabled and is stopped on disable, so it
        // only ticks while enabled.
        timerRoutine = StartCoroutine(TimerRoutine());
    }

    private void OnDisable()
    {
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
            timerRoutine = null;
        }
    }

    private IEnumerator TimerRoutine()
    {
        yield return delay;

        // The last event time is cached here and refreshed by ClaimRewards and GenerateNewRewards;
        // other changes to the saved value are not seen until the coroutine restarts.
        lastEvent = PlayerDataManager.Instance.GetLastDailyRewardsEvent();

        while (true)
        {
            timeSpan = UnbiasedTime.Instance.Now() - lastEvent;

            if (timeSpan.TotalHours > 24)
            {
                _isClaimable = true;
            }
            else
            {
                _isClaimable = false;
            }

            // The button and its flash follow the same flag, so the button can only be pressed
            // once the wait has passed.
            claimButton.interactable = _isClaimable;
            claimButtonFlash.SetActive(_isClaimable);

            // Countdown
            if (!_isClaimable)
            {
                // Remaining time is 86400 seconds minus the elapsed seconds; with 23 hours elapsed
                // that leaves 3600 seconds, which is formatted into the three-field pattern with
                // the given padding.
                timerLabel.text = TimeTools.ConvertSecondsToStringFormat(24 * 60 * 60 - timeSpan.TotalSeconds, "{0}:{1}:{2}", "00");
            }
            else
            {
                timerLabel.text = "0:00:00";
            }
            
            yield return delay;
        }
    }

    [ContextMenu("Force Regenerate")]
    private void ForceRegenerate()
    {
        GenerateNewRewards(true);
    }

    /// <summary>
    /// Passing true saves a timestamp far in the past, so the first day can be claimed at once;
    /// passing false saves the current time, so the new set waits a full 24 hours. In both cases
    /// the claimed count drops to 0 and the hero pool is cleared before sixteen new rewards are
    /// built and saved.
    /// </summary>
    private void GenerateNewRewards(bool firstInit)
    {
        // PAIN: Weird hack, to generate rewards right away in first time save instead of next claim
        if (firstInit)
        {
            PlayerDataManager.Instance.SaveDailyRewardsEvent(new System.DateTime(2000, 1, 1)); // Jan 1 2000
        }
        else
        {
            PlayerDataManager.Instance.SaveDailyRewardsEvent(UnbiasedTime.Instance.Now());
        }

        lastEvent = PlayerDataManager.Instance.GetLastDailyRewardsEvent();

        // Reset claim
        PlayerDataManager.Instance.SaveDailyRewardsClaimed(0);

        List<Reward> newDailyRewards = new List<Reward>();
        generatedHeroesInPool = new List<CharacterNameDB.rowIds>();

        for (int i = 0; i < 16; i++)
        {
            newDailyRewards.Add(CreateRewardFromManifestItem(dailyRewardsManifest[i]));
        }

        PlayerDataManager.Instance.SaveDailyRewardsData(newDailyRewards);
    }


    private Reward CreateRewardFromManifestItem(DailyReward dailyReward)
    {
        Reward result = new Reward();

        // Medal entries become loot rewards and hero entries draw a hero of the entry's rarity; an
        // unhandled type logs an error and returns the default Reward.
        switch (dailyReward.rewardType)
        {
            case DailyRewardType.COIN:
                result = new Reward(RewardType.COIN, dailyReward.quantity);
                break;
            case DailyRewardType.CRYSTAL:
                result = new Reward(RewardType.CRYSTAL, dailyReward.quantity);
                break;
            case DailyRewardType.MEDAL:
                result = new Reward(Loot.Medal, dailyReward.quantity);
                break;
            case DailyRewardType.HERO:
                result = new Reward(GetRandomReleasedCharacterCardFromPool(dailyReward.rarity), dailyReward.quantity);
                break;
            default:
                Debug.LogError("Unhandled RewardType");
                break;
        }

        return result;
    }

    private CharacterNameDB.rowIds GetRandomReleasedCharacterCardFromPool(Rarity rarity)
    {
        // Buddy is returned, and added to the pool, when the rarity matches no case.
        CharacterNameDB.rowIds result = CharacterNameDB.rowIds.Buddy;

        switch (rarity)
        {
            case Rarity.COMMON:
                // Keeps drawing at random until it finds a released hero that is not already in
                // this set, so each rarity list needs more released heroes than there are hero
                // days of that rarity, or the loop never ends.
                do
                {
                    result = GameSettings.commonCards[Random.Range(0, GameSettings.commonCards.Count)];
                } while (!CharacterDataUtility.Instance.isReleased(result.ToString()) || generatedHeroesInPool.Contains(result));
                break;
            case Rarity.RARE:
                do
                {
                    result = GameSettings.rareCards[Random.Range(0, GameSettings.rareCards.Count)];
                }
                while (!CharacterDataUtility.Instance.isReleased(result.ToString()) || generatedHeroesInPool.Contains(result));
                break;
            case Rarity.EPIC:
                do
                {
                    result = GameSettings.epicCards[Random.Range(0, GameSettings.epicCards.Count)];
                } while (!CharacterDataUtility.Instance.isReleased(result.ToString()) || generatedHeroesInPool.Contains(result));
                break;
            case Rarity.LEGENDARY:
                do
                {
                    result = GameSettings.legendaryCards[Random.Range(0, GameSettings.legendaryCards.Count)];
                } while (!CharacterDataUtility.Instance.isReleased(result.ToString()) || generatedHeroesInPool.Contains(result));
                break;
            default:
                break;
        }

        generatedHeroesInPool.Add(result);

        return result;
    }

    private void RenderRewardsMenu()
    {
        for (int i = 0; i < dailyRewardCardsList.Count ; i++)
        {
            dailyRewardCardsList[i].RenderCard(i);
        }
    }

    public void ClaimRewards()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        // The claimed count doubles as the index of the reward to grant; this method does not
        // check claimability itself and relies on the claim button being enabled only after the
        // wait.
        int claimed = PlayerDataManager.Instance.GetDailyRewardsClaimed();

        // Create new list
        List<Reward> claimedReward = new List<Reward>();
        claimedReward.Add(PlayerDataManager.Instance.GetDailyRewardsData()[claimed]);

        // Claim
        RewardManager.Instance.InitializeAndSaveRewards(claimedReward, Rarity.COMMON);
        RewardManager.Instance.ShowRewardMenu();

        // Increase and save
        claimed++;
        PlayerDataManager.Instance.SaveDailyRewardsClaimed(claimed);

        // Check for claim reset
        if (claimed == 16)
        {
            GenerateNewRewards(false);
        }
        else
        {
            PlayerDataManager.Instance.SaveDailyRewardsEvent(UnbiasedTime.Instance.Now());
            lastEvent = PlayerDataManager.Instance.GetLastDailyRewardsEvent();
        }

        // Clearing the flag at once keeps isClaimable false until the next timer tick recomputes
        // it from the new last event time.
        _isClaimable = false;

        RenderRewardsMenu();
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnClaimDailyReward);
        // Push notifications are registered for both platforms one second later.
        Invoke("RegisterNotifications", 1f);
    }

    private void RegisterNotifications()
    {
        ApplePushNotificationsManager.Instance.RegisterPushNotifications();
        AndroidPushNotificationsManager.Instance.RegisterPushNotifications();
    }
}
