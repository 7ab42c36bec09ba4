/*
 * Runs the fortune wheel menu: it picks one of several reward sets, shows it on the wheel, and
 * gates spins by a cooldown measured in server time since the last saved spin. A claim saves the
 * spin time, allows one extra ad-funded spin and spins the wheel. When the wheel reports the slot
 * where it stopped, that reward from the current set is granted, a new set is drawn and the page
 * is refreshed. While claiming is locked, a one-second countdown writes the remaining time on the
 * claim button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class FortuneWheelManager : MonoBehaviour {
    /// <summary>
    /// When set, and only in the editor, the cooldown is ignored so the claim button stays enabled.
    /// </summary>
    [Header("Tests")]
    public bool debugging;

    private readonly WaitForSeconds delay = new WaitForSeconds(1.0f);

    public TimeSpan hoursBetweenSpins = new TimeSpan(5, 0, 0);

    private bool isTestMode;
    /// <summary>
    /// Hours, minutes and seconds each padded to two digits, for example 01:05:09.
    /// </summary>
    private const string timeFormat = "{0:00}:{1:00}:{2:00}";

    //Prefab Tweaks
    [Header("Setup")]
    public List<RewardPacket> rewardVariations;
    public FortuneWheel fortuneWheel;
    public Button claimButton;
    public Text claimButtonText;
    public Button adButton;
    public Button infoButton;
    public Button backButton;
    public GameObject navigationRoot;
    /// <summary>
    /// Player prefs key for the index into rewardVariations; GetInt returns 0 while the key is
    /// missing.
    /// </summary>
    private const string rewardVariationIndexKey = "FortuneWheelVariationIndex";

    private int RewardVariationIndex
    {
        get { return PlayerPrefs.GetInt(rewardVariationIndexKey); }
        set { PlayerPrefs.SetInt(rewardVariationIndexKey, value); }
    }

    public static FortuneWheelManager Instance { get; private set; }

    private void Awake() {
        hoursBetweenSpins = new TimeSpan(GameSettings.hoursBetweenSpins, 0, 0);

        // Keeps the first instance as the singleton; any later copy destroys its own game object.
        if (Instance == null) {
            Instance = this;
        }
        else if (Instance != this) {
            Destroy(gameObject);
        }
    }

    private void OnEnable() {
        InitializeWheelManager();
        claimButton.onClick.AddListener(OnClaimButtonPressed);
        adButton.onClick.AddListener(OnAdButtonPressed);
        infoButton.onClick.AddListener(OnInfoButtonPressed);
        backButton.onClick.AddListener(OnBackButtonPressed);
        // Goes through Instance, so it relies on Awake having already assigned it.
        Instance.fortuneWheel.OnEndedSpin += RewardPlayer;

        isTestMode = Application.isEditor && debugging;
    }

    private void OnDisable() {
        claimButton.onClick.RemoveListener(OnClaimButtonPressed);
        adButton.onClick.RemoveListener(OnAdButtonPressed);
        infoButton.onClick.RemoveListener(OnInfoButtonPressed);
        backButton.onClick.RemoveListener(OnBackButtonPressed);
        Instance.fortuneWheel.OnEndedSpin -= RewardPlayer;
    }

    private void InitializeWheelManager() {
        // An index is drawn only the first time; after that the stored one carries over between
        // sessions.
        if (!PlayerPrefs.HasKey(rewardVariationIndexKey)) {
            RewardVariationIndex = RandomizeRewardVariationIndex();
        }
    }

    public void ShowFortuneWheelMenu() {
        RefreshPage();
        MenuEventManager.Instance.ShowMenu("FortuneWheelMenu");
    }

    private void RefreshPage() {
        TimeSpan timeSinceLastSpin = ServerTime.Instance.now - PlayerDataManager.Instance.GetLastFortuneWheelEvent();
        // Claiming unlocks once more than the cooldown has passed; with 5 hours, 5.2 hours since
        // the last spin enables it, while 4 hours keeps it locked and starts the countdown.
        claimButton.interactable = timeSinceLastSpin.TotalHours > hoursBetweenSpins.TotalHours || isTestMode;
        Debug.Log("TOTAL HOURS SINCE LAST PULL " + timeSinceLastSpin.TotalHours);
        if (claimButton.IsInteractable()) {
            claimButtonText.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();
        }
        else {
            StartCoroutine(Countdown());
        }
        bool freeSpinShouldBeActive = false;

        // The ad button's parent is shown only when claiming is locked, an ad is ready and the
        // stored flag still grants a free spin.
        if (!claimButton.IsInteractable() && (AdMobManager.Instance.isAdReady && PlayerDataManager.Instance.GetFortuneWheelFreeSpinActive()))
        {
            freeSpinShouldBeActive = true;
        }
        else
            freeSpinShouldBeActive = false;
        adButton.transform.parent.gameObject.SetActive(freeSpinShouldBeActive);
        
        // The stored index must fall within rewardVariations, the list of reward sets.
        fortuneWheel.InitializeWheel(rewardVariations[RewardVariationIndex]);
        navigationRoot.SetActive(true);

    }

    /// <summary>
    /// Ticks once a second; when the cooldown has passed it calls RefreshPage, which enables the
    /// claim button and rewrites its text, and then stops the coroutines.
    /// </summary>
    private IEnumerator Countdown() {
        DateTime lastSpin = PlayerDataManager.Instance.GetLastFortuneWheelEvent();
        while (true) {
            TimeSpan timeSinceLastSpin = ServerTime.Instance.now - lastSpin;
            if (timeSinceLastSpin.TotalHours < hoursBetweenSpins.TotalHours) {
                TimeSpan remaining = hoursBetweenSpins - timeSinceLastSpin;
                claimButtonText.text = string.Format(timeFormat, remaining.Hours, remaining.Minutes, remaining.Seconds);
            }
            else {
                RefreshPage();
                StopAllCoroutines();
            }
            yield return delay;
        }
    }


    #region Method

    /// <summary>
    /// Draws again until the index differs from the current one, but only when there is more than
    /// one set; with a single set the loop ends after one draw and returns 0.
    /// </summary>
    private int RandomizeRewardVariationIndex() {
        int randomIndex = 0;
        int previousIndex = RewardVariationIndex;
        do {
            randomIndex = UnityEngine.Random.Range(0, rewardVariations.Count);
        } while (randomIndex == previousIndex && rewardVariations.Count > 1);
        return randomIndex;
    }

    #endregion

    #region Callback

    /// <summary>
    /// rewardIndex is the slot where the wheel stopped, used as an index into the current set's
    /// rewards; the set is swapped only after the reward has been saved and shown.
    /// </summary>
    private void RewardPlayer(int rewardIndex) {
        List<Reward> givenRewards = new List<Reward>();
        givenRewards.Add(rewardVariations[RewardVariationIndex].rewards[rewardIndex]);
        RewardManager.Instance.InitializeAndSaveRewards(givenRewards, Rarity.RARE, false);
        RewardManager.Instance.ShowRewardMenu(false, false, false);
        RewardVariationIndex = RandomizeRewardVariationIndex();
        RefreshPage();
    }

    private void OnClaimButtonPressed() {
        AudioManager.Instance.Play("event:/UI/Confirm");
        claimButton.interactable = false;
        // The spin time is saved before spinning, so the cooldown starts at the moment of the
        // claim.
        PlayerDataManager.Instance.SaveFortuneWheelEvent(ServerTime.Instance.now);
        PlayerDataManager.Instance.SaveFortuneWheelFreeSpinActive(true); //Lets player watch 1 Rewarded Ad after claiming.
        // Navigation stays hidden during the spin; RefreshPage shows it again after the reward.
        navigationRoot.SetActive(false);
        fortuneWheel.SpinWheel();
    }

    private void OnAdButtonPressed() {
        AudioManager.Instance.Play("event:/UI/Confirm");
        navigationRoot.SetActive(false);

        // A successful AdMob view spins the wheel and uses up the free spin, while a failed one
        // only brings navigation back.
        if (AdMobManager.mediation == Mediation.AdMob && AdMobManager.Instance.isAdReady)
        {
            AdMobManager.Instance.ShowVideo((result) =>
            {
                if (result)
                {
                    fortuneWheel.SpinWheel();
                    PlayerDataManager.Instance.SaveFortuneWheelFreeSpinActive(false);
                }
                else
                {
                    navigationRoot.SetActive(true);
                }
            });
        }
        else if (AdMobManager.mediation == Mediation.UnityAds && Advertisement.IsReady("rewardedVideo")|| (Application.isEditor))
        {
            Debug.Log("Falling back on Unity Ads");
            AudioManager.Instance.Play("event:/UI/Confirm");
            var options = new ShowOptions { resultCallback = HandleUnityAd };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            navigationRoot.SetActive(true);
        }
    }

    /// <summary>
    /// Only a finished view grants the spin and clears the free-spin flag, and a skipped or failed
    /// view just restores navigation.
    /// </summary>
    void HandleUnityAd(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                fortuneWheel.SpinWheel();
                PlayerDataManager.Instance.SaveFortuneWheelFreeSpinActive(false);
                break;
            case ShowResult.Skipped:
                navigationRoot.SetActive(true);
                break;
            case ShowResult.Failed:
                navigationRoot.SetActive(true);
                break;
        }
    }

    private void OnInfoButtonPressed() {
        AudioManager.Instance.Play("event:/UI/Confirm");
    }

    private void OnBackButtonPressed() {
        AudioManager.Instance.Play("event:/UI/Back");
        MenuEventManager.Instance.HideMenu("FortuneWheelMenu");
    }

    #endregion
}
