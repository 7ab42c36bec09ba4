/*
 * End-to-end battle tests: each test boots the game, reaches a battle through the guest start
 * (StartBattle) or through the map (GoToMenu, BattleFromMenu), then acts with simulated touches,
 * direct calls on the managers' singletons and hand-made hits, and checks health, turns, menus and
 * saved data. WaitForTurn paces nearly every step: it polls until the player controller is ready,
 * moves any active tutorial dialog on, and fails the test on timeout. Shoot presses the aim
 * handle, drags and releases over frames. The endless tests point PlayFabServer at a title-data
 * file through an environment variable, which the Dispose of every test clears.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using PlayFab;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests : GameTest, IDisposable
{
    // ---- helpers: into a battle from a fresh install, and the finger as the host moves it ----

    /// <summary>Guest start at the given progress (0: C0L0 to win, 1: C0L1 to lose), until the first pod may aim.</summary>
    void StartBattle(int progress = 0)
    {
        Boot();
        Wait(1f);
        // Saved after the boot has settled and before PlayAsGuest reads it to pick the level.
        if (progress > 0) PlayerDataManager.Instance.SavePlayerProgress(progress, false);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        WaitForTurn();
    }

    /// <summary>Waits for the player's turn, reading on through a tutorial dialog that holds the battle (its first answer where it asks).</summary>
    static void WaitForTurn(float seconds = 15f)
    {
        // Polls every 0.25 s until the controller exists and is ready, or until the time runs out;
        // the default 15 s allows at most 60 polls. The Instance test comes first because there is
        // no controller until the battle scene makes one.
        for (float t = 0; t < seconds && !(PlayerController.Instance && PlayerController.Instance.isActiveAndReady); t += 0.25f)
        {
            Wait(0.25f);
            DialogMenu dialog = DialogMenu.Instance;
            // A dialog that isn't active is left alone, and the loop just keeps waiting.
            if (dialog.dialogState != DialogState.Active) continue;
            // A threaded dialog showing two options needs an answer, and the first option is
            // taken; any other active dialog is just advanced.
            if (dialog.dialogLayout == DialogLayout.Threaded && dialog.doubleOption.activeSelf) dialog.FirstResponse();
            else dialog.NextResponse();
        }
        // Reached on a ready turn or on timeout; only a timeout fails here, with a message.
        Assert.True(PlayerController.Instance.isActiveAndReady, "no player turn");
    }

    /// <summary>Touch the aiming handle, drag up to the screen point, release: the pod fires.</summary>
    static void Shoot(float x = 560f, float y = 1200f)
    {
        Input.SetFinger(new Vector2(540f, 400f));
        // The press goes straight to PlayerCursor.OnPointerDown rather than through a hit test, so
        // a live cursor must exist at this point.
        UnityEngine.Object.FindObjectOfType<PlayerCursor>().OnPointerDown(new PointerEventData(null));
        Wait(Frame);
        // Three frames at the target give the drag time to follow the finger. The default (560,
        // 1200) lies above and a little to the right of the start (540, 400).
        for (int i = 0; i < 3; i++) { Input.SetFinger(new Vector2(x, y)); Wait(Frame); }
        // Releasing fires the pod, and the frame after lets the shot start.
        Input.ReleaseFinger();
        Wait(Frame);
    }

    static MenuEventListener Menu(string id)
    {
        // Picks the menu listener by its menuID; Array.Find gives null when none matches.
        return Array.Find(UnityEngine.Object.FindObjectsOfType<MenuEventListener>(), m => m.menuID == id);
    }

    // ---- one test a job ----

    [Fact]
    public void BattleStartsWithTeamHealthPoolWavesAndGrid()
    {
        StartBattle();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(3, BattleTeamManager.Instance.warPods.Count);
        // The shared health pool's total for C0L0's team.
        Assert.Equal(330, HealthMeterManager.Instance.GetTotalHealth());
        Assert.Equal(1, SpawnManager.Instance.GetCurrentWave());
        Assert.Equal(2, SpawnManager.Instance.GetFinalWave());
        Assert.Single(SpawnManager.Instance.enemyList);
        Assert.Equal(5, SpawnManager.Instance.GetBlockList().Count);
        Assert.Equal("event:/BGM/CombatBGM", AudioManager.Instance.currentBGM);
        // Six matches the one enemy plus the five blocks counted above.
        Assert.Equal(6, Array.FindAll(UnityEngine.Object.FindObjectsOfType<EnemyHealthBar>(), bar => bar.healthText.enabled).Length);
    }

    [Fact]
    public void TouchDragReleaseFiresAShotThatHitsAndEndsTheTurn()
    {
        Boot();
        Wait(1f);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        // Six seconds lets the tutorial's first dialog open; WaitForTurn, which answers it, hasn't
        // run yet.
        Wait(6f);
        // Buddy's question holds the battle: no aiming handle to touch before a pod's turn.
        Assert.Null(UnityEngine.Object.FindObjectOfType<PlayerCursor>());
        WaitForTurn();
        // C0L0's tutorial, answered "Show me", hands the pod its turn, then points at the handle and asks for the shot.
        Wait(1f);
        Assert.Equal(DialogState.Active, DialogMenu.Instance.dialogState);
        // No error may be logged for a missing cursor when the tutorial points at the aim handle.
        Assert.DoesNotContain(Debug.messages, m => m.Contains("PlayerCursor does not exist"));
        // Both are taken before the shot, so the checks after it look at these same objects.
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        CombatCharacter pod = PlayerController.Instance.warPod;
        Shoot();
        // Right after the release the pod is no longer ready: its shot is under way.
        Assert.False(PlayerController.Instance.isActiveAndReady);
        Wait(4f);
        // Either damaged or gone, since a kill deactivates the boss.
        Assert.True(boss.combatData.hp < boss.GetMaxHP() || !boss.gameObject.activeSelf, "the shot hit nothing");
        // Energy above zero after its shot shows the shot charged the firing pod's super.
        Assert.True(pod.combatData.energy > 0f);
        WaitForTurn();
        // Two: the turn of the shot above, plus the turn that WaitForTurn has just seen handed
        // over.
        Assert.Equal(2, CombatManager.Instance.totalPlayerTurnsTakenThisLevel);
    }

    [Fact]
    public void ClearingBothWavesWinsStarsProgressAndVictoryMenu()
    {
        StartBattle();
        int gold = PlayerDataManager.Instance.GetPlayerGold();
        // At most 12 shots. The loop stops once the current wave passes the final one (2 in C0L0),
        // which is how a cleared level shows.
        for (int shot = 0; shot < 12 && SpawnManager.Instance.GetCurrentWave() <= SpawnManager.Instance.GetFinalWave(); shot++)
        {
            WaitForTurn();
            Shoot();
            Wait(3f);
        }
        Wait(3f);
        Assert.True(EndGameManager.Instance.endGameMenuActive);
        Assert.Equal(1, PlayerDataManager.Instance.GetPlayerProgress());
        // One star for chapter 0, level 0.
        Assert.Equal(1, PlayerDataManager.Instance.GetPlayerStarsForLevel(0, 0));
        Assert.True(PlayerDataManager.Instance.GetPlayerGold() > gold);
        Assert.Equal(1f, Menu("VictoryMenu").canvasGroup.alpha);
        Assert.True(PlayerDataManager.Instance.GetMainTriggerProgress(0), "the battle's tutorial dialog never ended");

        // The button is found by name and clicked through its onClick listeners, as a tap would
        // be.
        GameObject.Find("RewardsButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Wait(1f);
        Assert.True(Shown("RewardManager"));
        // Closing the rewards goes on to the next tutorial level, whose dialog holds its first turn.
        RewardManager.Instance.CloseMenu();
        // 6.5 s covers the scene change into C0L1 and the opening of its dialog.
        Wait(6.5f);
        Assert.Equal("C0L1", SpawnManager.Instance.levelData.name);
        Assert.Equal(DialogState.Active, DialogMenu.Instance.dialogState);
        // Its third slot is empty: no ability of it shows.
        Assert.False(AbilityManager.Instance.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void EmptyHealthPoolOffersReviveForCrystalsThenTheDefeatPage()
    {
        LoseTheTeam();
        int crystals = PlayerDataManager.Instance.GetPlayerCrystal();
        // Yes buys the revive: the crystal cost is taken and the pool is refilled to its total.
        GenericPromptManager.Instance.RespondYes();
        Wait(1f);
        Assert.Equal(crystals - GameSettings.reviveCrystalCost, PlayerDataManager.Instance.GetPlayerCrystal());
        Assert.Equal(HealthMeterManager.Instance.GetTotalHealth(), HealthMeterManager.Instance.GetCurrentHealth());
        // The revived team loses again; this time the revive is declined: the defeat page, then Retry.
        HealthMeterManager.Instance.UpdateHealth(1 - HealthMeterManager.Instance.GetCurrentHealth());
        // At most 60 quarter-second polls (15 s), shooting on each ready turn, until the pool
        // reaches 0.
        for (int i = 0; i < 60 && HealthMeterManager.Instance.GetCurrentHealth() > 0; i++)
        {
            if (PlayerController.Instance.isActiveAndReady) Shoot();
            Wait(0.25f);
        }
        Wait(1.5f);
        // A dialog still running when the page shows is closed.
        DialogMenu.Instance.StartDialog("<styles>\nstyle:C,speaker:Chloe;\n</styles>\n=== Entry ===\n-C:Hold on.\n!~End;\n=== End ===\n", DialogLayout.Bottom, DialogInteractionMode.Clear, true);
        Wait(0.2f);
        // No declines the revive. The defeat page is asserted at once, with no Wait.
        GenericPromptManager.Instance.RespondNo();
        Assert.Equal(1f, Menu("DefeatMenu").canvasGroup.alpha);
        Assert.Equal(DialogState.Inactive, DialogMenu.Instance.dialogState);
        int stamina = PlayerDataManager.Instance.GetPlayerStamina();
        // Retrying C1L2 costs 5 stamina, taken at once.
        EndGameManager.Instance.RetryLevel();
        Assert.Equal(stamina - 5, PlayerDataManager.Instance.GetPlayerStamina());
        Wait(4f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    /// <summary>Wins the tutorial's first level and goes to the menu, as the victory page's menu button does.</summary>
    void WinFirstLevelAndGoToMenu()
    {
        StartBattle();
        for (int shot = 0; shot < 12 && !EndGameManager.Instance.endGameMenuActive; shot++)
        {
            WaitForTurn();
            Shoot();
            Wait(3f);
        }
        Wait(3f);
        EndGameManager.Instance.LoadMenu();
        Wait(4f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EpisodeNodeOpensSetupAndDeploySpendsStaminaIntoTheBattle()
    {
        WinFirstLevelAndGoToMenu();
        UnityEngine.Object.FindObjectOfType<ChapterNode>().OnSelectChapter();
        Wait(1f);
        // The second episode node is C0L1, the next tutorial level, as the level check below
        // confirms.
        EpisodeNode node = UnityEngine.Object.FindObjectsOfType<EpisodeNode>()[1];
        node.SelectLevel();
        Wait(1f);
        int stamina = PlayerDataManager.Instance.GetPlayerStamina();
        // Deploying takes the stamina at once (3 here), before the scene change.
        CombatSetupManager.Instance.LoadLevel();
        Assert.Equal(stamina - 3, PlayerDataManager.Instance.GetPlayerStamina());
        Wait(4f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("C0L1", SpawnManager.Instance.levelData.name);
        // On the plain start's server (no title file set) nothing went wrong from the Splashscreen on.
        Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Exception"));
    }

    /// <summary>A returning player past the tutorial: the guest start goes to the menu.</summary>
    void GoToMenu(int playerLevel = 1)
    {
        Boot();
        Wait(1f);
        // Progress 3 and the seen tutorial dialogs are saved before PlayAsGuest reads them.
        // playerLevel defaults to 1; the endless tests raise it to allowDominationAtLevel.
        PlayerDataManager.Instance.SavePlayerProgress(3, false);
        SeenTheTutorialDialogs();
        PlayerDataManager.Instance.SavePlayerLevel(playerLevel, true);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        // Up to 40 quarter-second polls (10 s) for the Menu, then one more second for it to
        // settle.
        for (int i = 0; i < 40 && SceneManager.GetActiveScene().name != "Menu"; i++) Wait(0.25f);
        Wait(1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>From the menu into C1L2 with the team's health pool one hit from empty: the boss's turn brings the revive prompt.</summary>
    void LoseTheTeam()
    {
        GoToMenu();
        // Chapter node [1] and episode node [2] lead to C1L2, as checked below.
        UnityEngine.Object.FindObjectsOfType<ChapterNode>()[1].OnSelectChapter();
        UnityEngine.Object.FindObjectsOfType<EpisodeNode>()[2].SelectLevel();
        CombatSetupManager.Instance.LoadLevel();
        Wait(4f);
        Assert.Equal("C1L2", SpawnManager.Instance.levelData.name);
        WaitForTurn();
        // Leaves the pool at 1, as in the revive test, so the boss's next hit empties it.
        HealthMeterManager.Instance.UpdateHealth(1 - HealthMeterManager.Instance.GetCurrentHealth());
        for (int i = 0; i < 60 && !EndGameManager.Instance.endGameMenuActive; i++)
        {
            if (PlayerController.Instance.isActiveAndReady) Shoot();
            Wait(0.25f);
        }
        Wait(1f);
        Assert.Equal(0, HealthMeterManager.Instance.GetCurrentHealth());
    }

    [Fact]
    public void QuickLootOfAStarredLevelSavesRewardsAndStartsTheCooldown()
    {
        GoToMenu();
        // Three stars on C0L0 make it lootable from the setup page without a battle.
        PlayerDataManager.Instance.SaveStars(3, 0, 0);
        LevelData level = Resources.Load<LevelData>("LevelData/Chapter 0/C0L0");
        CombatSetupManager.Instance.InitializeCombatSetup(level);
        Assert.True(CombatSetupManager.Instance.isLootable);
        int stamina = PlayerDataManager.Instance.GetPlayerStamina(), exp = PlayerDataManager.Instance.GetPlayerExp();
        CombatSetupManager.Instance.QuickLoot();
        // The stamina is taken as soon as QuickLoot returns, while the exp is only checked after
        // the Wait.
        Assert.Equal(stamina - level.staminaCost, PlayerDataManager.Instance.GetPlayerStamina());
        Wait(1f);
        Assert.Equal(exp + GameSettings.quickLootExpPerStamina * 2, PlayerDataManager.Instance.GetPlayerExp());
        Assert.False(CombatSetupManager.Instance.isLootable);
        // The cooldown recorded for chapter 0, level 0 lies within a minute of now.
        Assert.True((System.DateTime.Now - QuickLootTimeDataManager.Instance.GetQuickLootCooldownForLevel(0, 0)).TotalMinutes < 1);
        stamina = PlayerDataManager.Instance.GetPlayerStamina();
        // A second loot during the cooldown does nothing, and the stamina stays as it was.
        CombatSetupManager.Instance.QuickLoot();
        Assert.Equal(stamina, PlayerDataManager.Instance.GetPlayerStamina());
    }

    [Fact]
    public void TappingAnEnemyTargetsItAndVaporizeEndsLingeringShots()
    {
        StartBattle();
        TileCharacter boss = (TileCharacter)SpawnManager.Instance.enemyList[0];
        // SendMessage calls the tap handler that the engine calls when a touch is released on the
        // object.
        boss.SendMessage("OnMouseUpAsButton");
        Assert.Same(boss, Targeter.Instance.GetTarget());
        Shoot();
        Wait(0.2f);
        Assert.NotEmpty(Array.FindAll(UnityEngine.Object.FindObjectsOfType<RicochetShot>(), shot => shot.gameObject.activeInHierarchy));
        // Every live RicochetShot is deactivated at once, so none is left active right after the
        // call.
        ShotVaporizer.Instance.VaporizeShots();
        Assert.Empty(Array.FindAll(UnityEngine.Object.FindObjectsOfType<RicochetShot>(), shot => shot.gameObject.activeInHierarchy));
        WaitForTurn();
        Assert.Equal(2, CombatManager.Instance.totalPlayerTurnsTakenThisLevel);
    }

    [Fact]
    public void AFullSuperFiresTheHerosSuperAtTheEnemy()
    {
        StartBattle();
        CombatCharacter pod = PlayerController.Instance.warPod;
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        // Energy starts at 0, so this first call must do nothing and the pod keeps its turn.
        CharacterSuperManager.Instance.ActivateSuper(0);
        Assert.True(PlayerController.Instance.isActiveAndReady, "an empty super must not fire");
        pod.AddEnergy(100f);
        CharacterSuperManager.Instance.ActivateSuper(0);
        Assert.Equal(0f, pod.combatData.energy);
        Wait(2.5f);
        // This super deals 10 to the C0L0 boss.
        Assert.Equal(boss.GetMaxHP() - 10, boss.combatData.hp);
        WaitForTurn();
        Assert.Same(pod, PlayerController.Instance.warPod);
    }

    [Fact]
    public void EachSuperOfTheHeroDataFiresAtTheEnemy()
    {
        string[] team = { "Hurg", "Scorch", "VirtuOS" };
        BattleFromMenu(1, 0, () =>
        {
            // Unlocked and set as the active party while in the menu, so the battle that loads
            // next spawns these three pods.
            foreach (string hero in team) CharacterDataManager.Instance.UnlockHero(Enum.Parse<Google2u.CharacterNameDB.rowIds>(hero));
            PartyData party = PartyDataManager.Instance.GetActivePartyData();
            party.party0 = new System.Collections.Generic.List<string>(team);
            PartyDataManager.Instance.SaveNewParty(party);
        });
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        boss.combatData.hp = 1000; // to outlast all eight
        // Hurg's Shockwave, Scorch's RocketSwarm and VirtuOS's NegatronBomb, from their pods' super buttons.
        foreach (CombatCharacter pod in BattleTeamManager.Instance.warPods.ToArray())
        {
            int hp = boss.combatData.hp;
            pod.AddEnergy(100f);
            // GetPodID gives the index of this pod's super button.
            CharacterSuperManager.Instance.ActivateSuper(BattleTeamManager.Instance.GetPodID(pod));
            Assert.Equal(0f, pod.combatData.energy);
            Wait(4f);
            Assert.True(boss.combatData.hp < hp, pod.combatData.super.ToString());
            WaitForTurn();
        }
        // The other five, each named by a hero's data, as a pod spawns its super.
        string[] heroes = Enum.GetNames(typeof(Google2u.CharacterNameDB.rowIds));
        foreach (Google2u.SuperDB.rowIds super in new[] { Google2u.SuperDB.rowIds.ArmorBreak, Google2u.SuperDB.rowIds.Curse, Google2u.SuperDB.rowIds.HighNoon,
            Google2u.SuperDB.rowIds.MultiCast, Google2u.SuperDB.rowIds.Scanner })
        {
            // Each super must be the first stats entry of some hero that has a pod prefab; heroes
            // with no stats file are skipped by the ?. operator.
            Assert.Contains(heroes, h => Resources.Load<CharacterStats>("CharacterData/Stats/" + h)?.statList[0].super == super && CharacterDataUtility.Instance.GetJustPodPrefab(h) != null);
            CombatCharacter pod = PlayerController.Instance.warPod;
            int hp = boss.combatData.hp;
            // The action is spawned from the Attacks pool at the current pod's center, with its
            // root's rotation, and given that pod as its caster.
            PathologicalGames.PoolManager.Pools["Attacks"].Spawn(super.ToString(), pod.center.position, pod.root.rotation).GetComponent<CharacterAction>().InitializeAction(pod);
            Wait(4f);
            Assert.True(boss.combatData.hp < hp, super.ToString());
            WaitForTurn();
        }
    }

    [Fact]
    public void EnemyTurnsHitTheHealthPoolAndEverySecondIsASuper()
    {
        StartBattle(progress: 1);
        // Two player turns are played before the first reading of the pool.
        for (int turn = 0; turn < 2; turn++) { WaitForTurn(); Shoot(); }
        WaitForTurn();
        int afterFirstEnemyTurn = HealthMeterManager.Instance.GetCurrentHealth();
        Assert.True(afterFirstEnemyTurn < HealthMeterManager.Instance.GetTotalHealth());
        // No announcement yet: the first enemy turn was a plain attack.
        Assert.Equal("", SuperAnnouncementManager.Instance.announcementText.text);
        for (int turn = 0; turn < 2; turn++) { WaitForTurn(); Shoot(); }
        WaitForTurn();
        Assert.NotEqual("", SuperAnnouncementManager.Instance.announcementText.text);
        // The super (15) less a pod's defence (1 at level 1).
        Assert.True(HealthMeterManager.Instance.GetCurrentHealth() <= afterFirstEnemyTurn - 14);
    }

    /// <summary>From the map into a level (chapter node, episode node, deploy), until the first pod may aim; inMenu runs first.</summary>
    void BattleFromMenu(int chapter, int episode, Action inMenu = null)
    {
        GoToMenu();
        // inMenu runs before the nodes are chosen, so the unlocks or party changes it makes are in
        // place when the level is deployed.
        inMenu?.Invoke();
        UnityEngine.Object.FindObjectsOfType<ChapterNode>()[chapter].OnSelectChapter();
        UnityEngine.Object.FindObjectsOfType<EpisodeNode>()[episode].SelectLevel();
        CombatSetupManager.Instance.LoadLevel();
        WaitForTurn();
    }

    [Fact]
    public void PauseInspectAHeroAndQuitTheBattle()
    {
        BattleFromMenu(1, 0);
        CombatPauseMenu.Instance.TogglePauseMenu();
        // Pausing stops game time, and toggling again resumes it at 1.
        Assert.Equal(0f, Time.timeScale);
        CombatPauseMenu.Instance.TogglePauseMenu();
        Assert.Equal(1f, Time.timeScale);
        CombatCharacter pod = BattleTeamManager.Instance.warPods[0];
        // Tapping a pod opens its stats page and pauses the game as well.
        pod.SendMessage("OnMouseUpAsButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, Menu("HeroStatsMenu").canvasGroup.alpha);
        // The game is unpaused first; the pause menu is then opened again for QuitCombat.
        PauseManager.Instance.Unpause();
        CombatPauseMenu.Instance.TogglePauseMenu();
        CombatPauseMenu.Instance.QuitCombat();
        Wait(3f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    static SpecialBlock LiveSpecialBlock(string name)
    {
        // Only active blocks match, so inactive copies with the same name are skipped.
        return Array.Find(UnityEngine.Object.FindObjectsOfType<SpecialBlock>(), b => b.gameObject.activeInHierarchy && b.name == name);
    }

    static void Break(CombatCharacter block)
    {
        // 1000 damage is meant to break any block in one hit.
        block.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 1000 });
    }

    [Fact]
    public void SpecialBlocksBoomHealAndChargeWhenBroken()
    {
        // Chapter 1's episode node [1] holds the special blocks used below.
        BattleFromMenu(1, 1);
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        Break(LiveSpecialBlock("BoomBlock"));
        // The boom block hurts the boss by the selected BOOM tech's total power, truncated to an
        // int.
        Assert.Equal(boss.GetMaxHP() - (int)TechDataManager.Instance.GetSelectedTechTotalPower(TechType.BOOM), boss.combatData.hp);
        HealthMeterManager.Instance.UpdateHealth(-50);
        Break(LiveSpecialBlock("HealthBlock"));
        // With 50 taken first, the life block heals by the LIFE power: total - 50 + power.
        Assert.Equal(HealthMeterManager.Instance.GetTotalHealth() - 50 + (int)TechDataManager.Instance.GetSelectedTechTotalPower(TechType.LIFE),
            HealthMeterManager.Instance.GetCurrentHealth());
        Break(LiveSpecialBlock("EnergyBlock"));
        // The energy block fills the last active pod's super to 100.
        Assert.Equal(100f, CombatManager.Instance.GetLastActiveWarPod().combatData.energy);
    }

    [Fact]
    public void StasisSkipsTheEnemyTurnAndDecayEatsAFifthOfTheHealthPool()
    {
        StartBattle(progress: 1);
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        boss.SetStatusEffect(StatusEffect.STASIS, true);
        PlayerController.Instance.warPod.SetStatusEffect(StatusEffect.DECAY, true);
        Wait(0.1f);
        // Each shows its status icon; a burning hit adds its burn to the damage.
        Assert.True(boss.GetComponentInChildren<StatusEffectRenderer>().statusEffects[(int)StatusEffect.STASIS].activeSelf);
        Assert.True(PlayerController.Instance.warPod.GetComponentInChildren<StatusEffectRenderer>().statusEffects[(int)StatusEffect.DECAY].activeSelf);
        int bossHp = boss.combatData.hp;
        boss.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 1, burnBonus = 5 });
        // hitValue 1 with burnBonus 5 must take more than 1 hp.
        Assert.True(boss.combatData.hp < bossHp - 1);
        int health = HealthMeterManager.Instance.GetCurrentHealth();
        Shoot();
        WaitForTurn();
        // Decay takes a fifth by integer division: from 333 it takes 66, leaving 267.
        int afterDecay = health - health / 5;
        Assert.Equal(afterDecay, HealthMeterManager.Instance.GetCurrentHealth());
        Shoot();
        WaitForTurn();
        // Stasis is gone after one enemy turn.
        Assert.False(boss.HasStatusEffect(StatusEffect.STASIS));
        // The boss lost its turn: the pool is as the decay left it.
        Assert.Equal(afterDecay, HealthMeterManager.Instance.GetCurrentHealth());
    }

    /// <summary>The endless runs' title data: an endless and a mob boss level of three waves of a Shotty and two blocks.</summary>
    static string TitleData([CallerFilePath] string here = "") { return Path.Combine(Path.GetDirectoryName(here), "BattleTitleData.json"); }

    /// <summary>An endless level from the event's setup page into the battle; the team plays until the danger level rises,
    /// then on until it falls and the results page shows.</summary>
    void PlayEndlessRunToTheEnd(Func<LevelData> level, string results)
    {
        // The variable points PlayFabServer at the JSON beside this source file; CallerFilePath
        // supplies this file's path at compile time.
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, TitleData());
        GoToMenu(playerLevel: GameSettings.allowDominationAtLevel);
        // level() is called only here, after the menu is up, so the lambda's fetch runs in the
        // menu.
        EventCombatSetupManager.Instance.InitializeCombatSetup(level());
        int specialStamina = PlayerDataManager.Instance.GetPlayerSpecialStamina();
        EventCombatSetupManager.Instance.LoadLevel();
        // An endless run costs one special stamina.
        Assert.Equal(specialStamina - 1, PlayerDataManager.Instance.GetPlayerSpecialStamina());
        WaitForTurn();
        // Up to 30 turns, until the danger level reaches 1 and a wave is on the grid; the
        // empty-list condition keeps the shots going between waves.
        for (int turn = 0; turn < 30 && (CombatManager.Instance.currentDangerLevel < 1 || SpawnManager.Instance.enemyList.Count == 0); turn++) { WaitForTurn(); Shoot(); }
        Assert.Equal(1, CombatManager.Instance.currentDangerLevel);
        // Endless scaling: the new wave's enemies are at danger level x enemyLevelScaling (1) for a team of level 1.
        Assert.Equal(1, SpawnManager.Instance.enemyList[0].GetCharacterLevel());
        Assert.True(CombatManager.Instance.score > 0);
        for (int turn = 0; turn < 60 && !EndGameManager.Instance.endGameMenuActive; turn++)
        {
            // Each pass waits up to 15 s for a ready turn or for the end, then shoots if ready,
            // for at most 60 passes.
            for (int i = 0; i < 60 && !EndGameManager.Instance.endGameMenuActive && !PlayerController.Instance.isActiveAndReady; i++) Wait(0.25f);
            if (PlayerController.Instance.isActiveAndReady) Shoot();
        }
        Assert.True(EndGameManager.Instance.endGameMenuActive, "the run never ended");
        Wait(2f);
        // The run only ends once the pool is empty.
        Assert.Equal(0, HealthMeterManager.Instance.GetCurrentHealth());
        Assert.Equal(1f, Menu(results).canvasGroup.alpha);
    }

    [Fact]
    public void DominationEndlessRunScoresAndShowsTheResults()
    {
        PlayEndlessRunToTheEnd(() =>
        {
            // The callback's result is ignored; the Wait lets the event content arrive before
            // endlessLevelData is read.
            DominationEventManager.Instance.GetAllEventContent(ok => { });
            Wait(0.5f);
            return DominationEventManager.Instance.endlessLevelData;
        }, "EndlessResultsMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("DominationTutorial"));
        Assert.Equal(CombatManager.Instance.score.ToString(), EndGameManager.Instance.currentScoreLabel.text);
    }

    [Fact]
    public void MobBossRunSubmitsItsScore()
    {
        PlayEndlessRunToTheEnd(() =>
        {
            UnityEngine.Object.FindObjectOfType<MobBossAccessManager>().GetMobBossLevel();
            Wait(0.5f);
            return MobBossManager.Instance.levelData;
        }, "MobBossResultsMenu");
        Assert.Equal(CombatManager.Instance.score.ToString(), EndGameManager.Instance.mobBossCurrentScoreLabel.text);
        // The submission is checked by its log message.
        Assert.Contains(Debug.messages, m => m.Contains("Score Submitted"));
    }

    [Fact]
    public void EventSetupBansARedTeamFromANoRedDomination()
    {
        Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(TitleData()));
        // DominationData is turned to text, its rule changed from 0 to 1, and stored back as a
        // string value in a copy of the file in the test's data folder.
        data["TitleData"]["DominationData"] = data["TitleData"]["DominationData"].ToString().Replace("\"dominationRule\": 0", "\"dominationRule\": 1");
        string path = Path.Combine(dataPath, "TitleData.json");
        File.WriteAllText(path, data.ToString());
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, path);
        GoToMenu(playerLevel: GameSettings.allowDominationAtLevel);
        DominationEventManager.Instance.GetAllEventContent(ok => { });
        Wait(0.5f);
        // Rule 1 reads back as LevelRule.NoRed.
        Assert.Equal(LevelRule.NoRed, DominationEventManager.Instance.eventData.dominationRule);
        EventCombatSetupManager.Instance.InitializeCombatSetup(DominationEventManager.Instance.endlessLevelData);
        Wait(0.5f);
        // Chloe (red) is in the party: the play button is off.
        var playButton = (UnityEngine.UI.Button)typeof(EventCombatSetupManager).GetField("playButton",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(EventCombatSetupManager.Instance);
        // The play button is read by reflection and must be off.
        Assert.False(playButton.interactable);
    }

    void IDisposable.Dispose()
    {
        // After the inherited clean-up the title-data variable is cleared, so a file set by one
        // test isn't read by the next.
        Dispose();
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, null);
    }

    [Fact]
    public void DamageTakesTheColourBonusLessDefenceAndHitsFillThePodsSuper()
    {
        StartBattle();
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        // Same colour as the boss (red): 10 x 1.3 rounded up, less its defence (0).
        boss.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 10, colorType = ColorType.Red });
        Assert.Equal(boss.GetMaxHP() - 13, boss.combatData.hp);
        // Raised defence halves the hit (rounded down).
        boss.SetStatusEffect(StatusEffect.DEFENSE_UP, true);
        boss.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 5, colorType = ColorType.Blue });
        // 13, plus 5 halved and rounded down (2), makes 15 in all.
        Assert.Equal(boss.GetMaxHP() - 15, boss.combatData.hp);
        // Past the tenth shot (scalable) in a turn, the n-th deals 1/(n - 10) of its damage: the 11th all 4, the 12th 2.
        HitData shot = new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 8, colorType = ColorType.Blue, scalableDamage = true };
        // Ten full shots of 8, 80 in all, use up the shots that take no reduction.
        for (int i = 0; i < 10; i++) boss.TakeHit(shot);
        int hp = boss.combatData.hp;
        boss.TakeHit(shot);
        Assert.Equal(4, hp - boss.combatData.hp);
        hp = boss.combatData.hp;
        boss.TakeHit(shot);
        Assert.Equal(2, hp - boss.combatData.hp);
        // A pod's damage goes to the shared pool, less the pod's defence, and charges its super.
        CombatCharacter pod = BattleTeamManager.Instance.warPods[0];
        int health = HealthMeterManager.Instance.GetCurrentHealth();
        pod.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 20, colorType = ColorType.Red });
        // The pool drops by 20 less the pod's defence, 19 at a defence of 1, and the energy goes
        // from 0 to energyGainPerDamage.
        Assert.Equal(health - (20 - pod.combatData.defense), HealthMeterManager.Instance.GetCurrentHealth());
        Assert.Equal(GameSettings.energyGainPerDamage, pod.combatData.energy);
    }

    [Fact]
    public void HealSuperRefillsThePoolAndPassesTheTurn()
    {
        StartBattle(progress: 1);
        CombatCharacter chloe = PlayerController.Instance.warPod;
        HealthMeterManager.Instance.UpdateHealth(-50);
        chloe.AddEnergy(100f);
        CharacterSuperManager.Instance.ActivateSuper(0);
        Wait(1.5f);
        // The pool was at total - 50; Chloe's heal super adds superValue, truncated to an int.
        Assert.Equal(HealthMeterManager.Instance.GetTotalHealth() - 50 + (int)chloe.combatData.superValue, HealthMeterManager.Instance.GetCurrentHealth());
        WaitForTurn();
        // After the heal Chloe is back on turn.
        Assert.Same(chloe, PlayerController.Instance.warPod);
    }

    [Fact]
    public void AOneRowEnemyAsWideAsTheGridSpawnsInItsFirstColumnWhenNoRowIsFree()
    {
        StartBattle();
        // One row tall and seven columns wide: as wide as the grid, as the test's name says.
        GridSize row = new GridSize { row = 1, col = 7 };
        Transform enemy = SpawnManager.Instance.enemyList[0].transform;
        // The last draw is kept once no row is free (its occupant is despawned): its column must leave room for the whole row.
        for (int draw = 0; draw < 4; draw++)
        {
            // The boss is recorded in column 0 of rows 1 to 5, so no row is free for a full-width
            // enemy.
            for (int r = 1; r <= 5; r++) SpawnManager.Instance.AddCellOccupant(enemy, new CellCoordinates { row = r, col = 0 }, row, BlockType.ENEMY, false);
            // Four draws, so a chance pick of column 0 can't pass alone; seven columns fit only
            // from column 0.
            Assert.Equal(0, SpawnManager.Instance.GetRandomAvailableCell(row, BlockType.ENEMY).col);
        }
    }

    // ---- special blocks, status effects and Sparky's super ----

    [Fact]
    public void BeamBlockBreaksTheOtherTilesOfItsRow()
    {
        BattleFromMenu(1, 1);
        SpecialBlock beam = LiveSpecialBlock("BeamBlock");
        // When no other block shares the beam's row, the first block is moved next to the beam,
        // both in the grid's record and in position.
        if (SpawnManager.Instance.GetBlocksFromSameRow(beam.transform).Count == 0)
        {
            // The layout is random: a block moves beside the beam, as the grid moves its tiles.
            Transform block = SpawnManager.Instance.GetBlockList()[0];
            CellCoordinates cell = beam.coordinates;
            // Column 0 gives 1, and any other column gives the one to its left: 3 becomes 2.
            cell.col = cell.col == 0 ? 1 : cell.col - 1;
            SpawnManager.Instance.RemoveCellOccupant(block, BlockType.BLOCK, false);
            SpawnManager.Instance.AddCellOccupant(block, cell, block.GetComponent<CombatObject>().GetGridSize(), BlockType.BLOCK, false);
            block.position = SpawnManager.Instance.GetCellPosition(cell);
        }
        System.Collections.Generic.List<Transform> row = SpawnManager.Instance.GetBlocksFromSameRow(beam.transform);
        // Each row-mate's hp is taken before the break, index by index.
        int[] before = row.ConvertAll(t => t.GetComponent<CombatCharacter>().combatData.hp).ToArray();
        Break(beam);
        Wait(0.1f);
        int boom = (int)TechDataManager.Instance.GetSelectedTechTotalPower(TechType.BOOM);
        for (int i = 0; i < row.Count; i++)
            Assert.True(!row[i].gameObject.activeInHierarchy || row[i].GetComponent<CombatCharacter>().combatData.hp == before[i] - boom, row[i].name);
        Assert.False(beam.gameObject.activeInHierarchy);
    }

    [Fact]
    public void PrismBlockTakesOneOfFourSlopesWithItsCollider()
    {
        BattleFromMenu(1, 1);
        PrismBlock prism = (PrismBlock)LiveSpecialBlock("PrismBlock");
        // Exactly one of the slopes and exactly one collider are on, at the same index.
        Assert.Single(Array.FindAll(prism.prismType, p => p.activeSelf));
        Assert.Single(Array.FindAll(prism.prismColliderType, c => c.enabled));
        Assert.Equal(Array.FindIndex(prism.prismType, p => p.activeSelf), Array.FindIndex(prism.prismColliderType, c => c.enabled));
    }

    [Fact]
    public void HorcruxBlocksShieldHookedEnemiesUntilBroken()
    {
        BattleFromMenu(1, 1);
        // Level4's second wave is a Shotty, hooked to the horcrux blocks.
        Break(SpawnManager.Instance.enemyList[0]);
        Shoot();
        WaitForTurn();
        CombatCharacter shotty = SpawnManager.Instance.enemyList[0];
        shotty.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 5 });
        // While horcruxes stand, a hit of 5 takes only 1.
        Assert.Equal(shotty.GetMaxHP() - 1, shotty.combatData.hp);
        foreach (HorcruxBlock horcrux in Array.FindAll(UnityEngine.Object.FindObjectsOfType<HorcruxBlock>(), b => b.gameObject.activeInHierarchy)) Break(horcrux);
        Assert.False(HorcruxManager.Instance.HasHorcruxes);
        shotty.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 5 });
        // Without them the full 5 lands: 1 + 5 = 6 below max.
        Assert.Equal(shotty.GetMaxHP() - 6, shotty.combatData.hp);
        // The hooked enemy gone, the horcruxes have no one to aim at.
        Break(shotty);
        Wait(1f);
        Assert.True(HorcruxManager.Instance.beneficiary == null);
    }

    [Fact]
    public void ShieldActionShieldsEveryPodAndSoaksTheirDamage()
    {
        StartBattle();
        CombatCharacter pod = BattleTeamManager.Instance.warPods[0];
        // As the domination shop's Shield bonus casts it.
        PathologicalGames.PoolManager.Pools["SpecialActions"].Spawn("ShieldBlockAction").GetComponent<CharacterAction>().InitializeAction(pod, param: new string[1] { "100" });
        Assert.All(BattleTeamManager.Instance.warPods, p => Assert.Equal(100, p.combatData.shieldPower));
        int health = HealthMeterManager.Instance.GetCurrentHealth();
        pod.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 30 });
        // The shield soaks the 30: the pool is unchanged and the shield shrinks.
        Assert.Equal(health, HealthMeterManager.Instance.GetCurrentHealth());
        Assert.True(pod.combatData.shieldPower < 100);
    }

    [Fact]
    public void HackedPodsCannotUseTheirSuperAndHackedBlocksBreakAtOneHit()
    {
        StartBattle();
        CombatCharacter pod = PlayerController.Instance.warPod;
        pod.SetStatusEffect(StatusEffect.HACK, true);
        pod.AddEnergy(100f);
        CharacterSuperManager.Instance.ActivateSuper(BattleTeamManager.Instance.GetPodID(pod));
        // Hacked, the super refuses: the energy stays at 100 and the pod keeps its turn.
        Assert.Equal(100f, pod.combatData.energy);
        Assert.True(PlayerController.Instance.isActiveAndReady);
        CombatCharacter block = SpawnManager.Instance.GetBlockList()[0].GetComponent<CombatCharacter>();
        block.SetStatusEffect(StatusEffect.HACK, true);
        // A hit of 1 breaks a hacked block outright.
        block.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 1 });
        Assert.False(block.gameObject.activeInHierarchy);
    }

    [Fact]
    public void APanickedEnemyShootsItsOwnSideForOneTurn()
    {
        StartBattle(progress: 1);
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        boss.SetStatusEffect(StatusEffect.PANIC, true);
        int health = HealthMeterManager.Instance.GetCurrentHealth();
        // The player's shots are vaporized at once, so only the boss's own turn can hurt it.
        for (int turn = 0; turn < 2; turn++) { WaitForTurn(); Shoot(); ShotVaporizer.Instance.VaporizeShots(); }
        int bossHp = boss.combatData.hp;
        WaitForTurn();
        Assert.Equal(health, HealthMeterManager.Instance.GetCurrentHealth());
        Assert.True(boss.combatData.hp < bossHp, "the panicked boss's shot turns on the only enemy, itself");
        // Panic is gone after one enemy turn.
        Assert.False(boss.HasStatusEffect(StatusEffect.PANIC));
    }

    [Fact]
    public void SparkysExtraShotFiresAFanOfShotsThenPassesTheTurn()
    {
        StartBattle(progress: 2);
        // At progress 2 the team has a pod whose super is ExtraShot.
        CombatCharacter sparky = BattleTeamManager.Instance.warPods.Find(p => p.combatData.super == Google2u.SuperDB.rowIds.ExtraShot);
        int turns = CombatManager.Instance.totalPlayerTurnsTakenThisLevel;
        sparky.AddEnergy(100f);
        CharacterSuperManager.Instance.ActivateSuper(BattleTeamManager.Instance.GetPodID(sparky));
        Wait(1.2f);
        // The number of live shots equals superValue, the size of the fan.
        Assert.Equal((int)sparky.combatData.superValue, Array.FindAll(UnityEngine.Object.FindObjectsOfType<RicochetShot>(), s => s.gameObject.activeInHierarchy).Length);
        // 30 s instead of 15, to let the whole fan play out before the next turn.
        WaitForTurn(30f);
        Assert.True(CombatManager.Instance.totalPlayerTurnsTakenThisLevel > turns);
    }
}
