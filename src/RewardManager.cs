/*
 * Presents chest or parcel rewards. It can roll hero-card rewards for a chest rarity, applies coin
 * bonuses and saves the rewards to the player data managers, then reveals cards one by one out of
 * the opened chest. The expected order is GenerateChestReward (optional), then
 * InitializeAndSaveRewards, which stores and saves the list and picks the chest, then
 * ShowRewardMenu, which presses the chest button in code to run OpenChestRoutine. When
 * OnRewardDistributed is reported and the doubler is allowed, a once-per-second countdown offers a
 * rewarded ad; on success the same list is saved a second time. CloseMenu then routes to level-up,
 * the next tutorial level or a special scene.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardManager : CanvasRoot {

    //Singleton Pattern for global access
    private static RewardManager _instance;
    public static RewardManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Normal uses the longer cached waits in OpenChestRoutine; SpeedUp uses the Quick ones.
    /// </summary>
    public enum RewardSpeed { Normal, SpeedUp }

    /// <summary>
    /// InitializeAndSaveRewards replaces this with the caller's list itself, so bonus and isNew
    /// changes also land in that list.
    /// </summary>
    private List<Reward> rewards = new List<Reward> ();
    /// <summary>
    /// Pool of eight pre-instantiated cards reused across openings; card i shows rewards[i].
    /// </summary>
    private List<RewardCard> rewardCards = new List<RewardCard> ();

    public Transform cardRoot;
    public GameObject rewardCardPrefab;

    /// <summary>
    /// Destinations for revealed cards, indexed like rewards; slots past the reward count are
    /// hidden.
    /// </summary>
    public Transform[] cardSlots;
    /// <summary>
    /// One chest per Rarity, indexed by the enum's integer value.
    /// </summary>
    public GameObject[] chests;
    public CanvasGroup chestCanvas;
    public Tweener[] chestBouncers;

    public GameObject parcel;
    public Tweener parcelBouncer;

    public GameObject openButtonRoot;

    public MenuButton menuButton;
    public GameObject navigationBar;

    /// <summary>
    /// Number of cards OpenChestRoutine reveals, taken from the reward list after bonuses.
    /// </summary>
    private int rewardCount;

    /// <summary>
    /// Animator and bouncer of whichever chest or parcel is active; InitializeAndSaveRewards picks
    /// them and opening uses them.
    /// </summary>
    private Animator curChestAnimator;
    private Tweener curChestBouncer;

    [HeaderAttribute ("Reward Doubler")]
    public GameObject rewardDoublerRoot;
    public AdsButton adButton;
    public Text adDoublerUsageLabel;
    public GameObject adDoublerWaitRoot;
    public Text adDoublerWaitLabel;

    private Coroutine rewardDoublerRoutine;
    private Coroutine openChestRoutine;

    public Text continueLabel;

    /// <summary>
    /// Waits are cached and reused across yields; each Normal wait has a shorter Quick twin that is
    /// chosen when rewardSpeed is SpeedUp.
    /// </summary>
    private readonly WaitForSeconds oneSecondDelay = new WaitForSeconds (1);
    private readonly WaitForSeconds openChestWait = new WaitForSeconds (0.4f);
    private readonly WaitForSeconds heroBarFillWait = new WaitForSeconds (0.8f);
    private readonly WaitForSeconds moveCardWait = new WaitForSeconds (0.1f);
    private readonly WaitForSeconds nextRewardWait = new WaitForSeconds (0.3f);

    private readonly WaitForSeconds openChestWaitQuick = new WaitForSeconds (0.2f);
    private readonly WaitForSeconds heroBarFillWaitQuick = new WaitForSeconds (0.1f);
    private readonly WaitForSeconds moveCardWaitQuick = new WaitForSeconds (0.05f);
    private readonly WaitForSeconds nextRewardWaitQuick = new WaitForSeconds (0.1f);

    /// <summary>
    /// When false, CloseMenu skips the level routing once and sets this back to true.
    /// </summary>
    private bool returnToMenuOnClose = true;

    private readonly WaitForSeconds dataSaveDelay = new WaitForSeconds (0.07f);
    private readonly WaitForSeconds dataSaveInterval = new WaitForSeconds (0.07f);

    [SerializeField]
    private UnityEngine.UI.Button chestButton;

    [HideInInspector] public RewardSpeed rewardSpeed;

    /// <summary>
    /// Set by ShowRewardMenu and cleared once the doubler starts, so the ad is offered at most once
    /// per showing.
    /// </summary>
    private bool allowRewardDoubler;

    /// <summary>
    /// Keeps the first instance as the singleton and destroys later duplicates, then builds the
    /// card pool.
    /// </summary>
    private void Awake () {
        //If there is no instance, set the instance
        if (_instance == null) _instance = this;

        //If there is an instance that is not this one, destroy this as
        //only one instance of each manager should exist in any scene
        if (_instance != this) { Destroy (gameObject); }

        InitializeCards ();
    }

    /// <summary>
    /// Subscribes while enabled so the reward-distributed action and the ad button reach this
    /// instance; OnDisable removes both, so re-enabling doesn't add a second handler.
    /// </summary>
    private void OnEnable () {
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
        adButton.button.onClick.AddListener (OnWatchRewardDoublerAd);
    }

    private void OnDisable () {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
        adButton.button.onClick.RemoveListener (OnWatchRewardDoublerAd);
    }

    private void HandlePlayerAction (PlayerAction action, params string[] param) {
        if (action == PlayerAction.OnRewardDistributed) OnRewardDistributed ();
    }

    private void InitializeCards () {
        // Guarded so later calls add no cards; the pool stays at eight, which caps how many
        // rewards can be shown.
        if (rewardCards.Count == 0) {
            for (int i = 0; i < 8; i++) {
                GameObject _newCard = Instantiate (rewardCardPrefab, cardRoot);
                rewardCards.Add (_newCard.GetComponent<RewardCard> ());
                _newCard.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Returns every pooled card to cardRoot at unit scale and hides it before a new set is
    /// assigned.
    /// </summary>
    private void ResetCards () {
        for (int i = 0; i < rewardCards.Count; i++) {
            rewardCards[i].transform.position = cardRoot.position;
            rewardCards[i].transform.localScale = Vector3.one;
            rewardCards[i].gameObject.SetActive (false);
        }
    }

    [UnityEngine.ContextMenu ("Test Rewards")]
    public void TestReward () {
        var testList = new List<Reward> () {
            new Reward (RewardType.COIN, 100),
            new Reward (RewardType.CRYSTAL, 10),
            new Reward (Loot.StickyStuff, 10),
            new Reward (Google2u.CharacterNameDB.rowIds.Chloe, 2, CharacterDataManager.Instance.HasCharacter ("Chloe")),
            new Reward (Google2u.CharacterNameDB.rowIds.Sparky, 2, CharacterDataManager.Instance.HasCharacter ("Sparky")),
            new Reward (Google2u.CharacterNameDB.rowIds.Boaris, 2, CharacterDataManager.Instance.HasCharacter ("Boaris")),
            new Reward (Google2u.CharacterNameDB.rowIds.Bubbles, 2, CharacterDataManager.Instance.HasCharacter ("Bubbles")),
            new Reward (Google2u.CharacterNameDB.rowIds.Cluck, 2, CharacterDataManager.Instance.HasCharacter ("Cluck"))
        };
        InitializeAndSaveRewards (testList, Rarity.EPIC);
        ShowRewardMenu ();
    }

    /// <summary>
    /// _rewardCounts holds a card total per tier (common, rare, epic, legendary), and _cardCounts
    /// says how many distinct heroes share that total; a tier with a total of 0 is skipped. The
    /// first purchase of a rare chest ignores the roll and returns a fixed six-card list.
    /// </summary>
    public List<Reward> GenerateChestReward(Rarity rarity) {
        List<Reward> _newRewards = new List<Reward> ();

        List<int> _rewardCounts = new List<int>();
        List<int> _cardCounts = new List<int>();

        List<Google2u.CharacterNameDB.rowIds> assignedHeroIds = new List<Google2u.CharacterNameDB.rowIds> ();
        List<Google2u.CharacterNameDB.rowIds> _cardPool = new List<Google2u.CharacterNameDB.rowIds>();

        switch (rarity) {
            case Rarity.COMMON: 
                _rewardCounts = GameSettings.commonChestRewards; 
                _cardCounts = new List<int>() { 4, 0, 0, 0}; 
                break;
            case Rarity.RARE: 
                _rewardCounts = GameSettings.rareChestRewards; 
                _cardCounts = new List<int> () { 4, 2, 0, 0 }; 
                break;
            case Rarity.EPIC: 
                _rewardCounts = GameSettings.epicChestRewards; 
                _cardCounts = new List<int> () { 0, 3, 1, 0 }; 
                break;
            case Rarity.LEGENDARY: 
                _rewardCounts = GameSettings.legendaryChestRewards;
                _cardCounts = new List<int> () { 0, 0, 2, 1 }; 
                break;
        }

        //Converting Counts into Rewards
        for (int i = 0; i < _rewardCounts.Count; i++) {
            if (_rewardCounts[i] != 0) {
                int _cardQuantity = 0;
                int _cardRewardCount = _cardCounts[i];

                // Integer division: a total of 22 split over 4 heroes gives 5 each, and the
                // remainder of 2 is dropped. A nonzero total needs a nonzero card count for its
                // tier.
                _cardQuantity = _rewardCounts[i] / _cardRewardCount;

                for (int j = 0; j < _cardRewardCount; j++) {
                    Google2u.CharacterNameDB.rowIds _selectedHero = Google2u.CharacterNameDB.rowIds.Null;

                    // The tier index picks the pool, so index 0 draws from commonCards and index 3
                    // from legendaryCards.
                    switch (i) {
                        case 0:
                            _cardPool = GameSettings.commonCards;
                            break;
                        case 1:
                            _cardPool = GameSettings.rareCards;
                            break;
                        case 2:
                            _cardPool = GameSettings.epicCards;
                            break; 
                        case 3:
                            _cardPool = GameSettings.legendaryCards;
                            break;
                    }

                    // Draws again until the hero is unused in this chest and released; the pool
                    // must hold enough such heroes, or the loop keeps drawing.
                    do
                    {
                        _selectedHero = _cardPool[UnityEngine.Random.Range (0, _cardPool.Count)];
                    } while (assignedHeroIds.Contains(_selectedHero) || !CharacterDataUtility.Instance.isReleased (_selectedHero.ToString ()));

                    assignedHeroIds.Add (_selectedHero);
                    // The last argument is true for heroes the player doesn't own yet.
                    _newRewards.Add (new Reward (_selectedHero, _cardQuantity, !CharacterDataManager.Instance.HasCharacter (_selectedHero.ToString ())));
                } 
            }
        }

		// Checked after the roll, so in this case the random result is discarded.
		if (PlayerDataManager.Instance.GetChestsPurchased() == 0 && rarity == Rarity.RARE) {
			_newRewards = new List<Reward>() {
				new Reward(Google2u.CharacterNameDB.rowIds.Buddy, 2, false),
				new Reward(Google2u.CharacterNameDB.rowIds.Chloe, 2, false),
				new Reward(Google2u.CharacterNameDB.rowIds.Sparky, 2, false),
				new Reward(Google2u.CharacterNameDB.rowIds.Cluck, 2, false),
				new Reward(Google2u.CharacterNameDB.rowIds.Hurg, 6, false),
				new Reward(Google2u.CharacterNameDB.rowIds.Scorch, 6, false)
			};
		}

        return _newRewards;
    }

    /// <summary>
    /// Must run before ShowRewardMenu, because it sets rewardCount, the card contents and the chest
    /// animator that opening relies on. Coin bonuses are applied here, so both the saved and the
    /// shown amounts include them. At most eight rewards fit the card pool, and cardSlots must
    /// cover them.
    /// </summary>
    public void InitializeAndSaveRewards(List<Reward> _rewards, Rarity _chestRarity, bool? isParcel = false) {
        rewardSpeed = RewardSpeed.Normal;

        rewards = _rewards;

		// Adds bonus loot from Looter Ability
		if (SceneManager.GetActiveScene ().name == "Game") {
			// Applies only in the Game scene; the Looter effect arrives as a percent through the
			// out parameter.
			float _abilityValue = 1;
			bool abilityActive = AbilityManager.Instance.GetAbilityEffect (Google2u.AbilityDB.rowIds.LOOTER, out _abilityValue);

			if (abilityActive) {
				// Convert percent into decimal (25 -> .25 -> 1.25)
				_abilityValue = _abilityValue / 100 + 1;

				// Increase coin portion of rewards
				for (int i = 0; i < rewards.Count; i++) {
					// Example: a value of 25 gives 1.25, so 100 coins become 125, and 99 coins
					// become 123 (123.75 floored).
					if (rewards [i].rewardType == RewardType.COIN) {
						// Round down to whole number
						Reward _reward = rewards [i];
						_reward.quantity = Mathf.FloorToInt (rewards [i].quantity * _abilityValue);
						rewards [i] = _reward;
					}
				}
			}
		}

		// PodBank stacks on top of any Looter bonus and floors again; with a bonus of 1.1, 125
		// coins become 137.
		if (ArtifactDataManager.Instance.GetArtifactLevel ((int)Artifacts.PodBank) > 0) {
			Debug.Log ("PodPowered");
			float bonus = 1 + ArtifactDataManager.Instance.GetPowerValue ((int)Artifacts.PodBank) / 100;

			// Increase coin portion of rewards
			for (int i = 0; i < rewards.Count; i++) {
				if (rewards [i].rewardType == RewardType.COIN) {
					// Round down to whole number
					Reward _reward = rewards [i];
					_reward.quantity = Mathf.FloorToInt (rewards [i].quantity * bonus);
					rewards [i] = _reward;
				}
			}
		}

        // Taken after the bonuses; cards beyond this count stay hidden.
        rewardCount = rewards.Count;
        
        navigationBar.SetActive(false);

        // Cards are reset before reuse so positions left over from the last opening don't carry
        // over.
        ResetCards();

        for (int i = 0; i < rewardCount; i++) {
            rewardCards[i].InitializeRewardCard(rewards[i]);
        }

        for (int i = 0; i < cardSlots.Length; i++) {
            if (i < rewardCount) {
                cardSlots[i].gameObject.SetActive(true);

                // Marks heroes the player doesn't own as new in the stored list before it is
                // saved.
                if(rewards[i].rewardType == RewardType.HERO) {
                    if(!CharacterDataManager.Instance.HasCharacter(rewards[i].heroName.ToString())) {
                        Reward _reward = rewards[i];
                        _reward.isNew = true;
                        rewards[i] = _reward;
                    }
                }
            } else {
                cardSlots[i].gameObject.SetActive(false);
            }
        }

        // isParcel is nullable; only an explicit true picks the parcel, while false or null shows
        // the chest for _chestRarity.
        if (isParcel == true) {
            for (int i = 0; i < chests.Length; i++) {
                chests[i].SetActive(false);
            }

            curChestBouncer = parcelBouncer;

            curChestAnimator = parcel.GetComponent<Animator>();

            // Idle is played only when the animator has a controller assigned.
            if(curChestAnimator.runtimeAnimatorController != null) {
                curChestAnimator.Play("Idle");
            }

            parcel.SetActive(true);
        } else {
            parcel.SetActive(false);

            for (int i = 0; i < chests.Length; i++) {
                if (i == (int)_chestRarity) {
                    chests[i].SetActive(true);
                    curChestBouncer = chestBouncers[i];
                    curChestAnimator = chests[i].GetComponent<Animator>();

                    if (curChestAnimator.runtimeAnimatorController != null) {
                        curChestAnimator.Play("Idle");
                    }
                } else {
                    chests[i].SetActive(false);
                }
            }
        }

        openButtonRoot.SetActive(true);
        // Saving starts now, before the menu is shown, and runs over several frames.
        StartCoroutine(SaveRewardDatas(rewards));
    }

    /// <summary>
    /// Applies each reward to its data manager, waiting 0.07 s before the first and after each one,
    /// so six rewards take about 0.49 s. Running it again on the same list, as the doubler does,
    /// applies the rewards a second time.
    /// </summary>
    private IEnumerator SaveRewardDatas (List<Reward> _rewards) {
        //Short delay before saving
        yield return dataSaveDelay;

       for(int i = 0; i < _rewards.Count; i++) {
            switch (_rewards[i].rewardType) {
                case RewardType.COIN: PlayerDataManager.Instance.SavePlayerGold(_rewards[i].quantity); break;
                case RewardType.CRYSTAL: PlayerDataManager.Instance.SavePlayerCrystal(_rewards[i].quantity); break;
                case RewardType.EXP: PlayerDataManager.Instance.SavePlayerExp(_rewards[i].quantity); break;
                case RewardType.HERO: CharacterDataManager.Instance.AddHeroCard(_rewards[i].heroName, _rewards[i].quantity); break;
                case RewardType.LOOT: LootDataManager.Instance.SaveNewLootData(_rewards[i].loot, _rewards[i].quantity); break;
                // TECH rewards use techTierIndex rather than quantity.
                case RewardType.TECH: TechDataManager.Instance.LevelUpAndSaveData(_rewards[i].techType, _rewards[i].techTierIndex); break;
                case RewardType.STAMINA: PlayerDataManager.Instance.SaveStamina(_rewards[i].quantity, Operation.Addition); break;
                // Max stamina rises by exactly 1 whatever the quantity, and current stamina is
                // then filled to the new max if it is below it.
                case RewardType.MAX_STAMINA: 
                    PlayerDataManager.Instance.SaveMaxStamina(1, Operation.Addition);
                    if (PlayerDataManager.Instance.GetPlayerStamina() < PlayerDataManager.Instance.GetPlayerMaxStamina()) {
                        PlayerDataManager.Instance.SaveStamina(PlayerDataManager.Instance.GetPlayerMaxStamina(), Operation.Overwrite);
                    }
                    break;
                // Mission rewards only report an unlock action; nothing is stored here.
                case RewardType.MISSION: PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUnlockMission); break;
            }

            yield return dataSaveInterval;
       }
    }

    /// <summary>
    /// The arguments are nullable but read with .Value, so passing null throws
    /// InvalidOperationException. Setting SpeedUp overrides the Normal set by
    /// InitializeAndSaveRewards, so the automatic opening uses the quick waits.
    /// </summary>
    public void ShowRewardMenu(bool? _returnToMenuOnClose = true, bool? quickLoot = false, bool? _allowRewardDoubler = false) {
        chestCanvas.alpha = 1;
        allowRewardDoubler = _allowRewardDoubler.Value;
        returnToMenuOnClose = _returnToMenuOnClose.Value;
        rewardDoublerRoot.SetActive(false);

        HideCanvasGroup();
        menuButton.ShowMenu("RewardManager");
        FadeInCanvasGroup(30);
        rewardSpeed = RewardSpeed.SpeedUp;
        // Presses chestButton in code after 0.04 s, which starts the opening without player input.
        Invoke("InvokeChestInput", 0.04f);

        if(!allowRewardDoubler) {
            // When the doubler is allowed, the doubler panels set this label later instead.
            continueLabel.text = Google2u.PromptsDB.Instance.GetRow (Google2u.PromptsDB.rowIds.Awesome).GetStringDataByIndex (GameManager.language).ToUpper ();
        }
    }

    private void InvokeChestInput () {
        chestButton.onClick.Invoke ();
    }

    public void OpenChest () {
        // Stops any opening already running, so two routines don't reveal the same cards.
        if (openChestRoutine != null) StopCoroutine(openChestRoutine);
        openChestRoutine = StartCoroutine (OpenChestRoutine ());
    }

    /// <summary>
    /// Hero cards wait longer (0.8 s Normal, 0.1 s quick) than other cards (0.1 s, 0.05 s). With
    /// several rewards, each card then slides to its slot and waits 0.3 s or 0.1 s, so a Normal
    /// hero card takes 1.1 s and a quick one 0.2 s. rewardSpeed is read at each wait, so
    /// SpeedUpReward shortens the rest of an opening already under way.
    /// </summary>
    private IEnumerator OpenChestRoutine () {
        curChestAnimator.Play ("Open");

        if (rewardSpeed == RewardSpeed.Normal) yield return openChestWait;
        else yield return openChestWaitQuick;

        for (int i = 0; i < rewardCount; i++) {
            curChestBouncer.DoTween ();
            rewardCards[i].ShowCard ();

            // The last card gets the final pop sound.
            if (i + 1 == rewardCount) AudioManager.Instance.Play ("event:/UI/RewardPopFinal");
            else AudioManager.Instance.Play ("event:/UI/RewardPop");

            if (rewardCards[i].rewardType == RewardType.HERO) {
                if (rewardSpeed == RewardSpeed.Normal) yield return heroBarFillWait;
                else yield return heroBarFillWaitQuick;
            } else {
                if (rewardSpeed == RewardSpeed.Normal) yield return moveCardWait;
                else yield return moveCardWaitQuick;
            }

            // A single reward stays where it was shown instead of sliding to a slot.
            if (rewardCount > 1) {
                rewardCards[i].MoveCard (cardSlots[i]);
                AudioManager.Instance.Play ("event:/UI/Slide");
                if (rewardSpeed == RewardSpeed.Normal) yield return nextRewardWait;
                else yield return nextRewardWaitQuick;
            }
        }

        // Reported after the last card; HandlePlayerAction reacts to this action to offer the
        // doubler.
        PlayerActionTracker.Instance.ReportAction (PlayerAction.OnRewardDistributed);
        
        navigationBar.SetActive (true);
		RefreshUI ();

        if (openChestRoutine != null) StopCoroutine (openChestRoutine);
    }

	/// <summary>
	/// Also called through Invoke after a doubled reward, which needs a method with no parameters.
	/// </summary>
	private void RefreshUI() {
		if (SceneManager.GetActiveScene ().name == "Menu") {
			HeroPanelManager.Instance.RefreshTeam (RefreshMode.ALL);
			HeroPanelManager.Instance.RefreshCollection (RefreshMode.ALL);
		}
	}

    /// <summary>
    /// Switches any waits still left in a running opening to the quick set.
    /// </summary>
    public void SpeedUpReward () {
        rewardSpeed = RewardSpeed.SpeedUp;
    }

    //Reward Doubler
    private void OnRewardDistributed () {
        // InitializeAdDoubler clears the flag, so this fires once per showing.
        if(allowRewardDoubler) {
            InitializeAdDoubler();
        }
    }

    private void InitializeAdDoubler() {
        chestCanvas.alpha = 0.2f;
        // Stops any earlier countdown so only one loop updates the labels.
        if (rewardDoublerRoutine != null) StopCoroutine(rewardDoublerRoutine);
        rewardDoublerRoutine = StartCoroutine(RewardDoublerCountdownRoutine());

        allowRewardDoubler = false;
    }

    /// <summary>
    /// Checked every second. Once the reset window has passed, usage resets and the offer is shown;
    /// with uses left, it is shown too; otherwise the wait panel counts down the seconds left, e.g.
    /// 14400 s for a 24-hour window 20 hours in. ShowRewardDoubler stops this routine, so only the
    /// wait panel keeps it looping.
    /// </summary>
    private IEnumerator RewardDoublerCountdownRoutine() {
        while(true)
        {
            if(TotalHoursLapsedSinceRewardDoublerRefresh.TotalHours >= GameSettings.rewardDoublerResetHours)
            {
                PlayerDataManager.Instance.SetRewardDoublerUsed(0, Operation.Overwrite);
                PlayerDataManager.Instance.SetRewardDoublerRefreshDate(UnbiasedTime.Instance.Now());
                ShowRewardDoubler();
            }
            else if (PlayerDataManager.Instance.GetRewardDoublerUsed() < GameSettings.maxRewardDoublerUsage)
            {
                ShowRewardDoubler();
            }
            else
            {
                adDoublerWaitLabel.text = TimeTools.ConvertSecondsToStringFormat ((GameSettings.rewardDoublerResetHours * 3600f) - TotalHoursLapsedSinceRewardDoublerRefresh.TotalSeconds);
                ShowRewardDoublerWaitPanel();
            }

            yield return oneSecondDelay;
        }
    }

    /// <summary>
    /// Time from the stored refresh date to UnbiasedTime's current time, returned as a TimeSpan and
    /// read as hours or seconds.
    /// </summary>
    private TimeSpan TotalHoursLapsedSinceRewardDoublerRefresh
    {
        get
        {
            DateTime _lastRefreshDate = PlayerDataManager.Instance.GetLastRewardDoublerRefreshDate();
            return UnbiasedTime.Instance.Now() - _lastRefreshDate;
        }
    }

    private void ShowRewardDoubler() {
        if (rewardDoublerRoutine != null) StopCoroutine(rewardDoublerRoutine);

        rewardDoublerRoot.SetActive(true);
        adButton.gameObject.SetActive(true);
        adDoublerWaitRoot.SetActive(false);

        string _doublerStr = Google2u.UIDB.Instance.GetRow (Google2u.UIDB.rowIds.AdsRemaining).GetStringDataByIndex (GameManager.language);
        // Remaining uses over the maximum, e.g. 2/3 for a maximum of 3 with 1 used, placed into
        // the localized AdsRemaining text.
        string _usageStr = string.Format("{0}/{1}", GameSettings.maxRewardDoublerUsage - PlayerDataManager.Instance.GetRewardDoublerUsed(), GameSettings.maxRewardDoublerUsage);

        adDoublerUsageLabel.text = string.Format(_doublerStr, _usageStr);

        // While the ad is on offer, the continue button reads as declining it.
        continueLabel.text = Google2u.UIDB.Instance.GetRow (Google2u.UIDB.rowIds.NoThanks).GetStringDataByIndex (GameManager.language).ToUpper ();
    }

    private void ShowRewardDoublerWaitPanel() {
        rewardDoublerRoot.SetActive(true);
        adButton.gameObject.SetActive(false);
        adDoublerWaitRoot.SetActive(true);

        continueLabel.text = Google2u.PromptsDB.Instance.GetRow (Google2u.PromptsDB.rowIds.Awesome).GetStringDataByIndex (GameManager.language).ToUpper ();
    }

    private void OnWatchRewardDoublerAd() {
        adButton.ShowRewardedVideo(OnFinishedRewardDoublerAd);
    }

    private void OnFinishedRewardDoublerAd(bool result) {
        if(result) {
            // The use that reaches the cap stamps the refresh date, so the reset window counts
            // from it; with a maximum of 3 and 2 used, this use stamps it.
            if(PlayerDataManager.Instance.GetRewardDoublerUsed() + 1 >= GameSettings.maxRewardDoublerUsage)
                PlayerDataManager.Instance.SetRewardDoublerRefreshDate(UnbiasedTime.Instance.Now());

            PlayerDataManager.Instance.SetRewardDoublerUsed(1, Operation.Addition);
            rewardDoublerRoot.SetActive(false);
            navigationBar.SetActive(false);
            Time.timeScale = 1;
            // Saving the same list again grants the rewards a second time, which is the doubling.
            StartCoroutine(SaveRewardDatas(rewards));
            // The navigation bar stays hidden until FlashDoubleRewardCards has updated every card.
            StartCoroutine(FlashDoubleRewardCards());
            Invoke ("RefreshUI", 0.4f);
            
            if(!allowRewardDoubler) continueLabel.text = Google2u.PromptsDB.Instance.GetRow (Google2u.PromptsDB.rowIds.Awesome).GetStringDataByIndex (GameManager.language).ToUpper ();
        } else {
            AudioManager.Instance.Play("event:/UI/Error");
            GenericPromptManager.Instance.ShowError(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.AdSkipped).GetStringDataByIndex(GameManager.language));
        }
    }

    /// <summary>
    /// Level-up comes first. Otherwise, in the Game scene, the two tutorial levels lead to the next
    /// one with a fixed party, or the level's special scene is loaded when EndGameManager asks for
    /// it. If returnToMenuOnClose was false, none of the routing runs and the flag is reset for
    /// next time.
    /// </summary>
    public void CloseMenu () {
        MenuEventManager.Instance.HideMenu ("RewardManager", false);
        
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnClaimRewards);
        
        if (rewardDoublerRoutine != null) StopCoroutine(rewardDoublerRoutine);

        if (LevelUpManager.Instance.canPlayerLevelUp) LevelUpManager.Instance.ShowPlayerLevelUp ();
        else if (SceneManager.GetActiveScene().name == "Game") {
            if (returnToMenuOnClose) {
                // Both the level name and the progress value must match; C0L0 pairs with progress
                // 1 and C0L1 with progress 2.
                if (SpawnManager.Instance.levelData.name == "C0L0" && PlayerDataManager.Instance.GetPlayerProgress() == 1) {
                    CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();

                    PartyData _party = PartyDataManager.Instance.GetActivePartyData();
                    _party.party0[0] = "Chloe";
                    _party.party0[1] = "Buddy";
                    _party.party0[2] = "EMPTYSLOT2";

                    PartyDataManager.Instance.SaveNewParty(_party);

                    PlayerDataManager.Instance.SaveMainTrigger(1);

                    LoadLevel("LevelData/Chapter 0/C0L1");
                } else if(SpawnManager.Instance.levelData.name == "C0L1" && PlayerDataManager.Instance.GetPlayerProgress() == 2) {
                    CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();

					PartyData _party = PartyDataManager.Instance.GetActivePartyData();
					_party.party0[0] = "Chloe";
					_party.party0[1] = "Buddy";
					_party.party0[2] = "Sparky";

					PartyDataManager.Instance.SaveNewParty(_party);

					PlayerDataManager.Instance.SaveMainTrigger(3);

					LoadLevel("LevelData/Chapter 0/C0L2");
                } else if (EndGameManager.Instance.loadSpecialSceneOnEnd) {
                    TransitionManager.Instance.TransitionOut(SpawnManager.Instance.levelData.specialSceneName);
                    return;
				}
            } else returnToMenuOnClose = true;
        }
    }

	/// <summary>
	/// The path is relative to a Resources folder; if no LevelData exists there, _ld is null and
	/// the name log throws.
	/// </summary>
	public void LoadLevel(string levelPath) {
		Debug.Log ("Loading Level from : " + levelPath);
		LevelData _ld = Resources.Load<LevelData> (levelPath);
		Debug.Log ("Using Level Data : " + _ld.name);
		GameManager.Instance.SetLevelData (_ld);
		TransitionManager.Instance.TransitionOut ("Game");
	}

    /// <summary>
    /// Waits 0.5 s, updates each card 0.3 s apart, then waits 0.3 s more, so four rewards take 2.0
    /// s before the navigation bar returns.
    /// </summary>
    private IEnumerator FlashDoubleRewardCards () {
        WaitForSeconds delayBetweenCardUpdate = new WaitForSeconds(0.3f);

        yield return new WaitForSeconds (0.5f);

        for (int i = 0; i < rewards.Count; i++) {
            rewardCards[i].UpdateDoubleReward();

            yield return delayBetweenCardUpdate;
        }

        yield return delayBetweenCardUpdate;

        navigationBar.SetActive(true);
    }
}
