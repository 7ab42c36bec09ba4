/*
 * The game's own start. Unity would load scene 0 and each scene's objects would carry the scripts; those scenes
 * are not part of the project, so this creates, by Unity's own API, the scripts of each scene the code loads and
 * the "Systems" object (tagged Systems, named GameManager) with the managers that outlive a scene, and hands them
 * the data assets from Resources that their inspector fields would hold. The scripts then run as they are.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameStart
{
    /// <summary>The managers that must outlive a scene, on the object GameManager keeps with DontDestroyOnLoad.</summary>
    static readonly Type[] systemsScripts =
    {
        typeof(GameManager), typeof(GameSettings), typeof(AudioManager), typeof(PlayerActionTracker),
        typeof(PlayerResourcesRenderer), typeof(PlayerDataManager), typeof(CharacterDataUtility), typeof(LootDataUtility),
        typeof(CharacterDataManager), typeof(PartyDataManager), typeof(LootDataManager), typeof(TechDataManager),
        typeof(ArtifactDataManager), typeof(DailyTaskManager), typeof(QuickLootTimeDataManager), typeof(QuickLootRewardDataManager),
        typeof(StaminaManager), typeof(PlayFabManager), typeof(ServerTime), typeof(GameConfig), typeof(GameParadigmManager),
        typeof(MenuEventManager), typeof(AndroidBackButtonManager), typeof(TransitionManager), typeof(BusyScreen),
        typeof(GenericPromptManager), typeof(PushNotificationRenderer), typeof(RippleEffect), typeof(AdMobManager),
        typeof(GDPRConsentHandler), typeof(AnalyticsManager), typeof(PushNotificationManager), typeof(AndroidPushNotificationsManager),
        typeof(KTPlayManager), typeof(GameServicesManager), typeof(FacebookManager), typeof(PurchaseValidator),
        typeof(LeaderboardManager), typeof(SpecialEventManager), typeof(DominationEventManager), typeof(SeasonalEventManager),
        typeof(MobBossManager), typeof(BulletinManager), typeof(MailboxManager),
        typeof(DailyTaskObserver), typeof(ApplePushNotificationsManager), typeof(GameEditorSettings), typeof(MissionManager),
        typeof(DialogMenu), typeof(DialogTriggerManager), typeof(BGMController),
        typeof(RealTime),
    };

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Initialize()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (GameObject.FindGameObjectsWithTag("Systems").Length == 0)
        {
            CreateSystems();
        }
        switch (scene.name)
        {
            case "Splashscreen":
                Create("Splashscreen", typeof(Splashscreen));
                break;
            case "Preloader":
                BuildPreloader();
                break;
            case "Intro":
                BuildIntro();
                break;
            case "Menu":
                BuildMenuCore();
                BuildMenuProgress();
                BuildMenuShop();
                BuildMenuEvents();
                break;
            case "Game":
                BuildGame();
                break;
        }
        BuildAnimators(scene.name);
    }

    /// <summary>The animators whose clip events and state behaviours the scripts wait for, with their controllers' data.</summary>
    static void BuildAnimators(string sceneName)
    {
        if (sceneName == "Intro")
        {
            // The story's transition turns the page halfway through (OnAnimPlayCurrentScene).
            StoryController story = UnityEngine.Object.FindObjectOfType<StoryController>();
            Animator transition = story.gameObject.AddComponent<Animator>();
            transition.runtimeAnimatorController = Controller(new AnimatorState { name = "Idle" },
                new AnimatorState { name = "Transition", motion = Clip("Transition", 1f, 0.5f, "OnAnimPlayCurrentScene") });
            SetField(story, "transitionAnim", transition);
            // A yes/no question: each state logs its line of Dialog/DialogData/Intro; the Y and N keys answer it.
            Func<int, StateMachineBehaviour[]> line = index =>
            {
                DialogSMB dialog = ScriptableObject.CreateInstance<DialogSMB>();
                dialog.textAssetName = "Intro";
                dialog.selectedDialog = index;
                return new StateMachineBehaviour[] { dialog };
            };
            AnimatorState question = new AnimatorState { name = "Question", behaviours = line(0) };
            question.transitions["Yes"] = "Yes";
            question.transitions["No"] = "No";
            new GameObject("IntroDialog", typeof(Animator)).GetComponent<Animator>().runtimeAnimatorController = Controller(question,
                new AnimatorState { name = "Yes", behaviours = line(1) }, new AnimatorState { name = "No", behaviours = line(2) });
        }
        else if (sceneName == "Game")
        {
            // Each enemy and block prefab plays "SpawnIn" on its own animator, whose end shows its health (SpawnedIn),
            // and "FadeOut" when its blocks are cleared or respawned, whose end returns it to its pool (Despawn).
            RuntimeAnimatorController spawnIn = Controller(new AnimatorState { name = "SpawnIn", motion = Clip("SpawnIn", 0.5f, 0.5f, "SpawnedIn") },
                new AnimatorState { name = "FadeOut", motion = Clip("FadeOut", 0.5f, 0.5f, "Despawn") });
            foreach (string folder in new[] { "Enemies", "Blocks" })
            {
                foreach (UnityEngine.Object asset in Resources.LoadAll<UnityEngine.Object>(folder))
                {
                    TileCharacter tile = (asset as GameObject)?.GetComponent<TileCharacter>();
                    if (tile != null && tile.anim == null)
                    {
                        tile.anim = tile.gameObject.AddComponent<Animator>();
                        tile.anim.runtimeAnimatorController = spawnIn;
                    }
                }
            }
        }
    }

    static RuntimeAnimatorController Controller(params AnimatorState[] states)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController();
        controller.states.AddRange(states);
        return controller;
    }

    /// <summary>A clip with one event: the method it calls on the animator's object, at a time into the clip.</summary>
    static AnimationClip Clip(string name, float length, float eventTime, string function)
    {
        return new AnimationClip { name = name, length = length, events = new[] { new AnimationEvent { time = eventTime, functionName = function } } };
    }

    static void CreateSystems()
    {
        GameObject systems = new GameObject("GameManager");
        systems.tag = "Systems";
        systems.SetActive(false);
        foreach (Type type in systemsScripts)
        {
            systems.AddComponent(type);
        }
        HandSystemsData(systems);
        systems.SetActive(true);
    }

    /// <summary>The data assets the Systems managers' inspector fields hold.</summary>
    static void HandSystemsData(GameObject systems)
    {
        // Mail, news and live events: the news page's subcontent template, awake with its parts, kept with the Systems.
        GameObject subcontent = new GameObject("SubContent", typeof(SubcontentRenderer));
        subcontent.transform.SetParent(systems.transform, false);
        systems.GetComponent<BulletinManager>().subcontentTemplate = subcontent;
        GameObject infoButtonRoot = new GameObject("InfoButtonRoot");
        infoButtonRoot.transform.SetParent(systems.transform, false);
        GameObject infoButton = new GameObject("InfoButton", typeof(UnityEngine.UI.Button));
        infoButton.transform.SetParent(infoButtonRoot.transform, false);
        systems.GetComponent<BulletinManager>().infoButton = infoButton.GetComponent<UnityEngine.UI.Button>();
        // progress
        systems.GetComponent<CharacterDataUtility>().characterMetadata = Resources.Load<CharacterMetadataList>("CharacterData/CharacterMetadataList");
        systems.GetComponent<CharacterDataManager>().initialEntityData = JsonUtility.FromJson<EntityDataList>(Resources.Load<TextAsset>("InitData/Characters").text).pList.ToArray();
        systems.GetComponent<PartyDataManager>().initData = JsonUtility.FromJson<PartyData>(Resources.Load<TextAsset>("InitData/Party").text);
        TechDataManager techs = systems.GetComponent<TechDataManager>();
        techs.lifeTechData = Resources.Load<TechData>("TechData/LifeTechData");
        techs.boomTechData = Resources.Load<TechData>("TechData/BoomTechData");
        techs.plasmaTechData = Resources.Load<TechData>("TechData/PlasmaTechData");
        techs.initData = JsonUtility.FromJson<TechSaveData>(Resources.Load<TextAsset>("InitData/Techs").text);
        systems.GetComponent<ArtifactDataManager>().artifactData = Resources.Load<ArtifactData>("ArtifactData");
        systems.GetComponent<ArtifactDataManager>().initData = JsonUtility.FromJson<ArtifactSaveData>(Resources.Load<TextAsset>("InitData/Artifacts").text);
        systems.GetComponent<MissionManager>().missionDataList = Resources.Load<MissionDataList>("MissionDataList");
        systems.GetComponent<PlayerDataManager>().playerLevelUpCurve = Resources.Load<PlayerLevelUpCurve>("PlayerLevelUpCurve");
        // Start and account: player data, the resources bar the player and stamina managers draw to
        PlayerDataManager playerData = systems.GetComponent<PlayerDataManager>();
        playerData.initData = JsonUtility.FromJson<PlayerData>(Resources.Load<TextAsset>("InitData/Player").text);
        playerData.playerResourcesRenderer = systems.GetComponent<PlayerResourcesRenderer>();
        systems.GetComponent<StaminaManager>().playerResourcesRenderer = playerData.playerResourcesRenderer;
        // Shop and rewards: the daily tasks' first save
        systems.GetComponent<DailyTaskManager>().initData = JsonUtility.FromJson<DailyTaskData>(Resources.Load<TextAsset>("InitData/DailyTasks").text);
        SetField(systems.GetComponent<GameEditorSettings>(), "data", Resources.Load<GameEditorSettingsData>("GameEditorSettingsData"));
        // The prompt: one background a colour, its buttons wired as in the scene
        GenericPromptManager prompt = systems.GetComponent<GenericPromptManager>();
        prompt.backgrounds = new GameObject[Enum.GetValues(typeof(PopUpColor)).Length];
        for (int i = 0; i < prompt.backgrounds.Length; i++)
        {
            prompt.backgrounds[i] = new GameObject(((PopUpColor)i).ToString());
            prompt.backgrounds[i].transform.SetParent(systems.transform);
        }
        prompt.okButton = new GameObject("OkButton", typeof(UnityEngine.UI.Button));
        prompt.yesButton = new GameObject("YesButton", typeof(UnityEngine.UI.Button));
        prompt.noButton = new GameObject("NoButton", typeof(UnityEngine.UI.Button));
        prompt.adButton = new GameObject("AdButton", typeof(UnityEngine.UI.Button));
        foreach (GameObject button in new[] { prompt.okButton, prompt.yesButton, prompt.noButton, prompt.adButton })
        {
            button.transform.SetParent(systems.transform);
        }
        prompt.okButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(prompt.HideGenericPromptMenu);
        prompt.yesButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(prompt.RespondYes);
        prompt.noButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(prompt.RespondNo);
        prompt.adButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(prompt.ShowRewardedVideo);
        // The dialogs of the campaign, in the menu and in battle
        DialogMenu dialogMenu = systems.GetComponent<DialogMenu>();
        DialogTriggerManager dialogTriggers = systems.GetComponent<DialogTriggerManager>();
        dialogMenu.dialogTriggerManager = dialogTriggers;
        dialogTriggers.dialogMenu = dialogMenu;
        dialogTriggers.mainCampaignTriggerData = Resources.Load<DialogTriggerData>("DialogTriggerData");
        dialogMenu.dialogRendererPrefab = new GameObject("DialogRenderer", typeof(DialogRenderer));
        dialogMenu.statementRendererPrefab = new GameObject("StatementRenderer", typeof(StatementRenderer));
        dialogMenu.noticeRendererPrefab = new GameObject("NoticeRenderer", typeof(NoticeRenderer));
        // The tutorial skip handler's dialog files, known by name
        dialogMenu.chloeDialog = new TextAsset { name = "ChloeTutorial" };
        dialogMenu.sparkyDialog = new TextAsset { name = "SparkyTutorial" };
        foreach (GameObject prefab in new[] { dialogMenu.dialogRendererPrefab, dialogMenu.statementRendererPrefab, dialogMenu.noticeRendererPrefab })
        {
            prefab.transform.SetParent(systems.transform);
        }
    }

    static void BuildPreloader()
    {
        Create("ResourcesManager", typeof(ResourcesManager));
        Preloader preloader = Create("Preloader", typeof(Preloader)).GetComponent<Preloader>();
        preloader.initLaunchCanvas.SetActive(false);
        preloader.firstLevelData = Resources.Load<LevelData>("LevelData/Chapter 0/C0L0");
        preloader.secondLevelData = Resources.Load<LevelData>("LevelData/Chapter 0/C0L1");
        preloader.thirdLevelData = Resources.Load<LevelData>("LevelData/Chapter 0/C0L2");
    }

    static void BuildIntro()
    {
        // The story pages, then the first level
        Create("StoryController", go =>
        {
            GameObject[] pages = new GameObject[3];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = new GameObject("Page" + i);
                pages[i].transform.SetParent(go.transform);
                pages[i].SetActive(false);
            }
            SetField(go.GetComponent<StoryController>(), "scenes", pages);
            SetField(go.GetComponent<StoryController>(), "levelData", Resources.Load<LevelData>("LevelData/Chapter 0/C0L0"));
        }, typeof(StoryController));
    }

    /// <summary>The Menu scene's frame: menus, settings, prompts, dialogs.</summary>
    static void BuildMenuCore()
    {
        // A menu MenuEventManager shows and hides by its id, with the scripts of its page.
        GameObject Menu(string id, params Type[] scripts)
        {
            Type[] types = new Type[scripts.Length + 1];
            types[0] = typeof(MenuEventListener);
            scripts.CopyTo(types, 1);
            return Create(id, go => go.GetComponent<MenuEventListener>().menuID = id, types);
        }

        Menu("MainHubMenu");
        Menu("NavigationMenu");
        Menu("PlayerResourcesMenu");
        Menu("DialogMenu");
        BackButton(Menu("SettingsMenu", typeof(SettingsManager), typeof(NicknameManager)), "SettingsMenu");
        BackButton(Menu("MissionMenu"), "MissionMenu");
        BackButton(Menu("LevelSelectMenu"), "LevelSelectMenu");
        Menu("TechMaxLevelFeedback");
        Menu("GameModeSelectionMenu");
        Create("MenuButton", typeof(MenuButton));
        // The five panels the player swipes between; the main hub is the middle one.
        Create("MainScroller", go =>
        {
            ScrollSwipeManager swipe = go.GetComponent<ScrollSwipeManager>();
            UnityEngine.UI.ScrollRect scroll = go.GetComponent<UnityEngine.UI.ScrollRect>();
            scroll.content = (RectTransform)new GameObject("Content").transform;
            scroll.content.SetParent(go.transform, false);
            swipe.playerActionsMenuView = new[] { PlayerAction.OnViewShopMenu, PlayerAction.OnViewPartyMenu, PlayerAction.OnViewMainHub,
                PlayerAction.OnViewChapterSelectMenu, PlayerAction.OnViewMissionMenu };
            for (int i = 0; i < swipe.playerActionsMenuView.Length; i++)
            {
                RectTransform panel = (RectTransform)new GameObject("Panel" + i).transform;
                panel.SetParent(scroll.content, false);
                panel.anchoredPosition = new Vector2(1080f * (i - 2), 0f);
            }
            swipe.scrollRect = scroll;
            swipe.rect = (RectTransform)go.transform;
            swipe.initPanel = 2;
            // A dialog locks the swipes while it shows.
            go.GetComponent<ScrollHandler>().scrollRect = scroll;
            go.GetComponent<ScrollHandler>().scrollSwipeManager = swipe;
        }, typeof(UnityEngine.UI.ScrollRect), typeof(ScrollSwipeManager), typeof(ScrollHandler));
        Create("QuickPrompter", typeof(QuickPrompter));
        // The settings page's buttons, ads, push and social links
        foreach (Type type in new[] { typeof(ResetGameButton), typeof(DemoResetButton), typeof(PushNotificationButton), typeof(PeriodicAdsManager),
            typeof(KTPlayButton), typeof(KTPlayTopicLoader), typeof(FBLikeButton), typeof(AppReviewButton) })
        {
            Create(type.Name, type);
        }
        // The hidden stuff hunt: its counter and the places stuff can hide in
        Create("HiddenStuffManager", typeof(HiddenStuffManager));
        for (int i = 0; i < GameSettings.hiddenStuffLocationsCount; i++)
        {
            int nodeID = i;
            Create("HiddenStuffNode" + i, go => go.GetComponent<HiddenStuffNode>().nodeID = nodeID, typeof(HiddenStuffNode));
        }
    }

    /// <summary>The Menu scene's heroes, map, missions, techs, artifacts and loot.</summary>
    static void BuildMenuProgress()
    {
        // Heroes: the collection and team, the hero page with its level and rank up buttons, the team's pods.
        Create("HeroPodVisualizer", go => SetField(go.GetComponent<HeroPodVisualizer>(), "heroPoints",
            new System.Collections.Generic.List<Transform>(Array.ConvertAll(Children(go, "HeroPoint", 3), point => point.transform))), typeof(HeroPodVisualizer));
        // The hero card prefab (its hero data serialized empty), copied for the team, the collection and the dragged card.
        HeroCard card = Template<HeroCard>("HeroCard");
        card.characterData = new Character { name = "" };
        UnityEngine.UI.LayoutElement cardSize = card.gameObject.AddComponent<UnityEngine.UI.LayoutElement>();
        cardSize.preferredWidth = 260f;
        cardSize.preferredHeight = 360f;
        card.statusLabels = Children(card.gameObject, "StatusLabel", Enum.GetValues(typeof(HeroStatus)).Length);
        card.selectedIcon = Children(card.gameObject, "SelectedIcon", 1)[0];
        card.selectedIcon.SetActive(false);
        HeroPanelManager heroes = Create("HeroPanelManager", go =>
        {
            HeroPanelManager heroPanel = go.GetComponent<HeroPanelManager>();
            heroPanel.scrollSwipeManager = ScrollSwipeManager.Instance;
            heroPanel.originalCard = (RectTransform)card.transform;
            heroPanel.assignmentCard = Create("AssignmentCard", a => a.GetComponent<AssignmentCard>().originalCard = card, typeof(AssignmentCard)).GetComponent<AssignmentCard>();
        }, typeof(HeroPanelManager)).GetComponent<HeroPanelManager>();
        // The dragged card belongs to the assignment view: it takes touches only while a hero is being assigned.
        heroes.assignmentCard.transform.SetParent(heroes.assignmentBlock, false);
        // The team's three slots side by side, as the team block's row lays them out.
        heroes.teamRoot.gameObject.AddComponent<UnityEngine.UI.HorizontalLayoutGroup>().spacing = 40f;
        GameObject heroStats = new GameObject("HeroStatsManager");
        heroStats.SetActive(false);
        HeroStatsManager stats = heroStats.AddComponent<HeroStatsManager>();
        // The page takes touches only while it shows: its menu turns its canvas group's raycasts on and off.
        CanvasGroup page = heroStats.AddComponent<CanvasGroup>();
        page.blocksRaycasts = false;
        Listen(heroStats, "HeroStatsMenu").GetComponent<MenuEventListener>().canvasGroup = page;
        // The page swipes to the next or previous hero: its content moves with the finger from its origin and fades.
        Create("HeroStatsScroller", go =>
        {
            go.transform.SetParent(heroStats.transform, false);
            HeroStatsScroller scroller = go.GetComponent<HeroStatsScroller>();
            UnityEngine.UI.ScrollRect scroll = go.GetComponent<UnityEngine.UI.ScrollRect>();
            scroll.content = (RectTransform)new GameObject("Content", typeof(CanvasGroup)).transform;
            scroll.content.SetParent(go.transform, false);
            RectTransform origin = (RectTransform)new GameObject("ScrollOrigin").transform;
            origin.SetParent(go.transform, false);
            SetField(scroller, "hsm", stats);
            SetField(scroller, "scrollRect", scroll);
            SetField(scroller, "contentRoot", scroll.content);
            SetField(scroller, "scrollOrigin", origin);
            SetField(scroller, "canvasGroup", scroll.content.GetComponent<CanvasGroup>());
        }, typeof(UnityEngine.UI.ScrollRect), typeof(HeroStatsScroller));
        LevelUpRankUpManager levelUpRankUp = Listen(Create("LevelUpRankUpManager", go =>
        {
            // The rank up page's four loot requirements: a panel each with its icon and count.
            LevelUpRankUpManager manager = go.GetComponent<LevelUpRankUpManager>();
            manager.heroStatsManager = stats;
            manager.lootPanels = Children(go, "LootPanel", 4);
            manager.lootIcons = new System.Collections.Generic.List<UnityEngine.UI.Image>(
                Array.ConvertAll(manager.lootPanels, panel => Children(panel, "LootIcon", 1)[0].AddComponent<UnityEngine.UI.Image>()));
            manager.lootQuantityLabel = new System.Collections.Generic.List<UnityEngine.UI.Text>(
                Array.ConvertAll(manager.lootPanels, panel => Children(panel, "LootQuantity", 1)[0].AddComponent<UnityEngine.UI.Text>()));
        }, typeof(LevelUpRankUpManager)), "RankUpDialogMenu").GetComponent<LevelUpRankUpManager>();
        stats.levelUpButton = Create("LevelUpButton", go => SetField(go.GetComponent<LevelUpButton>(), "levelUpRankUpManager", levelUpRankUp),
            typeof(LevelUpButton)).GetComponent<LevelUpButton>();
        stats.rankUpButton = Create("RankUpButton", go => SetField(go.GetComponent<RankUpButton>(), "levelUpRankUpManager", levelUpRankUp),
            typeof(RankUpButton)).GetComponent<RankUpButton>();
        heroStats.SetActive(true);
        // Its tabs switch panels: the numbers on the stats tab, the super and ability on the profile tab.
        foreach (UnityEngine.UI.Text label in new[] { stats.hpLabel, stats.powerHeaderLabel, stats.powerLabel, stats.elementalBonusLabel, stats.shotsLabel,
            stats.defenseLabel, stats.burnPowerLabel, stats.acidPowerLabel, stats.cryoPowerLabel, stats.shockPowerLabel, stats.burnResistLabel,
            stats.acidResistLabel, stats.cryoResistLabel, stats.shockResistLabel, stats.stasisResistLabel, stats.overloadResistLabel,
            stats.decayResistLabel, stats.panicResistLabel, stats.combatSkillLabel, stats.intelSkillLabel, stats.supportSkillLabel, stats.medicSkillLabel })
        {
            label.transform.SetParent(stats.statsTabPanel.transform, false);
        }
        foreach (UnityEngine.UI.Text label in new[] { stats.superNameLabel, stats.superDescriptionLabel, stats.superPowerLabel,
            stats.abilityNameLabel, stats.abilityDescriptionLabel, stats.abilityPowerLabel })
        {
            label.transform.SetParent(stats.profileTabPanel.transform, false);
        }
        BuildLevelUpManager();
        // The map: chapters of ten a season, a chapter's episodes.
        ChapterData chapterData = LoadChapterData();
        Create("ChapterManager", go => SetField(go.GetComponent<ChapterManager>(), "chapterData", chapterData), typeof(ChapterManager));
        EpisodeSelectManager episodes = Listen(Create("EpisodeSelectManager", go =>
        {
            EpisodeNode node = Template<EpisodeNode>("EpisodeNode");
            node.episodeSelectManager = go.GetComponent<EpisodeSelectManager>();
            node.stars = Children(node.gameObject, "Star", 3);
            node.grayStars = Children(node.gameObject, "GrayStar", 3);
            go.GetComponent<EpisodeSelectManager>().episodeNodeTemplate = node.gameObject;
        }, typeof(EpisodeSelectManager)), "EpisodeSelectMenu").GetComponent<EpisodeSelectManager>();
        Create("LevelSelectManager", go =>
        {
            LevelSelectManager levelSelect = go.GetComponent<LevelSelectManager>();
            levelSelect.chapterData = chapterData;
            ChapterNode node = Template<ChapterNode>("ChapterNode");
            node.levelSelectManager = levelSelect;
            node.episodeSelectManager = episodes;
            levelSelect.chapterNodeTemplate = node.gameObject;
        }, typeof(LevelSelectManager));
        // Missions: the list, a mission's team and deployment, its results.
        Create("MissionListManager", go =>
        {
            MissionEntry entry = Template<MissionEntry>("MissionEntry");
            entry.heroIcons = Array.ConvertAll(Children(entry.gameObject, "HeroIcon", 3), icon => icon.AddComponent<UnityEngine.UI.Image>());
            go.GetComponent<MissionListManager>().entryTemplate = entry.gameObject;
        }, typeof(MissionListManager));
        Listen(Create("MissionDetailsManager", go =>
        {
            // One icon and one rating a skill: combat, intel, support, medic.
            MissionDetailsManager details = go.GetComponent<MissionDetailsManager>();
            details.skillIcons = Children(go, "SkillIcon", 4);
            details.skillLabels = Array.ConvertAll(Children(go, "SkillLabel", 4), label => label.AddComponent<UnityEngine.UI.Text>());
        }, typeof(MissionDetailsManager)), "MissionDetailsMenu");
        Listen(Create("MissionResultsManager", go =>
        {
            go.GetComponent<MissionResultsManager>().positiveLogSets = Resources.Load<MissionLogSets>("MissionLogSets/Positive");
            go.GetComponent<MissionResultsManager>().negativeLogSets = Resources.Load<MissionLogSets>("MissionLogSets/Negative");
        }, typeof(MissionResultsManager)), "MissionResultsMenu");
        // Techs, artifacts and loot.
        Create("TechPanelManager", typeof(TechPanelManager));
        Listen(Create("TechInspectorManager", typeof(TechInspectorManager)), "TechInspectorMenu");
        Create("TechInfoButton", typeof(TechInfoButton));
        ArtifactPanelManager artifacts = Create("ArtifactPanelManager", typeof(ArtifactPanelManager)).GetComponent<ArtifactPanelManager>();
        Listen(Create("ArtifactInspector", typeof(ArtifactInspector)), "ArtifactInspectorMenu");
        LootPanelManager loot = Create("LootPanelManager", go =>
        {
            // Its block template with the parts a block fills in, so that copies under a hidden tab are whole.
            LootBlock block = Template<LootBlock>("LootBlock");
            block.nameLabel = Children(block.gameObject, "NameLabel", 1)[0].AddComponent<UnityEngine.UI.Text>();
            block.lootIcon = Children(block.gameObject, "LootIcon", 1)[0].AddComponent<UnityEngine.UI.Image>();
            block.amountLabel = Children(block.gameObject, "AmountLabel", 1)[0].AddComponent<UnityEngine.UI.Text>();
            go.GetComponent<LootPanelManager>().lootBlockTemplate = block.gameObject;
        }, typeof(LootPanelManager)).GetComponent<LootPanelManager>();
        // The tabs switch the panels that hold the artifact and loot lists.
        LootTabManager tabs = Create("LootTabManager", typeof(LootTabManager)).GetComponent<LootTabManager>();
        artifacts.artifactRoot.SetParent(tabs.artifactTabPanel.transform, false);
        loot.lootRoot.SetParent(tabs.lootTabPanel.transform, false);
        BuildCombatSetup();
    }

    /// <summary>The stage's set-up page the map's episodes open: stars, stamina cost, quick loot and deploy.</summary>
    static void BuildCombatSetup()
    {
        Create("CombatSetupMenu", go =>
        {
            go.GetComponent<MenuEventListener>().menuID = "CombatSetupMenu";
            SetField(go.GetComponent<CombatSetupManager>(), "stars", new[] { new GameObject("Star0"), new GameObject("Star1"), new GameObject("Star2") });
        }, typeof(MenuEventListener), typeof(CombatSetupManager));
    }

    /// <summary>The chapters with their levels: chapter c's level j is LevelData/Chapter c/CcLj, the path and name the tutorial's loaders use.</summary>
    static ChapterData LoadChapterData()
    {
        ChapterData chapterData = Resources.Load<ChapterData>("ChapterData");
        for (int i = 0; i < chapterData.chapters.Count; i++)
        {
            Chapter chapter = chapterData.chapters[i];
            chapter.levelDatas = new System.Collections.Generic.List<LevelData>();
            for (int j = 0; j < chapter.minProgress.Count; j++)
            {
                chapter.levelDatas.Add(Resources.Load<LevelData>(string.Format("LevelData/Chapter {0}/C{0}L{1}", i, j)));
            }
            chapterData.chapters[i] = chapter;
        }
        return chapterData;
    }

    /// <summary>Children of an object, for an inspector array of scene objects.</summary>
    static GameObject[] Children(GameObject parent, string name, int count)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            children[i] = new GameObject(name + i);
            children[i].transform.SetParent(parent.transform, false);
        }
        return children;
    }

    /// <summary>A list entry's template: active under an inactive holder, as a scene keeps it, so that each copy wakes with the references handed here.</summary>
    static T Template<T>(string name) where T : Component
    {
        GameObject holder = new GameObject(name + "s");
        holder.SetActive(false);
        GameObject go = new GameObject(name);
        go.transform.SetParent(holder.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>The Menu scene's shop, rewards, daily cards, tasks and fortune wheel.</summary>
    static void BuildMenuShop()
    {
        // Pictures a menu shows one of, by index (a chest by rarity, a coin or crystal pack by option).
        Func<GameObject, string, int, System.Collections.Generic.List<GameObject>> children = (parent, name, count) =>
            new System.Collections.Generic.List<GameObject>(Children(parent, name, count));
        // A store button: its click raises the busy screen and asks the store, whose answer goes to the purchaser.
        Action<GameObject, string, Action, UnityEngine.Events.UnityAction<UnityEngine.Purchasing.Product>,
            UnityEngine.Events.UnityAction<UnityEngine.Purchasing.Product, UnityEngine.Purchasing.PurchaseFailureReason>> store =
            (go, productId, busy, complete, failed) =>
        {
            UnityEngine.Purchasing.IAPButton iap = go.GetComponent<UnityEngine.Purchasing.IAPButton>();
            iap.productId = productId;
            go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => busy());
            iap.onPurchaseComplete.AddListener(complete);
            iap.onPurchaseFailed.AddListener(failed);
        };
        Type[] storeButton = { typeof(UnityEngine.UI.Button), typeof(UnityEngine.Purchasing.IAPButton) };

        if (ResourcesManager.Instance == null)
        {
            Create("ResourcesManager", typeof(ResourcesManager));
        }
        if (ScreenFlashManager.Instance == null)
        {
            Create("ScreenFlashManager", typeof(ScreenFlashManager));
        }
        Listen(Create("PurchaseMenu", go =>
        {
            SetField(go.GetComponent<PurchaseMenuManager>(), "chests", children(go, "Chest", 4));
            SetField(go.GetComponent<PurchaseMenuManager>(), "coinOptions", children(go, "CoinOption", 3));
            SetField(go.GetComponent<PurchaseMenuManager>(), "crystalOptions", children(go, "CrystalOption", 6));
        }, typeof(PurchaseMenuManager)), "PurchaseMenu");

        // The shop page: coin packs for crystals, crystal packs from the store, chests (rare and up also free on a timer).
        GameObject shop = Create("Shop", typeof(ShopScroller));
        for (int i = 0; i < 13; i++)
        {
            PurchaseType type = i < 3 ? PurchaseType.Coin : i < 9 ? PurchaseType.Crystal : PurchaseType.Chest;
            int option = i < 3 ? i : i < 9 ? i - 3 : i - 9;
            GameObject item = Create(type + "Item" + option, go =>
            {
                Purchasable p = go.GetComponent<Purchasable>();
                p.initializeOnStart = true;
                p.purchaseType = type;
                p.currency = type == PurchaseType.Crystal ? Currency.CASH : Currency.HEXCRYSTAL;
                p.purchaseLimit = PurchaseLimit.Infinite;
                p.rarity = type == PurchaseType.Chest ? (Rarity)option : Rarity.COMMON;
                p.inAppItemIndex = type == PurchaseType.Chest ? 0 : option;
                SetField(p, "hasFreeChest", type == PurchaseType.Chest && option > 0);
                if (type == PurchaseType.Crystal)
                {
                    store(go, "crystal" + option, p.ShowBusyScreen, p.OnIAPPurchaseComplete, p.OnIAPPurchaseFailed);
                }
            }, type == PurchaseType.Crystal ? new[] { storeButton[0], storeButton[1], typeof(Purchasable) } : new[] { typeof(Purchasable) });
            item.transform.SetParent(shop.transform, false);
        }

        // The daily hero and loot cards, bought with coins, a few a day.
        foreach (DailyShopType shopType in new[] { DailyShopType.Hero, DailyShopType.Loot })
        {
            Purchasable[] cards = new Purchasable[3];
            for (int i = 0; i < 3; i++)
            {
                cards[i] = Create("Daily" + shopType + "Card" + i, go =>
                {
                    Purchasable p = go.GetComponent<Purchasable>();
                    p.purchaseType = shopType == DailyShopType.Hero ? PurchaseType.Hero : PurchaseType.Loot;
                    p.currency = Currency.HEXCOIN;
                    p.purchaseLimit = PurchaseLimit.Daily;
                }, typeof(Purchasable)).GetComponent<Purchasable>();
                cards[i].transform.SetParent(shop.transform, false);
            }
            Create("Daily" + shopType + "Shop", go =>
            {
                DailyCardsManager manager = go.GetComponent<DailyCardsManager>();
                manager.shopType = shopType;
                SetField(manager, "commonDailyCard", cards[0]);
                SetField(manager, "rareDailyCard", cards[1]);
                SetField(manager, "epicDailyCard", cards[2]);
            }, typeof(DailyCardsManager)).transform.SetParent(shop.transform, false);
        }

        // Real-money offers: the hero bundles (shown as the special offer), the starter pack, the pod bank.
        GameObject[] specialOffers = new GameObject[4];
        foreach (BundlePurchaser.Bundle bundle in Enum.GetValues(typeof(BundlePurchaser.Bundle)))
        {
            specialOffers[(int)bundle + 1] = Create(bundle + "Bundle", go =>
            {
                BundlePurchaser purchaser = go.GetComponent<BundlePurchaser>();
                purchaser.bundle = bundle;
                purchaser.bundleTranslation = (Google2u.UIDB.rowIds)Enum.Parse(typeof(Google2u.UIDB.rowIds), bundle + "Bundle");
                purchaser.iapButton = go.GetComponent<UnityEngine.Purchasing.IAPButton>();
                store(go, bundle.ToString().ToLowerInvariant() + "bundle", purchaser.ShowBusyScreen, purchaser.OnPurchaseSuccess, purchaser.OnPurchaseFailed);
            }, storeButton[0], storeButton[1], typeof(BundlePurchaser));
        }
        Create("SpecialOffer", go => go.GetComponent<SpecialOfferManager>().specialOffers = specialOffers, typeof(SpecialOfferManager));
        StarterPackButtonHandler starterPackButton = Create("StarterPackButton", go => go.tag = "SpotlightTarget", typeof(StarterPackButtonHandler)).GetComponent<StarterPackButtonHandler>();
        Listen(Create("StarterPack", go =>
        {
            StarterPackManager starterPack = go.GetComponent<StarterPackManager>();
            starterPack.starterPackButtonHandler = starterPackButton;
            starterPack.iapButton = go.GetComponent<UnityEngine.Purchasing.IAPButton>();
            store(go, "starterpack", starterPack.ShowBusyScreen, starterPack.OnPurchaseStarterPackSuccess, starterPack.OnPurchaseStarterPackFailed);
        }, storeButton[0], storeButton[1], typeof(StarterPackManager)), "StarterPackMenu");
        PodBankOfferManager podBankOffer = Create("PodBankOffer", typeof(PodBankOfferManager)).GetComponent<PodBankOfferManager>();
        Create("PodBankPurchaser", go =>
        {
            PodBankPurchaser purchaser = go.GetComponent<PodBankPurchaser>();
            purchaser.podBankOfferManager = podBankOffer;
            purchaser.iapButton = go.GetComponent<UnityEngine.Purchasing.IAPButton>();
            store(go, "podbank", purchaser.ShowBusyScreen, purchaser.OnPurchaseSuccess, purchaser.OnPurchaseFailed);
        }, storeButton[0], storeButton[1], typeof(PodBankPurchaser));

        BuildRewardMenu();

        // Daily login reward (its manifest), the three-hour gift, the daily tasks' menu with its four cards.
        Listen(Create("DailyRewards", go =>
        {
            DailyRewardsManager dailyRewards = go.GetComponent<DailyRewardsManager>();
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("DailyRewardsManifest").text, dailyRewards);
            GameObject template = new GameObject("DailyRewardCard");
            template.SetActive(false);
            SetField(template.AddComponent<DailyRewardCard>(), "dailyRewardsManager", dailyRewards);
            SetField(dailyRewards, "dailyRewardCardTemplate", template.GetComponent<DailyRewardCard>());
        }, typeof(DailyRewardsManager)), "DailyRewardsMenu");
        Create("PeriodicRewards", typeof(PeriodicRewards));
        Create("DailyTaskButton", typeof(DailyTaskButton));
        Listen(Create("DailyTaskMenu", go => SetField(go.GetComponent<DailyTaskMenu>(), "taskCards",
            children(go, "DailyTaskCard", 4).ConvertAll(card => card.AddComponent<DailyTaskCard>())), typeof(DailyTaskMenu)), "DailyTaskMenu");

        // The fortune wheel: a Systems prefab the button loads during a fortune wheel event; its asset holds the reward
        // packets and the links between its parts, as Unity's prefab would.
        GameObject wheelPrefab = Resources.Load("Systems/FortuneWheel") as GameObject;
        FortuneWheelManager wheelManager = wheelPrefab.GetComponent<FortuneWheelManager>();
        wheelManager.rewardVariations = new System.Collections.Generic.List<RewardPacket>(Resources.LoadAll<RewardPacket>("FortuneWheel"));
        wheelManager.fortuneWheel = wheelPrefab.GetComponentInChildren<FortuneWheel>(true);
        wheelManager.fortuneWheel.itemRenderers = new System.Collections.Generic.List<FortuneWheelItemRenderer>(wheelPrefab.GetComponentsInChildren<FortuneWheelItemRenderer>(true));
        wheelManager.adButton = wheelPrefab.transform.Find("AdButtonRoot/AdButton").GetComponent<UnityEngine.UI.Button>();
        Create("FortuneWheelButton", typeof(FortuneWheelButton));
    }

    /// <summary>The reward menu: eight card slots, a chest per rarity, the chest button that opens it.</summary>
    static void BuildRewardMenu()
    {
        Listen(Create("RewardManager", go =>
        {
            RewardManager rewards = go.GetComponent<RewardManager>();
            rewards.cardSlots = Array.ConvertAll(Children(go, "CardSlot", 8), slot => slot.transform);
            rewards.chests = Array.ConvertAll(Children(go, "Chest", 4), chest => chest.AddComponent<Animator>().gameObject);
            rewards.chestBouncers = Array.ConvertAll(rewards.chests, chest => chest.AddComponent<Tweener>());
            UnityEngine.UI.Button chestButton = new GameObject("ChestButton", typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
            chestButton.transform.SetParent(go.transform, false);
            chestButton.onClick.AddListener(rewards.OpenChest);
            SetField(rewards, "chestButton", chestButton);
        }, typeof(RewardManager)), "RewardManager");
    }

    /// <summary>The Menu scene's mailbox, news and live events.</summary>
    static void BuildMenuEvents()
    {
        // A menu MenuEventManager shows and hides by its id, with the scripts of its page.
        GameObject Menu(string id, Action<GameObject> setup, params Type[] scripts)
        {
            Type[] types = new Type[scripts.Length + 1];
            types[0] = typeof(MenuEventListener);
            scripts.CopyTo(types, 1);
            return Create(id, go =>
            {
                go.GetComponent<MenuEventListener>().menuID = id;
                if (setup != null) setup(go);
            }, types);
        }

        // Mail and news: their managers are Systems; the buttons and menus are here.
        Menu("MailboxMenu", null);
        Create("MailboxButton", typeof(MailboxButton));
        Menu("BulletinMenu", null);
        Create("BulletinButton", typeof(BulletinButton));

        // The special event: its button, the menu of its levels, its shop. The shop's page is off until its menu
        // shows, as the menu's show animation switches it on, so the shop builds its cards when it opens.
        SpecialEventButton specialEventButton = Create("SpecialEventButton", typeof(SpecialEventButton)).GetComponent<SpecialEventButton>();
        Create("SpecialEventAccess", go => SetField(go.GetComponent<SpecialEventAccessManager>(), "eventButton", specialEventButton), typeof(SpecialEventAccessManager));
        Menu("EventMenu", null, typeof(SpecialEventMenuManager));
        Menu("EventShopMenu", null);
        GameObject eventShopPage = new GameObject("EventShop");
        eventShopPage.SetActive(false);
        eventShopPage.AddComponent<EventShopManager>();
        ActiveWhileShown(eventShopPage, "EventShopMenu");

        // Domination: its button, the leaderboard menu (LeaderboardManager is Systems). Mob boss: its button, its menu.
        DominationButton dominationButton = Create("DominationButton", typeof(DominationButton)).GetComponent<DominationButton>();
        Create("DominationAccess", go => SetField(go.GetComponent<DominationAccessManager>(), "dominationbutton", dominationButton), typeof(DominationAccessManager));
        Menu("LeaderboardMenu", null);
        Create("MobBossAccess", typeof(MobBossAccessManager));
        Menu("MobBossMenu", go =>
        {
            GameObject playButton = new GameObject("PlayButton", typeof(UnityEngine.UI.Button));
            playButton.transform.SetParent(new GameObject("PlayButtonRoot").transform, false);
            playButton.transform.parent.SetParent(go.transform, false);
            go.GetComponent<MobBossMenu>().playButton = playButton.GetComponent<UnityEngine.UI.Button>();
        }, typeof(MobBossMenu));
        // The event levels' combat setup, where no other part made it.
        if (UnityEngine.Object.FindObjectOfType<EventCombatSetupManager>() == null)
        {
            Menu("EventCombatSetupMenu", null, typeof(EventCombatSetupManager));
        }

        // The seasonal event's decoration of the hub and its effect (snow for the "Winter" event folder).
        Create("SeasonalDeco", go => go.GetComponent<SeasonalEventDecoHandler>().imageName = "MainHub", typeof(SeasonalEventDecoHandler));
        Create("WinterEffect", go =>
        {
            GameObject snow = new GameObject("Snow");
            snow.transform.SetParent(go.transform, false);
            snow.SetActive(false);
            go.GetComponent<MenuEffect>().effectName = "Winter";
            go.GetComponent<MenuEffect>().effectRoot = snow;
        }, typeof(MenuEffect));

        // The enigmatron with its data, and the card odds. Their lists clone an entry template they switch off first,
        // so the templates are awake with their parts, as a scene's are.
        EnigmatronButton enigmatronButton = Create("EnigmatronButton", typeof(EnigmatronButton)).GetComponent<EnigmatronButton>();
        GameObject enigmaCard = Create("EnigmaCard", typeof(EnigmaCard));
        Menu("EnigmatronMenu", go =>
        {
            SetField(go.GetComponent<Enigmatron>(), "data", Resources.Load<EnigmatronData>("EnigmatronData"));
            SetField(go.GetComponent<Enigmatron>(), "enigmatronButton", enigmatronButton);
            SetField(go.GetComponent<Enigmatron>(), "enigmaCardsTemplate", enigmaCard);
        }, typeof(Enigmatron));
        GameObject oddsEntry = Create("ProbabilityEntry", typeof(ProbabilityEntry));
        Menu("ProbabilityMenu", go => SetField(go.GetComponent<ProbabilityMenuManager>(), "entryTemplate", oddsEntry), typeof(ProbabilityMenuManager));
    }

    /// <summary>The battle scene: its scripts, the grid, the team's spawn points, the walls.</summary>
    static void BuildGame()
    {
        // The camera rig: world y -1.5..10.5 on a portrait screen; the grid above the team.
        GameObject rig = new GameObject("CameraRig");
        rig.transform.position = new Vector3(0f, 4.5f, -10f);
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.SetParent(rig.transform, false);
        camera.GetComponent<Camera>().orthographicSize = 6f;
        // The walls the shots bounce on (layer 9); the bottom is open.
        Wall("LeftWall", new Vector2(-2.75f, 5f), new Vector2(0.25f, 20f));
        Wall("RightWall", new Vector2(2.75f, 5f), new Vector2(0.25f, 20f));
        Wall("TopWall", new Vector2(0f, 9.75f), new Vector2(6f, 0.25f));
        // The grid: 8 rows of 7 cells of 0.75, row 0 at the top.
        GameObject gridRoot = new GameObject("Grid");
        for (int row = 0; row < 8; row++)
        {
            Transform rowT = new GameObject("Row" + row).transform;
            rowT.SetParent(gridRoot.transform, false);
            for (int col = 0; col < 7; col++)
            {
                Transform cell = new GameObject("Cell" + col).transform;
                cell.SetParent(rowT, false);
                cell.position = new Vector3(-2.25f + 0.75f * col, 9.25f - 0.75f * row, 0f);
            }
        }
        Transform[] spawnPoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            spawnPoints[i] = new GameObject("SpawnPoint" + i).transform;
            spawnPoints[i].position = new Vector3(-1.5f + 1.5f * i, 0f, 0f);
        }
        // The aiming handle rests above the middle pod (screen 540, 400) and follows the finger while held; its canvas
        // shows on a pod's turn.
        RectTransform restPoint = (RectTransform)new GameObject("CursorRestPoint").transform;
        restPoint.position = new Vector3(540f, 400f, 0f);
        GameObject cursorCanvas = new GameObject("PlayerCursorCanvas");
        cursorCanvas.SetActive(false);
        PlayerCursor cursor = Create("PlayerCursor", go =>
        {
            go.transform.SetParent(cursorCanvas.transform, false);
            go.GetComponent<PlayerCursor>().cursor = (RectTransform)go.transform;
            go.GetComponent<PlayerCursor>().restPoint = restPoint;
            go.GetComponent<PlayerCursor>().colors = new System.Collections.Generic.List<GameObject>();   // no tints; read before it wakes
            ((RectTransform)go.transform).sizeDelta = new Vector2(300f, 300f);
            go.tag = "SpotlightTarget";     // the combat tutorial points at it
        }, typeof(PlayerCursor)).GetComponent<PlayerCursor>();
        // An empty team slot's stand-in: no health, no turn (CombatManager skips the name).
        GameObject dummyPod = Create("DummyPod", go =>
        {
            go.GetComponent<CharacterDimmer>().sprites = new[] { go.GetComponent<SpriteRenderer>() };
            go.GetComponent<CombatCharacter>().dimmer = go.GetComponent<CharacterDimmer>();
        }, typeof(SpriteRenderer), typeof(CharacterDimmer), typeof(CombatCharacter), typeof(UnityEngine.Rendering.SortingGroup));
        Create("SpawnManager", go => go.GetComponent<SpawnManager>().gridRoot = gridRoot.transform, typeof(SpawnManager));
        BattleTeamManager team = Create("BattleTeamManager", go =>
        {
            go.GetComponent<BattleTeamManager>().spawnPoints = spawnPoints;
            go.GetComponent<BattleTeamManager>().dummyPod = dummyPod.GetComponent<CombatCharacter>();
        }, typeof(BattleTeamManager)).GetComponent<BattleTeamManager>();
        // The aiming line: one gradient a ColorType; its ray meets the tiles and walls.
        LineDotEmitter line = Create("LineDotEmitter", go =>
        {
            LineDotEmitter emitter = go.GetComponent<LineDotEmitter>();
            emitter.gradients = new Gradient[7];
            emitter.endGradients = new Gradient[7];
            for (int i = 0; i < 7; i++)
            {
                emitter.gradients[i] = new Gradient();
                emitter.endGradients[i] = new Gradient();
            }
            emitter.collisionMask = (1 << 8) | (1 << 9);
        }, typeof(LineDotEmitter)).GetComponent<LineDotEmitter>();
        PlayerController player = Create("PlayerController", go =>
        {
            SetField(go.GetComponent<PlayerController>(), "playerCursor", cursor);
            SetField(go.GetComponent<PlayerController>(), "playerCursorCanvas", cursorCanvas);
            go.GetComponent<PlayerController>().lineDotEmitter = line;
        }, typeof(PlayerController)).GetComponent<PlayerController>();
        // No pod aims until a turn hands one over (the scene leaves the field empty).
        UnityEngine.Object.DestroyImmediate(player.warPod.gameObject);
        player.warPod = null;
        Create("EndGameManager", go =>
        {
            EndGameManager endGame = go.GetComponent<EndGameManager>();
            endGame.chapterData = LoadChapterData();
            // The victory page's three stars, their grey backs and difficulty labels.
            endGame.stars = new[] { new GameObject("Star0"), new GameObject("Star1"), new GameObject("Star2") };
            endGame.grayStars = new[] { new GameObject("GrayStar0"), new GameObject("GrayStar1"), new GameObject("GrayStar2") };
            endGame.difficultyLabels = new[] { new GameObject("Easy"), new GameObject("Medium"), new GameObject("Hard") };
            // Its rewards button, under the root the page switches on once won.
            endGame.rewardsButtonRoot = new GameObject("RewardsButtonRoot");
            endGame.rewardsButtonRoot.SetActive(false);
            LevelRewardsButton rewardsButton = new GameObject("RewardsButton", typeof(UnityEngine.UI.Button)).AddComponent<LevelRewardsButton>();
            rewardsButton.transform.SetParent(endGame.rewardsButtonRoot.transform, false);
            rewardsButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(rewardsButton.GetLevelRewards);
        }, typeof(EndGameManager));
        // The stand-in character the abilities and dominance bonuses act as (a player's, with its own dimmer).
        CombatCharacter proxy = Create("CombatProxy", go =>
        {
            go.tag = "Player";
            go.GetComponent<CharacterDimmer>().sprites = new[] { go.GetComponent<SpriteRenderer>() };
            go.GetComponent<CombatCharacter>().dimmer = go.GetComponent<CharacterDimmer>();
            go.GetComponent<CombatCharacter>().blockType = BlockType.WARPOD;
        }, typeof(SpriteRenderer), typeof(CharacterDimmer), typeof(CombatCharacter)).GetComponent<CombatCharacter>();
        Create("DominanceManager", go =>
        {
            Dominance.DominanceManager dominance = go.GetComponent<Dominance.DominanceManager>();
            SetField(dominance, "proxyCombatData", proxy);
            // The coins panel of the endless runs: its button, on during the player's turn, opens the bonus shop.
            GameObject panel = new GameObject("ShiftyPanel");
            panel.transform.SetParent(go.transform, false);
            UnityEngine.UI.Button shifty = new GameObject("ShiftyButton", typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
            shifty.transform.SetParent(panel.transform, false);
            shifty.interactable = false;
            shifty.onClick.AddListener(() => Dominance.DominanceShop.Instance.ShowDominanceShop());
            SetField(dominance, "shiftyPanel", panel);
            SetField(dominance, "shiftyButton", shifty);
        }, typeof(Dominance.DominanceManager));
        Create("ShotVaporizer", go => go.GetComponent<ShotVaporizer>().ringPopEffect = Resources.Load<GameObject>("Effects/RingPop").transform, typeof(ShotVaporizer));
        // The endless runs' bonus shop: three offers a round, priced from BonusData.
        Listen(Create("DominanceShop", go =>
        {
            go.GetComponent<Dominance.DominanceShop>().bonusData = Resources.Load<Dominance.BonusData>("BonusData");
            go.GetComponent<Dominance.DominanceShop>().bonusIcons = new Sprite[Enum.GetNames(typeof(Bonus)).Length];
            SetField(go.GetComponent<Dominance.DominanceShop>(), "items", Array.ConvertAll(new[] { 0, 1, 2 }, i =>
                Create("DominanceShopItem" + i, typeof(Dominance.DominanceShopItem)).GetComponent<Dominance.DominanceShopItem>()));
        }, typeof(Dominance.DominanceShop)), "DominanceShop");
        // The combat hero cards: copies of a template whose options panel stays hidden in battle.
        Create("CombatHeroCardManager", go =>
        {
            HeroCard card = Template<HeroCard>("CombatHeroCard");
            card.optionsPanel = new GameObject("HeroOptions");
            card.optionsPanel.SetActive(false);
            go.GetComponent<CombatHeroCardManager>().heroCardTemplate = card.gameObject;
        }, typeof(CombatHeroCardManager));
        foreach (Type type in new[] { typeof(WaveAnnouncerManager), typeof(LightSpeedManager), typeof(HealthMeterManager),
            typeof(CharacterSuperManager), typeof(TurnAnnouncerManager), typeof(DamageTextPool),
            typeof(CombatScreenEffect), typeof(ScreenFlashManager), typeof(CameraShakeManager), typeof(TimeDilationManager),
            typeof(Targeter), typeof(HorcruxManager), typeof(TotalDamageManager), typeof(SuperAnnouncementManager),
            typeof(CombatInfoRenderer), typeof(CombatPauseMenu), typeof(PauseManager), typeof(HeroStatsManager) })
        {
            Create(type.Name, type);
        }
        // Managers the battle shares with the menu, where no longer-lived one is there.
        if (UnityEngine.Object.FindObjectOfType<AbilityManager>() == null)
        {
            Create("AbilityManager", go =>
            {
                AbilityManager abilities = go.GetComponent<AbilityManager>();
                SetField(abilities, "proxyCombatData", proxy);
                // The ability, tech and artifact node templates wait hidden; their copies wake when the panel shows them.
                Func<string, AbilityNode> template = name =>
                {
                    GameObject node = new GameObject(name);
                    node.SetActive(false);
                    AbilityNode ability = node.AddComponent<AbilityNode>();
                    ability.portrait = new GameObject("Portrait", typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
                    ability.label = new GameObject("Label", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
                    ability.portrait.transform.SetParent(node.transform, false);
                    ability.label.transform.SetParent(node.transform, false);
                    ability.portraitAtlas = Resources.Load<UnityEngine.U2D.SpriteAtlas>("AbilityPortraits");
                    return ability;
                };
                abilities.templateAbilityNode = template("AbilityNode");
                abilities.templateTechNode = template("TechNode");
                abilities.templateArtifactNode = template("ArtifactNode");
            }, typeof(AbilityManager));
        }
        foreach (Type type in new[] { typeof(DialogMenu), typeof(DialogTriggerManager) })
        {
            if (UnityEngine.Object.FindObjectOfType(type) == null) Create(type.Name, type);
        }
        if (UnityEngine.Object.FindObjectOfType<RewardManager>() == null)
        {
            BuildRewardMenu();
        }
        BuildLevelUpManager();
        if (UnityEngine.Object.FindObjectOfType<ChapterManager>() == null)
        {
            Create("ChapterManager", go => SetField(go.GetComponent<ChapterManager>(), "chapterData", LoadChapterData()), typeof(ChapterManager));
        }
        // The battle's end pages, shown by id through MenuEventManager.
        foreach (string menuID in new[] { "VictoryMenu", "DefeatMenu", "EndlessResultsMenu", "MobBossResultsMenu", "HeroStatsMenu", "DialogMenu" })
        {
            Create(menuID, go => go.GetComponent<MenuEventListener>().menuID = menuID, typeof(MenuEventListener));
        }
        Create("CombatManager", go => go.GetComponent<CombatManager>().battleTeamManager = team, typeof(CombatManager));
    }

    /// <summary>A wall of the battle field: a collider on layer 9, which the shots' masks hold.</summary>
    static void Wall(string name, Vector2 position, Vector2 size)
    {
        GameObject wall = new GameObject(name, typeof(BoxCollider2D));
        wall.layer = 9;
        wall.transform.position = position;
        wall.GetComponent<BoxCollider2D>().size = size;
    }

    /// <summary>The level-up page, drawing to the Systems object's resources bar.</summary>
    static void BuildLevelUpManager()
    {
        Listen(Create("LevelUpManager", go => go.GetComponent<LevelUpManager>().playerResourcesRenderer =
            PlayerDataManager.Instance.playerResourcesRenderer, typeof(LevelUpManager)), "LevelUpManager");
    }

    /// <summary>The listener on a menu's object that shows and hides it by its id.</summary>
    static GameObject Listen(GameObject menu, string id)
    {
        menu.AddComponent<MenuEventListener>().menuID = id;
        return menu;
    }

    /// <summary>A menu's close button, on while the menu shows (as its show animation switches it on), which the back key presses.</summary>
    static void BackButton(GameObject menu, string id)
    {
        GameObject button = new GameObject(id + "BackButton");
        button.SetActive(false);
        button.transform.SetParent(menu.transform, false);
        MenuButton menuButton = button.AddComponent<MenuButton>();
        button.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => menuButton.HideMenu(id));
        button.AddComponent<AndroidBackButtonHandler>();
        ActiveWhileShown(button, id);
    }

    /// <summary>Switches the object on while the menu of that id shows, as the menu's show animation would; drops its
    /// handlers once the object is gone with its scene.</summary>
    static void ActiveWhileShown(GameObject part, string id)
    {
        MenuEventManager.DelShowMenu show = null;
        MenuEventManager.DelHideMenu hide = null;
        show = shown =>
        {
            if (part == null) { MenuEventManager.EventShowMenu -= show; MenuEventManager.EventHideMenu -= hide; }
            else if (shown == id) part.SetActive(true);
        };
        hide = (hidden, force) => { if (part != null && (hidden == id || force == true)) part.SetActive(false); };
        MenuEventManager.EventShowMenu += show;
        MenuEventManager.EventHideMenu += hide;
    }

    /// <summary>Hands a private inspector field ([SerializeField]) its scene value.</summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }

    static GameObject Create(string name, params Type[] scripts)
    {
        return Create(name, null, scripts);
    }

    /// <summary>An object with the scripts; setup hands them their inspector values before they wake.</summary>
    static GameObject Create(string name, Action<GameObject> setup, params Type[] scripts)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in scripts)
        {
            go.AddComponent(type);
        }
        if (setup != null)
        {
            setup(go);
        }
        go.SetActive(true);
        return go;
    }
}
