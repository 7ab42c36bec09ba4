/*
 * Drives the end of a battle. On victory it saves stars, campaign or event progress and rewards.
 * On defeat it offers a revive paid in crystals, and it shows score result screens for endless and
 * mob boss modes. Awake keeps one scene instance, reached through the static Instance, and the
 * static boss property stores a transform on it. Victory runs ShowVictory, then ShowVictoryMenu
 * one second later, and the navigation buttons appear only after an OnClaimRewards action reaches
 * HandleAction and ConfigureOptionsButton. Defeat runs ShowDefeat, then DefeatRoutine, then
 * ShowDefeatPrompt, which branches by gameplay type to the revive prompt or a results menu.
 */
using Google2u;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGameManager : MonoBehaviour
{
    /// <summary>
    /// Copied from ChapterManager when a campaign victory menu opens. SaveCampaignProgress and
    /// ConfigureOptionsButton read it later, so it keeps its value from the last campaign win in
    /// this instance.
    /// </summary>
    bool isLatestLevel;
    private bool _endGameMenuActive;
    public bool endGameMenuActive
    {
        get
        {
            return _endGameMenuActive;
        }
    }

    /// <summary>
    /// Multiplier for the revive crystal cost. It starts at 1 and ReviveTeam adds one per revive,
    /// so each further revive in the same run costs one more multiple of
    /// GameSettings.reviveCrystalCost.
    /// </summary>
    int reviveCount = 1;
    Transform endBoss;

    public ChapterData chapterData;

    [Header("Victory Stars")]
    public Text starRequirementLabel;
    public GameObject[] stars;
    public GameObject[] grayStars;
    public GameObject[] difficultyLabels;

    public Button quitButton;
    public GameObject retryButton;

    /// <summary>
    /// Set by ShowDefeat so the defeat sequence cannot start twice. ReviveTeam clears it so a later
    /// death can start the sequence again.
    /// </summary>
    bool defeated;

    public Image staminaIcon;
    public Sprite staminaSprite;
    public Sprite specialStaminaSprite;
    public Text staminaRequirementLabel;
    [Header("Victory Options")]
    public GameObject rewardsButtonRoot;
    public Button victoryMenuButton;
    public Button victoryRetryLevelButton;
    public Button victoryNextLevelButton;
    public RectTransform optionsRoot;
    [Header("Endless Results Menu")]
    public Text currentScoreLabel;
    public Text highScoreLabel;
    public Text eventStaminaRequirementLabel;
    public GameObject scoreLoader;
    public GameObject eventStaminaRoot;
    [Header("Mob Boss Menu")]
    public Text mobBossCurrentScoreLabel;
    public Text mobBossTotalScoreLabel;
    /// <summary>
    /// Last total received from MobBossManager.RequestGlobalLeaderboardData. It stays 0 until a
    /// request succeeds, and UpdateDoubleScore adds the current score to it.
    /// </summary>
    int mobBossTotalScore;
    public GameObject mobBossScoreLoader;
    public GameObject mobBossRetryButton;
    public Text mobBossStaminaRequirementLabel;
    public GameObject mobBossStaminaRoot;

    /// <summary>
    /// Reads and writes the field on the singleton, so it needs an instance whose Awake has already
    /// run. With none, Instance is null and access throws.
    /// </summary>
    public static Transform boss
    {
        get
        {
            return Instance.endBoss;
        }
        set
        {
            Instance.endBoss = value;
        }
    }

    // Track victory show state : after pause, after chest open
    private bool victoryPaused;

    #region Static Variables and Methods

    public bool loadSpecialSceneOnEnd = false;

    /// <summary>
    /// Keeps the first instance as the singleton. Any later one destroys its whole GameObject, not
    /// just this component.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    static EndGameManager _instance;
    public static EndGameManager Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region Event Method

    /// <summary>
    /// Each subscription here is undone in OnDisable, so disabling and re-enabling the object does
    /// not register the handlers twice.
    /// </summary>
    void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += HandleAction;

        victoryMenuButton.onClick.AddListener(OnClickMenuButton);
        victoryRetryLevelButton.onClick.AddListener(OnClickRetryLevelButton);
        victoryNextLevelButton.onClick.AddListener(OnClickNextLevelButton);
    }

    void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandleAction;

        victoryMenuButton.onClick.RemoveListener(OnClickMenuButton);
        victoryRetryLevelButton.onClick.RemoveListener(OnClickRetryLevelButton);
        victoryNextLevelButton.onClick.RemoveListener(OnClickNextLevelButton);
    }

    /// <summary>
    /// param is read only for OnRetrievedMobBossScore, where param[0] must be present. It goes into
    /// the label as given and does not update mobBossTotalScore. OnClaimRewards is what reveals the
    /// victory navigation buttons.
    /// </summary>
    void HandleAction(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnRetrievedMobBossScore)
        {
            mobBossTotalScoreLabel.text = param[0];
        }
        if (action == PlayerAction.OnMobBossScoreDoubled)
        {
            UpdateDoubleScore();
        }
        if (action == PlayerAction.OnClaimRewards)
        {
            ConfigureOptionsButton();
        }
    }


    #endregion

    #region Victory Method

    /// <summary>
    /// While paused, ShowVictory does nothing. ResumeVictory clears the flag and calls ShowVictory
    /// again, so a victory reported during the pause is shown once the pause ends.
    /// </summary>
    public void PauseVictory()
    {
        AudioManager.Instance.StopBGM(true);
        victoryPaused = true;
    }

    public void ResumeVictory()
    {
        victoryPaused = false;
        ShowVictory();
    }

    /// <summary>
    /// CancelInvoke before Invoke keeps just one pending ShowVictoryMenu if this is called
    /// repeatedly, so the menu appears one second after the last call. loadSpecialSceneOnEnd is
    /// cleared here and may be set again by SaveCampaignProgress when the menu opens.
    /// </summary>
    public void ShowVictory()
    {
        if (!victoryPaused)
        {
            loadSpecialSceneOnEnd = false;

            _endGameMenuActive = true;
            CombatManager.forceRealTime = true;
            AudioManager.Instance.StopBGM(true);
            AudioManager.Instance.Play("event:/Stingers/Victory");

            CancelInvoke("ShowVictoryMenu");
            Invoke("ShowVictoryMenu", 1f);
        }
    }

    /// <summary>
    /// Shows the victory menu.
    /// </summary>
    void ShowVictoryMenu()
    {
        // Starts with only the rewards root visible. The menu, retry and next buttons stay hidden
        // until ConfigureOptionsButton runs on OnClaimRewards.
        rewardsButtonRoot.SetActive(true);
        victoryMenuButton.gameObject.SetActive(false);
        victoryNextLevelButton.gameObject.SetActive(false);
        victoryRetryLevelButton.gameObject.SetActive(false);

        MenuEventManager.Instance.ShowMenu("VictoryMenu");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewVictoryPage, SpawnManager.Instance.levelData.name);
        print("Level COMPLETED : " + SpawnManager.Instance.levelData.name);
        // With no current level data nothing is saved, although the menu has already been shown
        // and reported.
        if (GameManager.Instance.GetCurrentLevelData())
        {
            LevelType levelType = GameManager.Instance.GetCurrentLevelData().levelType;
            switch (levelType)
            {
                case LevelType.MainCampaign:
                    // Must be read before SaveCampaignProgress, which uses it to decide whether
                    // progress advances.
                    isLatestLevel = ChapterManager.Instance.isLatestLevel;
                    // Save QuickLoot Time
                    SetQuickLootTimer();
                    // SetQuickLootTimer above reads the stored star count before SaveStars writes
                    // this run's stars, so the cooldown depends on what was stored before this
                    // win.
                    int starsEarned = SaveStars();
                    StartCoroutine(ShowStarsRoutine(starsEarned));

                    // Save Player Progress
                    SaveCampaignProgress();
                    // Save Rewards
                    SaveReward();
                    break;
                case LevelType.Event:
                    // Event levels show no stars, so every star, gray star and difficulty label is
                    // hidden.
                    foreach (GameObject star in stars)
                    {
                        star.SetActive(false);
                    }
                    foreach (GameObject star in grayStars)
                    {
                        star.SetActive(false);
                    }
                    foreach (GameObject difficultyLabel in difficultyLabels)
                    {
                        difficultyLabel.SetActive(false);
                    }
                    // SaveReward must run before SaveEventProgress, because it picks first-win
                    // rewards when levelIndex equals the stored event progress. With progress 4
                    // and levelIndex 4, first-win rewards are saved and then progress becomes 5.
                    // Clearing level 2 again leaves progress unchanged.
                    SaveReward();
                    if (PlayerDataManager.Instance.GetEventProgress() == GameManager.Instance.GetCurrentLevelData().levelIndex)
                    {
                        PlayerDataManager.Instance.SaveEventProgress(1, Operation.Addition);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reveals stars one at a time. The first appears after 1.1 seconds, then one every 0.4
    /// seconds, so the third appears at 1.9 seconds. stars, grayStars and difficultyLabels need at
    /// least _starsEarned entries. The sound name takes the loop index, giving GetStar0, GetStar1
    /// and GetStar2.
    /// </summary>
    IEnumerator ShowStarsRoutine(int _starsEarned)
    {
        float initialDelay = 1.1f;
        float delayPerStar = .4f;

        // disable star requirement label for showing welcome
        starRequirementLabel.gameObject.SetActive(false);
        yield return new WaitForSeconds(initialDelay);

        for (int i = 0; i < _starsEarned; i++)
        {
            grayStars[i].SetActive(false);
            difficultyLabels[i].SetActive(true);
            stars[i].SetActive(true);
            AudioManager.Instance.Play("event:/UI/GetStar" + i);
            yield return new WaitForSeconds(delayPerStar);
        }
    }

    /// <summary>
    /// Saves the stars earned for the current level.
    /// </summary>
    int SaveStars()
    {
        int starsEarned = 0;
        LevelData levelData = GameManager.Instance.GetCurrentLevelData();
        // Stars earned are starsAchieved plus one, capped at three. A value of 0 gives 1 and 1
        // gives 2; 2 or any other value, negatives included, gives 3.
        switch (levelData.starsAchieved)
        {
            case 0:
                starsEarned = 1;
                break;
            case 1:
                starsEarned = 2;
                break;
            case 2:
                starsEarned = 3;
                break;
            default:
                starsEarned = 3;
                break;
        }

        // Save Stars
        PlayerDataManager.Instance.SaveStars(starsEarned, levelData.chapterIndex, levelData.levelIndex);
        return starsEarned;
    }

    /// <summary>
    /// Advances saved campaign progress by one only on the latest level, so replays never move it
    /// forward. Only then can loadSpecialSceneOnEnd become true, taken from the level's
    /// loadSpecialSceneOnFirstWin.
    /// </summary>
    void SaveCampaignProgress()
    {
        if (isLatestLevel)
        {
            PlayerDataManager.Instance.SavePlayerProgress(1, true);
            Debug.Log("Player Progress Saved");
            loadSpecialSceneOnEnd = SpawnManager.Instance.levelData.loadSpecialSceneOnFirstWin;
        }
        else
        {
            Debug.Log("This is a repeat play. Progress not forwarded.");
        }
    }

    /// <summary>
    /// Saves the reward obtained for clearing the level
    /// </summary>
    void SaveReward()
    {
        // The reward branch comes from GameManager's current level data, while quick-loot indices
        // and chest rarity come from SpawnManager's level data. This relies on both describing the
        // level just won.
        LevelData levelData = GameManager.Instance.GetCurrentLevelData();
        switch (levelData.levelType)
        {
            case LevelType.MainCampaign:
                // if 1stwin and has first win rewards dedicated to handle, load firstwin rewards, ignore quickloot
                if (levelData.starsAchieved == 1 && levelData.hasFirstWinRewards)
                {
                    RewardManager.Instance.InitializeAndSaveRewards(levelData.firstWinRewards, levelData.chestRarity);
                }
                else
                {
                    RewardManager.Instance.InitializeAndSaveRewards(QuickLootRewardDataManager.Instance.GetQuickLootRewardForLevel(SpawnManager.Instance.levelData.chapterIndex, SpawnManager.Instance.levelData.levelIndex), SpawnManager.Instance.levelData.chestRarity);
                }

                // generate quickloot reward for next quickloot claim
                QuickLootRewardDataManager.Instance.GenerateQuickLootReward(SpawnManager.Instance.levelData.chapterIndex, SpawnManager.Instance.levelData.levelIndex);
                break;
            case LevelType.Event:
                // Same first-win rule as the event branch of ShowVictoryMenu. The level must equal
                // the stored event progress, which has not yet been advanced for this win.
                if (levelData.levelIndex == PlayerDataManager.Instance.GetEventProgress() && levelData.hasFirstWinRewards)
                {
                    RewardManager.Instance.InitializeAndSaveRewards(levelData.firstWinRewards, levelData.chestRarity);
                }
                else
                {
                    RewardManager.Instance.InitializeAndSaveRewards(levelData.rewards, SpawnManager.Instance.levelData.chestRarity);
                }
                break;
            default:
                RewardManager.Instance.InitializeAndSaveRewards(levelData.rewards, SpawnManager.Instance.levelData.chestRarity);
                break;
        }
    }

    /// <summary>
    /// Starts the quick-loot cooldown at the current UnbiasedTime only when the stored star count
    /// for this level is exactly 3. Any other count leaves the cooldown untouched.
    /// </summary>
    void SetQuickLootTimer()
    {
        LevelData currentLevelData = GameManager.Instance.GetCurrentLevelData();
        int starQuantity = PlayerDataManager.Instance.GetPlayerStarsForLevel(currentLevelData.chapterIndex, currentLevelData.levelIndex);
        if (starQuantity == 3)
        {
            QuickLootTimeDataManager.Instance.SaveQuickLootCooldown(UnbiasedTime.Instance.Now(), currentLevelData.chapterIndex, currentLevelData.levelIndex);
        }
    }

    /// <summary>
    /// Decides the victory navigation once rewards are claimed. Outside the Game scene, or on the
    /// latest level while progress is below 6, only the menu button remains. Otherwise the retry
    /// and next buttons depend on level type.
    /// </summary>
    void ConfigureOptionsButton()
    {
        rewardsButtonRoot.SetActive(false);
        victoryMenuButton.gameObject.SetActive(true);
        bool isStoryMode = SceneManager.GetActiveScene().name == "Game";
        bool showTutorialButton = (PlayerDataManager.Instance.GetPlayerProgress() < 6);

        bool hasNextButton = false;
        bool hasRetryButton = false;
        if ((!isStoryMode) || (showTutorialButton && isLatestLevel))
        {
            victoryRetryLevelButton.gameObject.SetActive(false);
            victoryNextLevelButton.gameObject.SetActive(false);
            // Forces the layout under optionsRoot to recalculate in the same frame, so the
            // remaining buttons are placed without waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(optionsRoot);
            return;
        }
        else
        {
            LevelData levelData = SpawnManager.Instance.levelData;
            bool has3Stars = false;
            if (levelData.levelType == LevelType.MainCampaign)
            {
                // True at 3 or more stored stars, and computed only for campaign levels.
                has3Stars = !(PlayerDataManager.Instance.GetPlayerStarsForLevel(levelData.chapterIndex, levelData.levelIndex) < 3);
            }
            switch (levelData.levelType)
            {
                case LevelType.MainCampaign:
                    // Retry shows only while this level is short of 3 stars. Next shows when a
                    // following level exists and that level also has fewer than 3 stars, so a next
                    // level already at 3 stars hides the button.
                    hasRetryButton = !has3Stars;
                    LevelData nextLevelData;
                    hasNextButton = ChapterManager.Instance.GetNextLevel(levelData, out nextLevelData);
                    if (hasNextButton && PlayerDataManager.Instance.GetPlayerStarsForLevel(nextLevelData.chapterIndex, nextLevelData.levelIndex) >= 3)
                    {
                        hasNextButton = false;
                    }
                    break;
                case LevelType.Event:
                    if (levelData.gamePlayType == GamePlayType.Cascade)
                    {
                        hasRetryButton = true;
                        // Next needs a following entry in the event level list. At levelIndex 2
                        // with 4 event levels, 3 < 4 shows it; at levelIndex 3 it stays hidden.
                        // Retry is always offered on cascade event levels.
                        hasNextButton = (levelData.levelIndex + 1) < SpecialEventManager.Instance.eventLevelDatas.Count;
                    }
                    else
                    {
                        hasNextButton = false;
                        hasRetryButton = false;
                    }
                    break;
                default:
                    Debug.LogError("Unhandled Level Type");
                    break;
            }
            victoryRetryLevelButton.gameObject.SetActive(hasRetryButton);
            victoryNextLevelButton.gameObject.SetActive(hasNextButton);
            LayoutRebuilder.ForceRebuildLayoutImmediate(optionsRoot);
        }
    }

    #endregion

    #region Defeat Method

    /// <summary>
    /// _endGameMenuActive is set on every call, but the defeat sequence starts only once until
    /// ReviveTeam clears defeated.
    /// </summary>
    public void ShowDefeat()
    {
        _endGameMenuActive = true;
        if (!defeated)
        {
            defeated = true;

            StartCoroutine(DefeatRoutine());
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, starts slow motion, then schedules ShowDefeatPrompt 0.06 seconds later
    /// with Invoke.
    /// </summary>
    IEnumerator DefeatRoutine()
    {
        yield return new WaitForSeconds(.2f);
        TimeDilationManager.Instance.StartSlowMotion();
        Invoke("ShowDefeatPrompt", .06f);
    }

    void ShowDefeatPrompt()
    {
        // Cascade and Random levels offer a paid revive and MobBossEndless goes to its results
        // menu. Any other gameplay type goes straight to the endless results with no revive offer.
        if (SpawnManager.Instance.levelData.gamePlayType == GamePlayType.Cascade || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.Random)
        {
            TurnAnnouncerManager.Instance.CancelTurnAnnouncement();
            string promptDescription = PromptsDB.Instance.GetRow(PromptsDB.rowIds.Revive).GetStringDataByIndex(GameManager.language);
            // Literal backslash-n sequences in the localized text become real line breaks. The
            // text's {0} receives the revive cost and {1} the player's current crystals: with a
            // base cost of 10 and reviveCount 2, {0} is 20.
            promptDescription = promptDescription.Replace("\\n", System.Environment.NewLine);
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(UIDB.Instance.GetRow(UIDB.rowIds.Defeated).GetStringDataByIndex(GameManager.language).ToUpper(), string.Format(promptDescription, (GameSettings.reviveCrystalCost * reviveCount).ToString(), PlayerDataManager.Instance.GetPlayerCrystal()), null, "HexCrystal", PopUpColor.TEAL, ButtonOption.DOUBLE, RevivePromptCallback));
        }
        else if (SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
        {
            ShowMobBossResults();
        }
        else
        {
            ShowEndlessResults();
        }
    }

    /// <summary>
    /// Crystals are checked again when the player accepts, and the cost is deducted by saving a
    /// negative amount. Without enough crystals a second prompt appears, and closing it, whatever
    /// its result, leads to the defeat page. Declining leads there directly.
    /// </summary>
    void RevivePromptCallback(bool result)
    {
        if (result)
        {
            if (PlayerDataManager.Instance.GetPlayerCrystal() >= (GameSettings.reviveCrystalCost * reviveCount))
            {
                PlayerDataManager.Instance.SavePlayerCrystal(-(GameSettings.reviveCrystalCost * reviveCount));
                ReviveTeam();
            }
            else
            {
                GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(), PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCrystal).GetStringDataByIndex(GameManager.language), null, "HexCrystal", PopUpColor.RED, ButtonOption.SINGLE, (bool _PromptCallback) => { ShowDefeatPage(); }));
            }
        }
        else if (!result)
        {
            ShowDefeatPage();
        }
    }

    /// <summary>
    /// Undoes the defeat: it skips the cascade turn, raises reviveCount so the next revive costs
    /// more, and clears defeated. It then refills health and sets Time.timeScale back to 1 before
    /// combat resumes.
    /// </summary>
    public void ReviveTeam()
    {
        Debug.Log("Revive");

        SpawnManager.Instance.SkipCascadeTurn();
        reviveCount++;

        defeated = false;
        HealthMeterManager.Instance.ResetHealth();
        Time.timeScale = 1f;

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRevive, GetLevelName());
        BattleTeamManager.Instance.ReviveWarPods();
        CombatManager.Instance.ResetTurns();
        CombatManager.Instance.ResumeCombat();
        TimeDilationManager.Instance.StartSlowMotion();

        AudioManager.Instance.Play("event:/Combat/Revive");

        // Requires at least two war pods. The heal effect spawns from the Effects pool at
        // warPods[1], and this object is moved to that same position.
        PathologicalGames.PoolManager.Pools["Effects"].Spawn("HealEffect", BattleTeamManager.Instance.warPods[1].transform.position, Quaternion.identity);
        transform.position = BattleTeamManager.Instance.warPods[1].transform.position;
    }

    /// <summary>
    /// Ends the run: it cancels any open dialog and sets the stamina label and icon for a retry. It
    /// then freezes the game with timeScale 0, plays the defeat stinger and opens DefeatMenu.
    /// </summary>
    public void ShowDefeatPage()
    {
        Debug.Log("Defeated");
        if (DialogMenu.Instance.dialogState != DialogState.Inactive)
        {
            DialogMenu.Instance.CancelDialog();
        }

        // Shows the cost as x followed by the number, so a cost of 5 reads x5. Event levels use
        // the special stamina sprite and every other type the normal one.
        staminaRequirementLabel.text = string.Format("x{0}", SpawnManager.Instance.levelData.staminaCost);
        switch (SpawnManager.Instance.levelData.levelType)
        {
            case LevelType.MainCampaign:
                staminaIcon.sprite = staminaSprite;
                break;
            case LevelType.Event:
                staminaIcon.sprite = specialStaminaSprite;
                break;
            default:
                staminaIcon.sprite = staminaSprite;
                break;
        }

        Time.timeScale = 0f;
        AudioManager.Instance.StopBGM(true);
        AudioManager.Instance.Play("event:/Stingers/Defeat");
        MenuEventManager.Instance.ShowMenu("DefeatMenu");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewDefeatPage, GetLevelName());

        DialogTriggerManager.Instance.ResetTask();

        // The quit button is disabled while progress is below
        // GameSettings.preventReturningToMenuBeforeProgress.
        if (PlayerDataManager.Instance.GetPlayerProgress() < GameSettings.preventReturningToMenuBeforeProgress)
        {
            quitButton.interactable = false;
        }
        else
        {
            quitButton.interactable = true;
        }
    }

    /// <summary>
    /// Below the progress threshold the Game scene reloads without spending stamina. Otherwise
    /// stamina is spent first: special stamina for event levels, normal stamina for campaign and
    /// any other type. Nothing happens if UseStamina returns false.
    /// </summary>
    public void RetryLevel()
    {
        // Check if Player is in tutorial
        if (PlayerDataManager.Instance.GetPlayerProgress() < GameSettings.preventReturningToMenuBeforeProgress)
        {
            TransitionManager.Instance.TransitionOut("Game");
            AudioManager.Instance.Play("event:/UI/Confirm");
        }
        else
        {
            bool useSpecialStamina = false;
            if (SpawnManager.Instance.levelData.levelType == LevelType.MainCampaign)
            {
                useSpecialStamina = false;
            }
            else if (SpawnManager.Instance.levelData.levelType == LevelType.Event)
            {
                useSpecialStamina = true;
            }
            // Start Battle if Player has enough stamina
            if (StaminaManager.Instance.UseStamina(SpawnManager.Instance.levelData.staminaCost, useSpecialStamina))
            {
                // Report Player Action
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDeployForCombat, PartyDataManager.Instance.GetActivePartyData().party0[0], PartyDataManager.Instance.GetActivePartyData().party0[1], PartyDataManager.Instance.GetActivePartyData().party0[2]);

                TransitionManager.Instance.TransitionOut("Game");
                AudioManager.Instance.Play("event:/UI/Confirm");
            }
        }
    }

    #endregion

    #region Score Mode EndGame

    /// <summary>
    /// Shows the current score at once and the high score once PlayFab answers. scoreLoader stays
    /// visible until the request succeeds or fails, or is hidden at once when there is no network.
    /// </summary>
    public void ShowEndlessResults()
    {
        _endGameMenuActive = true;
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnFinishEndlessMode, CombatManager.Instance.score.ToString());
        Debug.Log("Endless Results");
        if (DialogMenu.Instance.dialogState != DialogState.Inactive)
        {
            DialogMenu.Instance.CancelDialog();
        }

        eventStaminaRequirementLabel.text = string.Format("x{0}", SpawnManager.Instance.levelData.staminaCost);
        // The stamina row is hidden on levels whose cost is 0.
        eventStaminaRoot.SetActive(SpawnManager.Instance.levelData.staminaCost > 0);

        Time.timeScale = 0f;
        AudioManager.Instance.StopBGM(true);
        AudioManager.Instance.Play("event:/Stingers/Defeat");
        MenuEventManager.Instance.ShowMenu("EndlessResultsMenu");
        DialogTriggerManager.Instance.ResetTask();

        currentScoreLabel.text = CombatManager.Instance.score.ToString();

        scoreLoader.SetActive(true);
        // The retry button is hidden once DominationEventManager reports that the event has ended.
        DominationEventManager.Instance.HasEventEnded((result) =>
        {
            retryButton.SetActive(!result);
        });

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The statistic read is Dominance, or DominanceCheater when the cheater flag in
            // GameConfig is nonzero.
            string dominanceKey = "";
            if (GameConfig.Instance.cheater == 0)
                dominanceKey = "Dominance";
            else
                dominanceKey = "DominanceCheater";

            PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest()
            {
                StatisticNames = new List<string>() { dominanceKey }
            }, (obj) =>
            {
                // The label shows the larger of the stored statistic and this run's score, so
                // stored 1200 with score 1500 shows 1500. With no statistic returned it shows the
                // score. Only the label changes here; no statistic is written.
                if (obj.Statistics.Count > 0)
                {
                    if (obj.Statistics[0].Value > CombatManager.Instance.score)
                    {
                        highScoreLabel.text = obj.Statistics[0].Value.ToString();
                    }
                    else
                    {
                        highScoreLabel.text = CombatManager.Instance.score.ToString();
                    }
                }
                else
                {
                    highScoreLabel.text = CombatManager.Instance.score.ToString();
                }
                scoreLoader.SetActive(false);
            }, (obj) =>
            {
                // On failure the PlayFab error message takes the place of the high score.
                highScoreLabel.text = obj.ErrorMessage;
                Debug.Log(obj.ErrorMessage);
                scoreLoader.SetActive(false);
            });
        }
        else
        {
            scoreLoader.SetActive(false);
            highScoreLabel.text = "NO NETWORK";
        }
    }

    public void LoadLeaderboard()
    {
        LeaderboardManager.Instance.StartRequestLeaderboard();
    }
    #endregion

    #region Mob Boss Endless Method
    /// <summary>
    /// Follows the same steps as ShowEndlessResults for mob boss mode. The difference is that the
    /// total comes from MobBossManager's global leaderboard request and is kept in
    /// mobBossTotalScore for UpdateDoubleScore.
    /// </summary>
    public void ShowMobBossResults()
    {
        _endGameMenuActive = true;
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnFinishEndlessMode, CombatManager.Instance.score.ToString());
        Debug.Log("MobBoss Results");
        if (DialogMenu.Instance.dialogState != DialogState.Inactive)
        {
            DialogMenu.Instance.CancelDialog();
        }

        mobBossStaminaRequirementLabel.text = string.Format("x{0}", SpawnManager.Instance.levelData.staminaCost);
        mobBossStaminaRoot.SetActive(SpawnManager.Instance.levelData.staminaCost > 0);

        Time.timeScale = 0f;
        AudioManager.Instance.StopBGM(true);
        AudioManager.Instance.Play("event:/Stingers/Defeat");
        MenuEventManager.Instance.ShowMenu("MobBossResultsMenu");
        DialogTriggerManager.Instance.ResetTask();

        mobBossCurrentScoreLabel.text = CombatManager.Instance.score.ToString();

        mobBossScoreLoader.SetActive(true);
        MobBossManager.Instance.HasEventEnded((result) =>
        {
            mobBossRetryButton.SetActive(!result);
        });

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            mobBossScoreLoader.SetActive(true);
            MobBossManager.Instance.RequestGlobalLeaderboardData((success, score) =>
            {
                mobBossScoreLoader.SetActive(false);
                if (success)
                {
                    // The #,# format groups thousands, so 12345 reads 12,345, with the separator
                    // following the current culture.
                    mobBossTotalScoreLabel.text = score.ToString("#,#");
                    mobBossTotalScore = score;
                }
                else
                {
                    mobBossTotalScoreLabel.text = "NETWORK ERROR";
                }
            });

        }
        else
        {
            mobBossScoreLoader.SetActive(false);
            mobBossTotalScoreLabel.text = "NO NETWORK";
        }
    }

    /// <summary>
    /// Runs on OnMobBossScoreDoubled. The current label shows the score doubled and the total shows
    /// the cached total plus one more score: a cached total of 10000 and a score of 500 give 1000
    /// and 10500.
    /// </summary>
    void UpdateDoubleScore()
    {
        mobBossCurrentScoreLabel.text = (CombatManager.Instance.score * 2).ToString();
        mobBossTotalScoreLabel.text = (mobBossTotalScore + CombatManager.Instance.score).ToString();
    }
    #endregion

    #region Main Menu Method

    /// <summary>
    /// Stops the music and transitions to the Menu scene without spending stamina.
    /// </summary>
    public void LoadMenu()
    {
        TransitionManager.Instance.TransitionOut("Menu");
        AudioManager.Instance.StopBGM(true);
    }

    void OnClickMenuButton()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");
        LoadMenu();
    }

    /// <summary>
    /// Spends the current level's stamina, using special stamina for event levels, and reloads the
    /// same level only if UseStamina succeeds.
    /// </summary>
    void OnClickRetryLevelButton()
    {
        LevelData levelData = SpawnManager.Instance.levelData;
        if (StaminaManager.Instance.UseStamina(levelData.staminaCost, (levelData.levelType == LevelType.Event)))
        {
            AudioManager.Instance.Play("event:/UI/Confirm");
            LoadLevel(levelData);
        }
    }

    /// <summary>
    /// Finds the next level the same way ConfigureOptionsButton decided to show this button:
    /// through ChapterManager for campaign levels, otherwise as the next entry of the event level
    /// list. Stamina is charged at the next level's cost, not the current one's.
    /// </summary>
    void OnClickNextLevelButton()
    {
        LevelData levelData = SpawnManager.Instance.levelData;
        LevelData nextlevelData = null;
        if (levelData.levelType == LevelType.MainCampaign)
        {
            ChapterManager.Instance.GetNextLevel(levelData, out nextlevelData);
        }
        else
        {
            nextlevelData = SpecialEventManager.Instance.eventLevelDatas[levelData.levelIndex + 1];
        }

        if (StaminaManager.Instance.UseStamina(nextlevelData.staminaCost, (nextlevelData.levelType == LevelType.Event)))
        {
            AudioManager.Instance.Play("event:/UI/Confirm");
            LoadLevel(nextlevelData);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds the name used in revive and defeat reports. For campaign levels it is the level name,
    /// -Wave, the wave number and a letter from starsAchieved (0 gives E, 1 gives N, anything else
    /// H), so wave 3 with starsAchieved 1 ends in -Wave3N. For events it is the first three
    /// characters of the event name, which must be at least three long, then the level index, -Wave
    /// and the wave. Other types log and return an empty string.
    /// </summary>
    string GetLevelName()
    {
        LevelType levelType = SpawnManager.Instance.levelData.levelType;
        switch (levelType)
        {
            case LevelType.MainCampaign:
                string starAchieved = "";
                switch (SpawnManager.Instance.levelData.starsAchieved)
                {
                    case 0:
                        starAchieved = "E";
                        break;
                    case 1:
                        starAchieved = "N";
                        break;
                    default:
                        starAchieved = "H";
                        break;
                }
                return SpawnManager.Instance.levelData.name + "-Wave" + SpawnManager.Instance.GetCurrentWave() + starAchieved;
            case LevelType.Event:
                return SpecialEventManager.Instance.eventData.eventName[0]
                    + SpecialEventManager.Instance.eventData.eventName[1]
                    + SpecialEventManager.Instance.eventData.eventName[2]
                    + SpawnManager.Instance.levelData.levelIndex.ToString()
                    + "-Wave" + SpawnManager.Instance.GetCurrentWave();
            default:
                Debug.Log("<color=yellow>LevelType Report not handled</color>");
                return string.Empty;
        }
    }


    /// <summary>
    /// Stores the chosen level in GameManager before starting the transition to the Game scene.
    /// </summary>
    public void LoadLevel(LevelData levelData)
    {
        GameManager.Instance.SetLevelData(levelData);
        TransitionManager.Instance.TransitionOut("Game");
    }

    #endregion
}
