/*
 * Exercises the Menu scene's progression features end to end: hero collection and stats, team and
 * mission assignment, level and rank costs, player level rewards, stamina, the chapter map,
 * artifacts, techs and loot. Each test prepares player data through the game's manager singletons
 * inside OpenMenu's setup, so the Menu scene builds from that data. It then drives UI objects
 * directly and checks both live manager state and what was written to the encrypted save files.
 * Helpers find hero cards, mission entries and tech blocks by name, and Saved reads a save file
 * back from disk so an assertion covers persistence and not only memory.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Heroes, map, missions, techs, artifacts and loot, played in the Menu scene.</summary>
public class ProgressTests : GameTest
{
    /// <summary>Boots the game, lets the test change the player's data through the game's managers, then opens the Menu.</summary>
    void OpenMenu(Action setup = null)
    {
        Boot();
        Wait(0.5f);
        // Setup runs after the boot pause but before the Menu scene loads, so anything it writes
        // is already saved when the scene builds its panels.
        setup?.Invoke();
        SceneManager.LoadScene("Menu");
        Wait(1f);
    }

    /// <summary>
    /// Returns the first card in the hero panel whose character name matches; First throws when no
    /// card has that name, so a misspelt hero fails the test at the lookup.
    /// </summary>
    static HeroCard Card(string hero)
    {
        return HeroPanelManager.Instance.heroCardList.First(c => c.characterData.name == hero);
    }

    /// <summary>
    /// Writes a whole entity record, so level, card count and unlock flag are replaced together;
    /// passing unlocked false sets up a locked hero, as UnlockAHeroFromCards does with Hurg.
    /// </summary>
    static void SetHero(string hero, int level, int quantity, bool unlocked = true)
    {
        CharacterDataManager.Instance.SaveEntityData(new Entity { name = hero, level = level, quantity = quantity, unlocked = unlocked });
    }

    /// <summary>What the game saved to its local file.</summary>
    static T Saved<T>(string file)
    {
        // Reads the file under Application.persistentDataPath, decrypts the text with
        // Decrypt.DecryptString and parses it with JsonUtility, so a test sees exactly what was
        // persisted; a file never written makes File.ReadAllText throw.
        return JsonUtility.FromJson<T>(Decrypt.DecryptString(File.ReadAllText(Path.Combine(Application.persistentDataPath, file))));
    }

    static Entity SavedHero(string hero)
    {
        // Looks the hero up in the pList of the saved character data; First throws if that hero
        // was never saved.
        return Saved<EntityDataList>("CharacterSaveData").pList.First(e => e.name == hero);
    }

    /// <summary>
    /// With the SUPPORT sort, Buddy lands third, at index 2, after Sparky and Chloe. The left swipe
    /// later moves the stats view to the card after him, which is why the expected cardIndex is 3.
    /// Buddy's max-level preview raises the cap shown from 20 to 40, with 500 HP.
    /// </summary>
    [Fact]
    public void HeroCollectionSortsBySkillAndPreviewsStats()
    {
        OpenMenu();
        HeroPanelManager panel = HeroPanelManager.Instance;
        panel.sortingDropdown.value = (int)SortMode.SUPPORT;
        // OnSortSelect is called by hand after the value is set, in the order a user's pick from
        // the dropdown would trigger it.
        panel.OnSortSelect();
        Assert.Equal(new[] { "Sparky", "Chloe", "Buddy" }, panel.heroCardList.Take(3).Select(c => c.characterData.name));
        Assert.Equal(23, panel.heroCardList.Count);

        Card("Buddy").ShowStats();
        HeroStatsManager stats = HeroStatsManager.Instance;
        Assert.Equal("LEVEL 1/20", stats.levelLabel.text);
        stats.ShowMaxLevelPreview();
        Assert.Equal("LEVEL 40/40", stats.levelLabel.text);
        Assert.Equal("500", stats.hpLabel.text);
        stats.ShowStatsTab();
        Assert.Equal(HeroStatTab.Stats, stats.curTab);
        Assert.True(stats.hpLabel.gameObject.activeInHierarchy);
        // Switching to the profile tab hides the HP label, so activeInHierarchy flips from true to
        // false between the two tabs.
        stats.ShowProfileTab();
        Assert.False(stats.hpLabel.gameObject.activeInHierarchy);

        // A swipe to the left shows the next hero of the list.
        Input.SetFinger(new Vector2(800f, 1000f));
        // A drag with a negative x delta of 300 is sent to the ScrollRect on the stats scroller
        // while the finger set above is still down; the finger is released only afterwards, and
        // the view is expected to land on the following card.
        UnityEngine.Object.FindObjectOfType<HeroStatsScroller>().GetComponent<UnityEngine.UI.ScrollRect>().OnDrag(new PointerEventData(null) { delta = new Vector2(-300f, 0f) });
        Wait(0.1f);
        Input.ReleaseFinger();
        Wait(0.1f);
        Assert.Equal(3, stats.cardIndex);
        // The name label shows the card's display name for EntityType.PUFF in upper case, so the
        // expected string is built the same way from the list's fourth card.
        Assert.Equal(panel.heroCardList[3].characterData.GetEntityDisplayName(EntityType.PUFF).ToUpper(), stats.nameLabel.text);
    }

    /// <summary>
    /// The drag ends at team slot 2's position, which puts Cluck in the third slot of party0 next
    /// to Buddy and Chloe and marks his card TEAM.
    /// </summary>
    [Fact]
    public void TeamTakesAHeroInByDragAndOneOutByTap()
    {
        OpenMenu(() => SetHero("Cluck", 1, 0));
        Card("Cluck").Assign();
        // The same event object is passed to OnDrag and OnEndDrag, so the drop point is the slot's
        // transform position in both calls.
        var finger = new PointerEventData(null) { position = HeroPanelManager.Instance.teamCardList[2].transform.position };
        AssignmentCard.Instance.OnDrag(finger);
        AssignmentCard.Instance.OnEndDrag(finger);
        Wait(0.2f);
        Assert.Equal(new[] { "Buddy", "Chloe", "Cluck" }, Saved<PartyData>("PartySaveData").party0);
        Assert.Equal(HeroStatus.TEAM, Card("Cluck").heroStatus);

        // While Sparky is being assigned, tapping a filled slot empties it, and the saved entry
        // becomes "EMPTYSLOT" followed by the slot index. After slots 0 and 1 are emptied, the
        // final check expects a tap on slot 2 to leave Cluck in place.
        Card("Sparky").Assign();
        HeroPanelManager.Instance.teamCardList[1].Interact();
        Assert.Equal(new[] { "Buddy", "EMPTYSLOT1", "Cluck" }, Saved<PartyData>("PartySaveData").party0);
        HeroPanelManager.Instance.teamCardList[0].Interact();
        Assert.Equal(new[] { "EMPTYSLOT0", "EMPTYSLOT1", "Cluck" }, Saved<PartyData>("PartySaveData").party0);
        HeroPanelManager.Instance.teamCardList[2].Interact();
        Assert.Equal("Cluck", Saved<PartyData>("PartySaveData").party0[2]);
    }

    /// <summary>
    /// Hurg is saved locked with 10 cards; TryUnlock has to set the flag both in the save file and
    /// in CharacterDataManager.
    /// </summary>
    [Fact]
    public void UnlockAHeroFromCards()
    {
        OpenMenu(() => SetHero("Hurg", 1, 10, false));
        Card("Hurg").TryUnlock();
        Assert.True(SavedHero("Hurg").unlocked);
        Assert.True(CharacterDataManager.Instance.IsUnlocked("Hurg"));
    }

    /// <summary>
    /// Worked numbers for level 1 to 2 with 5 cards and 1000 gold: the level-up takes 2 cards and
    /// 100 gold, leaving 3 cards and 900 gold. These are the same values GetCardQuantityToLevel(2)
    /// and GetCostToLevel(2) return in LevelUpNeedsTheCardsAndStopsAtTheRankCap.
    /// </summary>
    [Fact]
    public void LevelUpSpendsGoldAndCards()
    {
        OpenMenu(() => { SetHero("Buddy", 1, 5); PlayerDataManager.Instance.SavePlayerGold(1000, true); });
        Card("Buddy").ShowStats();
        HeroStatsManager.Instance.levelUpButton.OnButtonPress();
        Assert.Equal(2, SavedHero("Buddy").level);
        Assert.Equal(5 - 2, SavedHero("Buddy").quantity);
        Assert.Equal(1000 - 100, PlayerDataManager.Instance.GetPlayerGold());
    }

    /// <summary>
    /// At level 20 Buddy needs a rank-up: the button opens the rank-up dialog and TryRankUp
    /// performs it. Worked numbers: 30 cards minus 21 leaves 9, 2000 gold minus 1050 leaves 950, 6
    /// StickyStuff minus 5 leaves 1, and 3 SpikyStuff minus 3 leaves 0. The 5 and 3 match the
    /// dialog labels checked in RankUpShortOfLootSpendsNothing.
    /// </summary>
    [Fact]
    public void RankUpSpendsLootAndPassesTheLevelCap()
    {
        OpenMenu(() =>
        {
            SetHero("Buddy", 20, 30);
            PlayerDataManager.Instance.SavePlayerGold(2000, true);
            LootDataManager.Instance.SaveNewLootData(Loot.StickyStuff, 6);
            LootDataManager.Instance.SaveNewLootData(Loot.SpikyStuff, 3);
        });
        Card("Buddy").ShowStats();
        HeroStatsManager.Instance.rankUpButton.OnButtonPress();
        LevelUpRankUpManager.Instance.TryRankUp();
        Assert.Equal(21, SavedHero("Buddy").level);
        Assert.Equal(30 - 21, SavedHero("Buddy").quantity);
        Assert.Equal(2000 - 1050, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(1, LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff));
        Assert.Equal(0, LootDataManager.Instance.GetLootQuantity(Loot.SpikyStuff));
        // The rank is read from the card only after this pause, once the rank-up sequence has had
        // 0.6 seconds to run.
        Wait(0.6f);
        Assert.Equal(1, Card("Buddy").characterData.GetRank());
    }

    /// <summary>
    /// At level 1, 25 cards leave a surplus. Claiming turns 20 of them into two medal claims of
    /// GameSettings.commonMedalClaim each, and 5 cards stay with the hero.
    /// </summary>
    [Fact]
    public void SurplusCardsBecomeMedals()
    {
        OpenMenu(() => SetHero("Buddy", 1, 25));
        Card("Buddy").ShowStats();
        HeroStatsManager.Instance.ClaimMedals();
        Wait(1f);
        Assert.Equal(2 * GameSettings.commonMedalClaim, LootDataManager.Instance.GetLootQuantity(Loot.Medal));
        Assert.Equal(5, SavedHero("Buddy").quantity);
    }

    /// <summary>
    /// At level 1, 130 experience becomes level 2 with 30 left over when the reward menu closes,
    /// and that level's reward adds 5 crystals. The later steps save more experience and close the
    /// menu again to reach levels 3 and 4, checking each level's reward in turn.
    /// </summary>
    [Fact]
    public void PlayerLevelsUpWhenTheRewardsAreClosedAndGetsItsReward()
    {
        OpenMenu(() => PlayerDataManager.Instance.SavePlayerExp(130, true));
        int crystals = PlayerDataManager.Instance.GetPlayerCrystal();
        RewardManager.Instance.CloseMenu();
        Wait(1f);
        Assert.Equal(2, PlayerDataManager.Instance.GetPlayerLevel());
        Assert.Equal(30, PlayerDataManager.Instance.GetPlayerExp());
        Assert.Equal(crystals + 5, PlayerDataManager.Instance.GetPlayerCrystal());
        Assert.Equal("2", LevelUpManager.Instance.levelLabel.text);
        // The top bar shows the reward; no blank bar is left behind to fail on the next scene load.
        Assert.Equal((crystals + 5).ToString(), PlayerDataManager.Instance.playerResourcesRenderer.crystalText.text);
        // Debug.messages holds the logged lines, so this reload fails the test if Unity reported
        // that a coroutine could not be started.
        SceneManager.LoadScene("Menu");
        Wait(1f);
        Assert.DoesNotContain(Debug.messages, m => m.Contains("Coroutine couldn't be started"));
        PlayerDataManager.Instance.SavePlayerExp(200, true);
        RewardManager.Instance.CloseMenu();     // level 3's reward: the boom line's second tier
        Wait(1f);
        Assert.Equal(1, TechDataManager.Instance.GetCurrentLevel(1, TechType.BOOM));

        // The handler records every reported action. It is removed right after the close, so the
        // static event stops calling into this finished test.
        var actions = new System.Collections.Generic.List<PlayerAction>();
        PlayerActionTracker.PlayerActionDel record = (action, param) => actions.Add(action);
        PlayerActionTracker.OnPlayerAction += record;
        PlayerDataManager.Instance.SavePlayerExp(300, true);
        RewardManager.Instance.CloseMenu();     // level 4's reward: a new mission
        Wait(1f);
        PlayerActionTracker.OnPlayerAction -= record;
        Assert.Contains(PlayerAction.OnUnlockMission, actions);
    }

    /// <summary>
    /// Stamina starts at 10 with the last gain 2.5 intervals ago, so two whole intervals count and
    /// the pool reads 12. Spending 5 leaves 7; special stamina is a separate pool that starts at
    /// its max. Asking for 8 with only 7 fails and opens a refill prompt. Accepting fills to
    /// maxStamina and charges staminaRefillCrystalCost for each of the (maxStamina - 7) missing
    /// points, out of 100 crystals.
    /// </summary>
    [Fact]
    public void StaminaRegeneratesIsSpentAndRefilledWithCrystals()
    {
        OpenMenu(() =>
        {
            PlayerDataManager.Instance.SaveStamina(10, Operation.Overwrite);
            PlayerDataManager.Instance.SaveStaminaEvent(UnbiasedTime.Instance.Now().AddSeconds(-2.5 * GameSettings.secondsPerStaminaGain));
            PlayerDataManager.Instance.SavePlayerCrystal(100, true);
        });
        Wait(1f);
        Assert.Equal(12, PlayerDataManager.Instance.GetPlayerStamina());

        Assert.True(StaminaManager.Instance.UseStamina(5));
        Assert.Equal(7, PlayerDataManager.Instance.GetPlayerStamina());
        Assert.True(StaminaManager.Instance.UseStamina(3, true));
        Assert.Equal(GameSettings.maxSpecialStamina - 3, PlayerDataManager.Instance.GetPlayerSpecialStamina());

        Assert.False(StaminaManager.Instance.UseStamina(8));
        GenericPromptManager.Instance.RespondYes();
        Assert.Equal(GameSettings.maxStamina, PlayerDataManager.Instance.GetPlayerStamina());
        Assert.Equal(100 - (GameSettings.maxStamina - 7) * GameSettings.staminaRefillCrystalCost, PlayerDataManager.Instance.GetPlayerCrystal());
    }

    /// <summary>
    /// Three stars in each of chapter 0's three levels gives "9/9", makes Chapter1 selectable and
    /// keeps Chapter2 locked. The first node reads "Chapter 11" after one NextSeason and "Chapter
    /// 1" after the second, so the map shows ten chapters per season and wraps after two seasons.
    /// </summary>
    [Fact]
    public void ChapterMapUnlocksByStarsAndPaysTheFullStarsReward()
    {
        OpenMenu(() =>
        {
            PlayerDataManager.Instance.SavePlayerProgress(3, false);
            SeenTheTutorialDialogs();
            for (int level = 0; level < 3; level++) PlayerDataManager.Instance.SaveStars(3, 0, level);
        });
        ChapterNode first = GameObject.Find("Chapter0").GetComponent<ChapterNode>();
        Assert.True(GameObject.Find("Chapter1").GetComponent<ChapterNode>().button.interactable);
        Assert.False(GameObject.Find("Chapter2").GetComponent<ChapterNode>().button.interactable);

        LevelSelectManager map = UnityEngine.Object.FindObjectOfType<LevelSelectManager>();
        map.NextSeason();
        Assert.Equal("Chapter 11", first.chapterCountLabel.text);
        map.NextSeason();
        Assert.Equal("Chapter 1", first.chapterCountLabel.text);

        first.OnSelectChapter();
        EpisodeSelectManager episodes = EpisodeSelectManager.Instance;
        Assert.Equal("9/9", episodes.starCountLabel.text);
        Assert.True(episodes.claimStarRewardButton.interactable);
        int crystals = PlayerDataManager.Instance.GetPlayerCrystal();
        // Claiming chapter 0's full-star reward adds 10 crystals, 5 medals and 5 Cluck cards. It
        // also marks claim state 0 and disables the button, so the reward cannot be taken twice.
        episodes.ClaimStarProgressReward();
        Wait(1f);
        Assert.Equal(crystals + 10, PlayerDataManager.Instance.GetPlayerCrystal());
        Assert.Equal(5, LootDataManager.Instance.GetLootQuantity(Loot.Medal));
        Assert.Equal(5, CharacterDataManager.Instance.GetCharacterQuantity("Cluck"));
        Assert.True(PlayerDataManager.Instance.GetStarRewardClaimState(0));
        Assert.False(episodes.claimStarRewardButton.interactable);

        // At the campaign's end the last chapter opens, each of its episodes on its level.
        PlayerDataManager.Instance.SavePlayerProgress(59, false);
        // Together with chapter 0 from the setup, this gives three stars in every level of all 20
        // chapters. The map was wrapped back to the first season above, so one NextSeason moves it
        // to the second season, where node Chapter9 is the last chapter.
        for (int chapter = 1; chapter < 20; chapter++) for (int level = 0; level < 3; level++) PlayerDataManager.Instance.SaveStars(3, chapter, level);
        map.NextSeason();
        ChapterNode last = GameObject.Find("Chapter9").GetComponent<ChapterNode>();
        Assert.True(last.button.interactable);
        last.OnSelectChapter();
        Assert.Equal("NEGASAUR REVENGE", episodes.chapterNameLabel.text);
        Assert.True(episodes.claimStarRewardButton.interactable);
        // Every chapter in the chapter data must have three non-null level entries, the layout the
        // star loops above rely on.
        Assert.All(map.chapterData.chapters, chapter => Assert.Equal(3, chapter.levelDatas.Count(level => level != null)));
    }

    static MissionEntry Entry(int index)
    {
        // Mission entries are named "MissionEntry" followed by the index. GameObject.Find returns
        // only active objects, so the mission list must be showing.
        return GameObject.Find("MissionEntry" + index).GetComponent<MissionEntry>();
    }

    /// <summary>Opens a mission's page and sends the three free heroes on it.</summary>
    static void Deploy(int mission)
    {
        // The mission page is shown and given a short pause before the three cards are tapped. The
        // heroes must be free, which FreeHeroes arranges in the setup.
        Entry(mission).ShowMissionDetails();
        Wait(0.1f);
        foreach (string hero in new[] { "Cluck", "Hurg", "Scorch" }) Card(hero).Interact();
        MissionDetailsManager.Instance.Deploy();
    }

    static void FreeHeroes()
    {
        // Saves Cluck, Hurg and Scorch as unlocked level 1 heroes with no cards; Deploy sends
        // exactly these three.
        foreach (string hero in new[] { "Cluck", "Hurg", "Scorch" }) SetHero(hero, 1, 0);
    }

    /// <summary>
    /// Deploying saves mission 0 as the only active mission, with the three names, and marks their
    /// cards MISSION. Aborting after the confirm prompt clears the mission and frees the heroes.
    /// Speeding up a fresh deploy costs 2 * missionFiveMinuteSpeedUpCost from 100 crystals, empties
    /// the heroes-in-missions list and pays out gold and StickyStuff.
    /// </summary>
    [Fact]
    public void MissionSendsThreeHeroesAbortsSpeedsUpAndCollects()
    {
        OpenMenu(() => { FreeHeroes(); PlayerDataManager.Instance.SavePlayerCrystal(100, true); });
        Deploy(0);
        PartyData party = Saved<PartyData>("PartySaveData");
        Assert.Equal(0, party.activeMissionsList.Single().id);
        Assert.Equal(new[] { "Cluck", "Hurg", "Scorch" }, party.heroesInMissionsList.Select(h => h.name));
        Assert.Equal(HeroStatus.MISSION, Card("Hurg").heroStatus);

        Entry(0).AbortMission();
        GenericPromptManager.Instance.RespondYes();
        Assert.Empty(Saved<PartyData>("PartySaveData").activeMissionsList);
        Assert.Equal(HeroStatus.FREE, Card("Hurg").heroStatus);

        Deploy(0);
        int gold = PlayerDataManager.Instance.GetPlayerGold();
        Entry(0).SpeedUpMission();
        GenericPromptManager.Instance.RespondYes();
        Wait(1f);
        Assert.Equal(100 - 2 * GameSettings.missionFiveMinuteSpeedUpCost, PlayerDataManager.Instance.GetPlayerCrystal());
        Assert.Empty(Saved<PartyData>("PartySaveData").heroesInMissionsList);
        Assert.True(PlayerDataManager.Instance.GetPlayerGold() > gold);
        Assert.True(LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff) > 0);
    }

    /// <summary>
    /// Artifact 2 is unlocked with 100 of the 300 medals. Upgrading it from level 1 to 2 costs 100
    /// gold, 1 medal and the only StickyStuff. Unlocking artifact 3 through its prompt selects it;
    /// SelectArtifact then moves the selection back to 2, and the equip marker moves with it.
    /// </summary>
    [Fact]
    public void ArtifactsUnlockUpgradeAndEquip()
    {
        OpenMenu(() =>
        {
            PlayerDataManager.Instance.SavePlayerGold(1000, true);
            LootDataManager.Instance.SaveNewLootData(Loot.Medal, 300);
            LootDataManager.Instance.SaveNewLootData(Loot.StickyStuff, 1);
            LootDataManager.Instance.SaveNewLootData(Loot.SpikyStuff, 1);
        });
        ArtifactBlock block = ArtifactPanelManager.Instance.artifactBlockList.First(b => b.artifactIndex == 2);
        block.Interact();
        GenericPromptManager.Instance.RespondYes();
        Assert.Equal(1, Saved<ArtifactSaveData>("ArtifactSaveData").levels[2]);
        Assert.Equal(200, LootDataManager.Instance.GetLootQuantity(Loot.Medal));

        block.Interact();
        ArtifactInspector.Instance.UpgradeArtifact();
        GenericPromptManager.Instance.RespondYes();
        Wait(0.1f);
        Assert.Equal(2, Saved<ArtifactSaveData>("ArtifactSaveData").levels[2]);
        Assert.Equal(1000 - 100, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(199, LootDataManager.Instance.GetLootQuantity(Loot.Medal));
        Assert.Equal(0, LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff));

        ArtifactBlock other = ArtifactPanelManager.Instance.artifactBlockList.First(b => b.artifactIndex == 3);
        other.Interact();
        GenericPromptManager.Instance.RespondYes();
        Assert.Equal(3, Saved<ArtifactSaveData>("ArtifactSaveData").selectedArtifact);
        block.Interact();
        ArtifactInspector.Instance.SelectArtifact();
        Assert.Equal(2, Saved<ArtifactSaveData>("ArtifactSaveData").selectedArtifact);
        Assert.True(block.equipState.activeSelf);
        Assert.False(other.equipState.activeSelf);
    }

    static TechBlock Tech(TechType line, int tier)
    {
        // Tech blocks are named after line and tier; string.Format writes the enum name, giving
        // "BOOMTechBlock (1)" for tier 1 of the boom line.
        return GameObject.Find(string.Format("{0}TechBlock ({1})", line, tier)).GetComponent<TechBlock>();
    }

    /// <summary>
    /// Closing the reward menu at level 2 with 200 experience raises the player to level 3, whose
    /// reward opens boom tier 1. Upgrading life tier 0 from level 1 to 2 then takes 200 gold and
    /// both StickyStuff, and the block's label reads "LV 2".
    /// </summary>
    [Fact]
    public void TechsAreResearchedAndSelected()
    {
        OpenMenu(() =>
        {
            PlayerDataManager.Instance.SavePlayerGold(1000, true);
            LootDataManager.Instance.SaveNewLootData(Loot.StickyStuff, 2);
            PlayerDataManager.Instance.SavePlayerLevel(2, true);
            PlayerDataManager.Instance.SavePlayerExp(200, true);
        });
        RewardManager.Instance.CloseMenu();     // level 3's reward: the boom line's second tier
        Wait(1f);
        ScrollSwipeManager.Instance.FocusPanel(1);      // the party page, with the tech panel: the new tier shows
        Wait(1f);
        Tech(TechType.BOOM, 1).InspectTech();
        TechInspectorManager.Instance.SelectTech();
        Assert.Equal(1, Saved<TechSaveData>("TechSaveData").selectedBoomTechTierIndex);
        Assert.True(Tech(TechType.BOOM, 1).selected.activeSelf);

        Tech(TechType.LIFE, 0).InspectTech();
        TechInspectorManager.Instance.UpgradeTech();
        Assert.Equal(2, Saved<TechSaveData>("TechSaveData").lifeTechLevels[0]);
        Assert.Equal(1000 - 200, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(0, LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff));
        Assert.Equal("LV 2", Tech(TechType.LIFE, 0).levelLabel.text);

        UnityEngine.Object.FindObjectOfType<TechInfoButton>().ShowTechInfo();
        Assert.Equal("Tech", GenericPromptManager.Instance.titleText.text);
        // The info text begins with the bonus per maxed tech as a percentage: techBonusPerMaxLevel
        // times 100, turned into text by float-to-string concatenation.
        Assert.StartsWith("Each maxed tech adds +" + GameSettings.techBonusPerMaxLevel * 100f + "% bonus.", GenericPromptManager.Instance.bodyText.text);
    }

    [Fact]
    public void LootPanelShowsTheLootOnItsTab()
    {
        // Seven MetalStuff are saved before the scene loads, and the block is found by its
        // upper-cased display name. Saving 2 more while the panel is open turns "x7" into "x9"
        // without reopening it; switching to the artifact tab hides the loot blocks.
        OpenMenu(() => LootDataManager.Instance.SaveNewLootData(Loot.MetalStuff, 7));
        LootTabManager tabs = UnityEngine.Object.FindObjectOfType<LootTabManager>();
        tabs.ShowLootPanel();
        Assert.True(tabs.lootTabPanel.activeSelf);
        Assert.False(tabs.artifactTabPanel.activeSelf);
        LootBlock metal = UnityEngine.Object.FindObjectsOfType<LootBlock>().First(b => b.nameLabel.text == LootDataUtility.Instance.GetLootDisplayName(Loot.MetalStuff).ToUpper());
        Assert.Equal("x7", metal.amountLabel.text);
        LootDataManager.Instance.SaveNewLootData(Loot.MetalStuff, 2);
        Wait(0.1f);
        Assert.Equal("x9", metal.amountLabel.text);
        tabs.ShowArtifactPanel();
        Assert.False(metal.gameObject.activeInHierarchy);
    }

    // Rules: level and rank costs
    [Fact]
    public void LevelUpNeedsTheCardsAndStopsAtTheRankCap()
    {
        // Level 2 costs 100 gold and 2 cards, and level 999 reports a cost of 0. Buddy has 1 card,
        // so his level-up is refused, his level stays 1 and the prompt title is the first string
        // of the UhOh row. Chloe is at level 20 with rank 0 of a possible 2, and her level-up
        // button is not interactable.
        OpenMenu(() =>
        {
            SetHero("Buddy", 1, 1);
            SetHero("Chloe", 20, 30);
            PlayerDataManager.Instance.SavePlayerGold(5000, true);
        });
        Assert.Equal(100, CharacterDataUtility.Instance.GetCostToLevel(2));
        Assert.Equal(2, CharacterDataUtility.Instance.GetCardQuantityToLevel(2));
        Assert.Equal(0, CharacterDataUtility.Instance.GetCostToLevel(999));

        Card("Buddy").ShowStats();
        HeroStatsManager.Instance.levelUpButton.OnButtonPress();
        Assert.Equal(1, SavedHero("Buddy").level);
        Assert.Equal(GenericPromptManager.Instance.promptData.title, Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(0));

        Card("Chloe").ShowStats();
        Assert.False(HeroStatsManager.Instance.levelUpButton.button.interactable);
        Assert.Equal(0, Card("Chloe").characterData.GetRank());
        Assert.Equal(2, Card("Chloe").characterData.GetMaxRank());
    }

    /// <summary>
    /// With 6 of 5 StickyStuff but 0 of 3 SpikyStuff, the dialog shows "6/5" and "0/3" and the
    /// third loot panel is hidden. TryRankUp then changes nothing: level 20, 6 StickyStuff and 2000
    /// gold remain.
    /// </summary>
    [Fact]
    public void RankUpShortOfLootSpendsNothing()
    {
        OpenMenu(() =>
        {
            SetHero("Buddy", 20, 30);
            PlayerDataManager.Instance.SavePlayerGold(2000, true);
            LootDataManager.Instance.SaveNewLootData(Loot.StickyStuff, 6);
        });
        Card("Buddy").ShowStats();
        HeroStatsManager.Instance.rankUpButton.OnButtonPress();
        Assert.Equal("6/5", LevelUpRankUpManager.Instance.lootQuantityLabel[0].text);
        Assert.Equal("0/3", LevelUpRankUpManager.Instance.lootQuantityLabel[1].text);
        Assert.False(LevelUpRankUpManager.Instance.lootPanels[2].activeSelf);
        LevelUpRankUpManager.Instance.TryRankUp();
        Assert.Equal(20, SavedHero("Buddy").level);
        Assert.Equal(6, LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff));
        Assert.Equal(2000, PlayerDataManager.Instance.GetPlayerGold());
    }

    // Rules: stamina regeneration over time
    [Fact]
    public void StaminaGainsWholeIntervalsOnlyAndStopsAtTheMax()
    {
        Boot();
        Wait(0.5f);
        double interval = GameSettings.secondsPerStaminaGain, leftOver;
        DateTime now = UnbiasedTime.Instance.Now();
        // Only whole intervals count: 5 seconds short of one interval gives 0, and 2.5 intervals
        // give 2 with about half an interval in leftOver. The one-second margin covers time
        // passing between the Now calls.
        Assert.Equal(0, StaminaManager.Instance.CalculateStaminaGainsFromDateTime(now.AddSeconds(-interval + 5), interval, out leftOver));
        Assert.Equal(2, StaminaManager.Instance.CalculateStaminaGainsFromDateTime(now.AddSeconds(-2.5 * interval), interval, out leftOver));
        Assert.InRange(leftOver, 0.5 * interval - 1, 0.5 * interval + 1);

        // One point below max with ten intervals elapsed ends at exactly maxStamina once the timer
        // has run, not at max plus 9.
        PlayerDataManager.Instance.SaveStamina(GameSettings.maxStamina - 1, Operation.Overwrite);
        PlayerDataManager.Instance.SaveStaminaEvent(now.AddSeconds(-10 * interval));
        StaminaManager.Instance.StartStaminaTimer();
        Wait(1.1f);
        Assert.Equal(GameSettings.maxStamina, PlayerDataManager.Instance.GetPlayerStamina());
    }

    /// <summary>
    /// The pool is full and its last event lies ten intervals back. After spending 5 and waiting,
    /// the pool must still read maxStamina - 5, so regeneration is not counted from that old event.
    /// </summary>
    [Fact]
    public void StaminaSpentFromAFullPoolStartsItsClockThen()
    {
        Boot();
        Wait(0.5f);
        PlayerDataManager.Instance.SaveStamina(GameSettings.maxStamina, Operation.Overwrite);
        PlayerDataManager.Instance.SaveStaminaEvent(UnbiasedTime.Instance.Now().AddSeconds(-10 * GameSettings.secondsPerStaminaGain));
        StaminaManager.Instance.StartStaminaTimer();
        Wait(1.1f);
        Assert.True(StaminaManager.Instance.UseStamina(5));
        Wait(1.1f);
        Assert.Equal(GameSettings.maxStamina - 5, PlayerDataManager.Instance.GetPlayerStamina());
    }

    [Fact]
    public void RefillWithoutEnoughCrystalsLeavesStaminaAsItIs()
    {
        // With 2 stamina and 3 crystals, a request for 5 fails. Accepting the refill prompt
        // changes neither stamina nor crystals.
        Boot();
        Wait(0.5f);
        PlayerDataManager.Instance.SaveStamina(2, Operation.Overwrite);
        PlayerDataManager.Instance.SavePlayerCrystal(3, true);
        Assert.False(StaminaManager.Instance.UseStamina(5));
        GenericPromptManager.Instance.RespondYes();
        Assert.Equal(2, PlayerDataManager.Instance.GetPlayerStamina());
        Assert.Equal(3, PlayerDataManager.Instance.GetPlayerCrystal());
    }

    // Rules: mission success and speed-up cost
    [Fact]
    public void MissionSuccessRateGrowsWithTheTeamsSkills()
    {
        // With no hero selected, the rate shows the mission's base "50". Each selected hero adds
        // each skill divided by the mission's scaled level for that skill, and "{0:00}" rounds the
        // sum to at least two digits. One hero is not enough to deploy, and tapping Buddy leaves
        // Cluck as the only selection.
        OpenMenu(FreeHeroes);
        Entry(0).ShowMissionDetails();
        Wait(0.1f);
        Assert.Equal("50", MissionDetailsManager.Instance.successRateLabel.text);
        Card("Cluck").Interact();
        MissionData mission = MissionManager.Instance.missionDataList.list[0];
        Character cluck = Card("Cluck").characterData;
        float rate = mission.baseSuccessRate + (float)cluck.combat / mission.scaledCombatLevel + (float)cluck.intel / mission.scaledIntelLevel
            + (float)cluck.support / mission.scaledSupportLevel + (float)cluck.medic / mission.scaledMedicLevel;
        Assert.Equal(string.Format("{0:00}", rate), MissionDetailsManager.Instance.successRateLabel.text);
        Assert.False(MissionDetailsManager.Instance.deployButton.interactable);
        Card("Buddy").Interact();
        Assert.Single(MissionDetailsManager.Instance.selectedHeroes);
    }

    /// <summary>
    /// For a freshly deployed mission the prompt quotes 2 crystals while the player has 1.
    /// Accepting spends nothing, and the mission stays active and unfinished.
    /// </summary>
    [Fact]
    public void MissionSpeedUpCostsACrystalAFiveMinutesLeftAndNeedsThem()
    {
        OpenMenu(() => { FreeHeroes(); PlayerDataManager.Instance.SavePlayerCrystal(1, true); });
        Deploy(0);
        Entry(0).SpeedUpMission();
        Assert.Equal("2", GenericPromptManager.Instance.promptData.value);
        GenericPromptManager.Instance.RespondYes();
        Assert.Equal(1, PlayerDataManager.Instance.GetPlayerCrystal());
        Assert.True(MissionManager.Instance.isMissionActive(0));
        Assert.False(MissionManager.Instance.isMissionCompleted(0));
    }

    /// <summary>
    /// Mission 0 is saved as started 601 seconds ago, with the three heroes recorded against it.
    /// The scene reads it as completed: the result button shows and speed-up is hidden.
    /// </summary>
    [Fact]
    public void MissionIsCompletedWhenItsTimeHasRun()
    {
        OpenMenu(() =>
        {
            FreeHeroes();
            // The active party is changed in place and saved back whole through SaveNewParty
            // before the Menu builds.
            PartyData party = PartyDataManager.Instance.GetActivePartyData();
            party.activeMissionsList.Add(new ActiveMissionData(TimeTools.ConvertDateTimeToString(UnbiasedTime.Instance.Now().AddSeconds(-601)), 0, 60f));
            foreach (string hero in new[] { "Cluck", "Hurg", "Scorch" }) party.heroesInMissionsList.Add(new ActiveMissionHeroData(hero, 0));
            PartyDataManager.Instance.SaveNewParty(party);
        });
        Assert.True(MissionManager.Instance.isMissionCompleted(0));
        Assert.True(Entry(0).resultButton.activeSelf);
        Assert.False(Entry(0).speedUpButton.activeSelf);
    }

    // Rules: artifact and tech level caps
    [Fact]
    public void TechLevelsStopAtTheirMax()
    {
        // Twenty-four life tier 0 level-ups stop at maxTechLevel, which the save shows as 20. With
        // ample gold and loot the upgrade still spends nothing, and the upgrade button is
        // disabled.
        OpenMenu(() =>
        {
            PlayerDataManager.Instance.SavePlayerGold(100000, true);
            LootDataManager.Instance.SaveNewLootData(Loot.StickyStuff, 1000);
            for (int i = 1; i < 25; i++) TechDataManager.Instance.LevelUpAndSaveData(TechType.LIFE, 0);
        });
        Assert.Equal(TechDataManager.Instance.maxTechLevel, TechDataManager.Instance.GetCurrentLevel(0, TechType.LIFE));
        Tech(TechType.LIFE, 0).InspectTech();
        TechInspectorManager.Instance.UpgradeTech();
        Assert.Equal(20, Saved<TechSaveData>("TechSaveData").lifeTechLevels[0]);
        Assert.Equal(100000, PlayerDataManager.Instance.GetPlayerGold());
        Assert.False(TechInspectorManager.Instance.upgradeButton.interactable);
    }

    [Fact]
    public void ArtifactLevelsStopAtTheirMax()
    {
        OpenMenu(() =>
        {
            PlayerDataManager.Instance.SavePlayerGold(100000, true);
            LootDataManager.Instance.SaveNewLootData(Loot.Medal, 1000);
            // Twelve level-ups of artifact 1 stop at level 10. At that level the inspector
            // disables the upgrade button and hides the requirement group.
            for (int i = 0; i < 12; i++) ArtifactDataManager.Instance.LevelUpAndSaveData(1);
        });
        Assert.Equal(10, ArtifactDataManager.Instance.GetArtifactLevel(1));
        ArtifactBlock block = ArtifactPanelManager.Instance.artifactBlockList.First(b => b.artifactIndex == 1);
        block.Interact();
        Assert.False(ArtifactInspector.Instance.upgradeButton.interactable);
        Assert.False(ArtifactInspector.Instance.requirementGroup.activeSelf);
    }
}
