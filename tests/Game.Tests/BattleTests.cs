using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests : GameTest
{
    // ---- helpers: into a battle from a fresh install, and the finger as the host moves it ----

    /// <summary>Guest start at the given progress (0: Level0 to win, 1: Level1 to lose), until the first pod may aim.</summary>
    void StartBattle(int progress = 0)
    {
        Boot();
        Wait(1f);
        if (progress > 0) PlayerDataManager.Instance.SavePlayerProgress(progress, false);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        WaitForTurn();
    }

    static void WaitForTurn(float seconds = 15f)
    {
        for (float t = 0; t < seconds && !(PlayerController.Instance && PlayerController.Instance.isActiveAndReady); t += 0.25f) Wait(0.25f);
        Assert.True(PlayerController.Instance.isActiveAndReady, "no player turn");
    }

    /// <summary>Touch the aiming handle, drag up to the screen point, release: the pod fires.</summary>
    static void Shoot(float x = 560f, float y = 1200f)
    {
        Input.SetFinger(new Vector2(540f, 100f));
        UnityEngine.Object.FindObjectOfType<PlayerCursor>().OnPointerDown(new PointerEventData(null));
        Wait(Frame);
        for (int i = 0; i < 3; i++) { Input.SetFinger(new Vector2(x, y)); Wait(Frame); }
        Input.ReleaseFinger();
        Wait(Frame);
    }

    static MenuEventListener Menu(string id)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<MenuEventListener>(), m => m.menuID == id);
    }

    // ---- one test a job ----

    [Fact]
    public void J19_BattleStartsWithTeamHealthPoolWavesAndGrid()
    {
        StartBattle();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(3, BattleTeamManager.Instance.warPods.Count);
        Assert.Equal(330, HealthMeterManager.Instance.GetTotalHealth());
        Assert.Equal(1, SpawnManager.Instance.GetCurrentWave());
        Assert.Equal(2, SpawnManager.Instance.GetFinalWave());
        Assert.Single(SpawnManager.Instance.enemyList);
        Assert.Equal(5, SpawnManager.Instance.GetBlockList().Count);
    }

    [Fact]
    public void J20_TouchDragReleaseFiresAShotThatHitsAndEndsTheTurn()
    {
        StartBattle();
        CombatCharacter boss = SpawnManager.Instance.enemyList[0];
        CombatCharacter pod = PlayerController.Instance.warPod;
        Shoot();
        Assert.False(PlayerController.Instance.isActiveAndReady);
        Wait(4f);
        Assert.True(boss.combatData.hp < boss.GetMaxHP() || !boss.gameObject.activeSelf, "the shot hit nothing");
        Assert.True(pod.combatData.energy > 0f);
        WaitForTurn();
        Assert.Equal(2, CombatManager.Instance.totalPlayerTurnsTakenThisLevel);
    }

    [Fact]
    public void J25_ClearingBothWavesWinsStarsProgressAndVictoryMenu()
    {
        StartBattle();
        int gold = PlayerDataManager.Instance.GetPlayerGold();
        for (int shot = 0; shot < 12 && SpawnManager.Instance.GetCurrentWave() <= SpawnManager.Instance.GetFinalWave(); shot++)
        {
            WaitForTurn();
            Shoot();
            Wait(3f);
        }
        Wait(3f);
        Assert.True(EndGameManager.Instance.endGameMenuActive);
        Assert.Equal(1, PlayerDataManager.Instance.GetPlayerProgress());
        Assert.Equal(1, PlayerDataManager.Instance.GetPlayerStarsForLevel(0, 0));
        Assert.True(PlayerDataManager.Instance.GetPlayerGold() > gold);
        Assert.Equal(1f, Menu("VictoryMenu").canvasGroup.alpha);
    }

    [Fact]
    public void J26_EmptyHealthPoolOffersReviveForCrystals()
    {
        StartBattle(progress: 1);
        int crystals = PlayerDataManager.Instance.GetPlayerCrystal();
        Shoot();
        WaitForTurn();
        Shoot();
        for (int i = 0; i < 40 && !EndGameManager.Instance.endGameMenuActive; i++) Wait(0.25f);
        Wait(1f);
        Assert.Equal(0, HealthMeterManager.Instance.GetCurrentHealth());
        GenericPromptManager.Instance.RespondYes();
        Wait(1f);
        Assert.Equal(crystals - GameSettings.reviveCrystalCost, PlayerDataManager.Instance.GetPlayerCrystal());
        Assert.Equal(HealthMeterManager.Instance.GetTotalHealth(), HealthMeterManager.Instance.GetCurrentHealth());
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
    public void J17_EpisodeNodeOpensSetupAndDeploySpendsStaminaIntoTheBattle()
    {
        WinFirstLevelAndGoToMenu();
        UnityEngine.Object.FindObjectOfType<ChapterNode>().OnSelectChapter();
        Wait(1f);
        EpisodeNode node = UnityEngine.Object.FindObjectsOfType<EpisodeNode>()[1];
        node.SelectLevel();
        Wait(1f);
        int stamina = PlayerDataManager.Instance.GetPlayerStamina();
        CombatSetupManager.Instance.LoadLevel();
        Assert.Equal(stamina - 3, PlayerDataManager.Instance.GetPlayerStamina());
        Wait(4f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("Level1", SpawnManager.Instance.levelData.name);
    }

    /// <summary>A returning player past the tutorial: the guest start goes to the menu.</summary>
    void GoToMenu()
    {
        Boot();
        Wait(1f);
        PlayerDataManager.Instance.SavePlayerProgress(3, false);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        for (int i = 0; i < 40 && SceneManager.GetActiveScene().name != "Menu"; i++) Wait(0.25f);
        Wait(1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J18_QuickLootOfAStarredLevelSavesRewardsAndStartsTheCooldown()
    {
        GoToMenu();
        PlayerDataManager.Instance.SaveStars(3, 0, 0);
        LevelData level = Resources.Load<LevelData>("LevelData/Level0");
        CombatSetupManager.Instance.InitializeCombatSetup(level);
        Assert.True(CombatSetupManager.Instance.isLootable);
        int gold = PlayerDataManager.Instance.GetPlayerGold(), stamina = PlayerDataManager.Instance.GetPlayerStamina();
        CombatSetupManager.Instance.QuickLoot();
        Assert.Equal(stamina - level.staminaCost, PlayerDataManager.Instance.GetPlayerStamina());
        Assert.True(PlayerDataManager.Instance.GetPlayerGold() > gold || PlayerDataManager.Instance.GetPlayerExp() > 0);
        Assert.False(CombatSetupManager.Instance.isLootable);
        Assert.True((System.DateTime.Now - QuickLootTimeDataManager.Instance.GetQuickLootCooldownForLevel(0, 0)).TotalMinutes < 1);
        CombatSetupManager.Instance.QuickLoot();
        Assert.Equal(stamina - level.staminaCost, PlayerDataManager.Instance.GetPlayerStamina());
    }
}
