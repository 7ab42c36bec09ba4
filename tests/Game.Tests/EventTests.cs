/*
 * Drives the game's event features through its own UI entry points and checks the results: mail,
 * news, the special, seasonal, mob boss and domination events, the dominance shop, the enigmatron
 * and the card odds list. All of them run on title data read from a JSON file beside this source.
 * The constructor points an environment variable at that file, and WithTitleData can swap in a
 * changed copy before boot. Dispose clears the variable again. Most tests call ToMenu first, then
 * reach components through Find and All, call a method, Wait for the game to react and assert on
 * saved player data, menu visibility or prompt text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Dominance;
using Newtonsoft.Json.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Mail, news and the live events, played on the title data of EventTitleData.json (beside this file).</summary>
public class EventTests : GameTest, IDisposable
{
    /// <summary>
    /// CallerFilePath makes the compiler fill in this source file's path at each call that omits
    /// the argument. The JSON is therefore found next to the source, so the source tree must be
    /// present when the tests run.
    /// </summary>
    static string TitleData([CallerFilePath] string here = "") { return Path.Combine(Path.GetDirectoryName(here), "EventTitleData.json"); }

    public EventTests()
    {
        // Each test gets a new instance, so every test starts on the unchanged file even if an
        // earlier test wrote a changed copy.
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, TitleData());
    }

    /// <summary>Plays on a copy of the title data changed as given.</summary>
    void WithTitleData(Action<JObject> change)
    {
        // Always starts from the unchanged file, so changes from different tests never stack.
        JObject data = JObject.Parse(File.ReadAllText(TitleData()));
        change(data);
        // The copy goes under dataPath rather than over the source file. Each test here calls this
        // before ToMenu, so the changed data is in place when the game boots.
        string path = Path.Combine(dataPath, "TitleData.json");
        File.WriteAllText(path, data.ToString());
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, path);
    }

    /// <summary>
    /// This is an explicit interface implementation, so the unqualified Dispose() below cannot bind
    /// to it. It calls the other Dispose member the class has access to instead of recursing.
    /// </summary>
    void IDisposable.Dispose()
    {
        Dispose();
        // Clearing the variable stops a later test from booting on this test's title data.
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, null);
    }

    /// <summary>A returning player past the tutorial (progress and level 12, coins as given) plays as guest into the Menu.</summary>
    void ToMenu(int gold = 0, int level = 12)
    {
        // Boot comes first, and the saves and PlayAsGuest follow only after the one-second wait.
        // Progress is saved as 12 whatever the level, which keeps the player past the tutorial
        // even when a test lowers the level, as DominationBelowTheLevelIsClosed does with 5.
        Boot();
        Wait(1f);
        PlayerDataManager.Instance.SavePlayerProgress(12, false);
        PlayerDataManager.Instance.SavePlayerLevel(level, true);
        PlayerDataManager.Instance.SavePlayerGold(gold, true);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        // Four seconds is the time allowed for the login and scene change; the assert fails the
        // test if Menu is not yet active by then.
        Wait(4f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Returns a single instance; the null check in SpecialEventPastItsEndOpensOnlyTheShop relies
    /// on it giving null when nothing is found.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    static List<T> All<T>() where T : Component
    {
        // Filtering on activeInHierarchy drops rows that were hidden but not destroyed; after a
        // mail claim, Single counts only the rows still shown. Tests that index into the list rely
        // on the order Unity returns.
        return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).ToList();
    }

    /// <summary>Whether the menu's listener was last told to show it.</summary>
    static bool Shown(string menuID)
    {
        // First throws if no listener has this menuID, so a misspelled menu fails loudly instead
        // of reading as hidden.
        MenuEventListener listener = UnityEngine.Object.FindObjectsOfType<MenuEventListener>().First(l => l.menuID == menuID);
        // Both conditions must hold: full alpha and animator layer 0 in the ShowMenu state. A menu
        // that is fading or hiding counts as not shown.
        return listener.canvasGroup.alpha == 1f && listener.anim.GetCurrentAnimatorStateInfo(0).IsName("ShowMenu");
    }

    /// <summary>
    /// Returns whatever body text the prompt last received, so tests compare it only right after
    /// the step that should set it.
    /// </summary>
    static string Prompt() { return GenericPromptManager.Instance.bodyText.text; }

    static string Text(Component c, string field)
    {
        // Reflection reaches fields whether public or not. A missing field throws a
        // NullReferenceException, and a field of another type throws an InvalidCastException.
        return ((UnityEngine.UI.Text)c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(c)).text;
    }

    // ---- mailbox

    [Fact]
    public void MailboxClaimsAnItemAndOpensAContainer()
    {
        ToMenu();
        int awesome = LootDataManager.Instance.GetLootQuantity(Loot.AwesomeStuff);
        Find<MailboxButton>().StartRequestMail();
        Wait(0.5f);
        Assert.True(Shown("MailboxMenu"));
        List<MailboxItem> rows = All<MailboxItem>();
        // The first row is the item annotation and the second is a prize pack that opens as a
        // container.
        Assert.Equal(new[] { "You received Awesome Stuff.", "Prize pack 1" }, rows.Select(r => Text(r, "annotation")));

        // Claiming the item row adds 3 Awesome Stuff and removes that row, leaving only the pack.
        rows[0].ClaimItem();
        Wait(0.5f);
        Assert.Equal(awesome + 3, LootDataManager.Instance.GetLootQuantity(Loot.AwesomeStuff));
        Assert.Single(All<MailboxItem>());

        int gold = PlayerDataManager.Instance.GetPlayerGold();
        // Claiming the pack does not pay out directly. It replaces the pack with one row per
        // content, coins and crystals, checked next.
        All<MailboxItem>()[0].ClaimItem();
        Wait(0.5f);
        Assert.Equal(new[] { "You received Hex Coins.", "You received Hex Crystals." }, All<MailboxItem>().Select(r => Text(r, "annotation")));
        All<MailboxItem>()[0].ClaimItem();
        Wait(0.5f);
        // Only the coins row is claimed, so gold rises by its 500 and the crystal row stays
        // unclaimed.
        Assert.Equal(gold + 500, PlayerDataManager.Instance.GetPlayerGold());
    }

    [Fact]
    public void MailboxOfflineShowsTheNoInternetPrompt()
    {
        ToMenu();
        // The device is marked unreachable before the request, so the mailbox stops at the
        // no-internet prompt and builds no rows.
        Application.internetReachability = NetworkReachability.NotReachable;
        Find<MailboxButton>().StartRequestMail();
        Wait(0.5f);
        Assert.Equal(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoInternet).GetStringDataByIndex(0), Prompt());
        Assert.Empty(All<MailboxItem>());
    }

    [Fact]
    public void MailboxConsumesBundleItemsWithoutListingThem()
    {
        ToMenu();
        // The bundle is granted on the server side before the mail is fetched. The two rows and
        // the inventory check show it was opened and consumed without a row of its own.
        PlayFabServer.GrantItemsToUser(PlayFabManager.Instance.playerID, "StarterPack");
        Find<MailboxButton>().StartRequestMail();
        Wait(0.5f);
        Assert.Equal(2, All<MailboxItem>().Count);
        List<string> inventory = null;
        // The result arrives in the callback, which is why the next step waits before reading
        // inventory; the error callback is null.
        PlayFabClientAPI.GetUserInventory(new PlayFab.ClientModels.GetUserInventoryRequest(), r => inventory = r.Inventory.Select(i => i.ItemId).ToList(), null);
        Wait(0.2f);
        Assert.Equal(new[] { "MailLoot", "Prize01" }, inventory);
    }

    // ---- news bulletin

    [Fact]
    public void NewsPagesThroughPacketsWithOkSkipAndInfo()
    {
        ToMenu();
        BulletinManager news = BulletinManager.Instance;
        Find<BulletinButton>().OnPointerClick(new PointerEventData(null));
        Wait(0.5f);
        Assert.True(Shown("BulletinMenu"));
        Assert.Equal("HARVEST EVENT", news.titleLabel.text);
        // The first packet has an info link, and pressing info opens it without leaving the
        // packet.
        news.infoButton.OnPointerClick(null);
        Assert.Equal("https://example.com/harvest", Application.openedURLs.Last());
        // OK moves to the next packet. The second packet has no link, so its info button's parent
        // is hidden.
        news.okButton.OnPointerClick(null);
        Assert.Equal("WELCOME COMMANDER", news.titleLabel.text);
        Assert.False(news.infoButton.transform.parent.gameObject.activeSelf);
        // OK on the last packet closes the bulletin.
        news.okButton.OnPointerClick(null);
        Assert.False(Shown("BulletinMenu"));

        // Passing true asks for the news explicitly, which reopens the bulletin at its first
        // packet.
        news.RequestNews(true);
        Wait(0.5f);
        Assert.True(Shown("BulletinMenu"));
        // Skip closes at once from any packet, so the title still reads the first packet's.
        news.skipButton.OnPointerClick(null);
        Assert.False(Shown("BulletinMenu"));
        Assert.Equal("HARVEST EVENT", news.titleLabel.text);
    }

    [Fact]
    public void NewsFetchesByItselfAtMostOnceInTwoHours()
    {
        ToMenu();
        // Reaching the Menu has already fetched the news once and stamped the time.
        string fetched = PlayerPrefs.GetString("LastBulletinFetch");
        Assert.NotEqual("", fetched);
        TransitionManager.Instance.TransitionOut("Menu");
        Wait(3f);
        // Re-entering the Menu within the window leaves the stamp unchanged, so no second fetch
        // happened.
        Assert.Equal(fetched, PlayerPrefs.GetString("LastBulletinFetch"));

        // Moving the stamp back 2.5 hours puts it past the two-hour limit, so the next Menu entry
        // fetches again and restamps it close to now.
        PlayerPrefs.SetString("LastBulletinFetch", TimeTools.ConvertDateTimeToString(DateTime.Now.AddHours(-2.5)));
        TransitionManager.Instance.TransitionOut("Menu");
        Wait(3f);
        Assert.True((DateTime.Now - TimeTools.ConvertStringToDateTime(PlayerPrefs.GetString("LastBulletinFetch"))).TotalMinutes < 1);
    }

    [Fact]
    public void NewsWithNothingToShowSaysSoOnlyWhenAskedFor()
    {
        // An empty News array leaves nothing to show.
        WithTitleData(data => data["News"] = new JArray());
        ToMenu();
        // The automatic fetch at menu entry must not raise the no-news prompt.
        Assert.NotEqual(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.NoNews).GetStringDataByIndex(0), Prompt());
        BulletinManager.Instance.RequestNews(true);
        Wait(0.5f);
        // Only the explicit request reports no news, and the bulletin stays hidden.
        Assert.Equal(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.NoNews).GetStringDataByIndex(0), Prompt());
        Assert.False(Shown("BulletinMenu"));
    }

    // ---- special event

    [Fact]
    public void SpecialEventShowsItsLevelsAndItsShopSells()
    {
        ToMenu();
        Assert.Equal(SpecialEventStatus.Active, SpecialEventManager.Instance.State);
        Find<SpecialEventButton>().ShowSpecialEventMenu();
        Wait(0.5f);
        Assert.True(Shown("EventMenu"));
        List<SpecialEventEpisodeNode> nodes = All<SpecialEventEpisodeNode>();
        // Two episodes are listed, and only the first can be pressed.
        Assert.Equal(new[] { "EPISODE 1", "EPISODE 2" }, nodes.Select(n => n.episodeLabel.text));
        Assert.Equal(new[] { true, false }, nodes.Select(n => n.button.interactable));
        nodes[0].SelectLevel();
        // Selecting a node hands over the same level data object that the event manager holds, not
        // a copy.
        Assert.Same(SpecialEventManager.Instance.eventLevelDatas[0], EventCombatSetupManager.Instance.currentLevelData);

        // With 15 Lucky Stuff, the first card's purchase leaves 5, so its price is 10 and it pays
        // one Medal. The buy is counted against item index 0.
        LootDataManager.Instance.SaveNewLootData(Loot.LuckyStuff, 15);
        int medals = LootDataManager.Instance.GetLootQuantity(Loot.Medal);
        MenuEventManager.Instance.ShowMenu("EventShopMenu");
        List<Purchasable> cards = All<Purchasable>().Where(p => p.name.StartsWith("EventCard")).ToList();
        Assert.Equal(2, cards.Count);
        cards[0].TryToBuy();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.5f);
        Assert.Equal(5, LootDataManager.Instance.GetLootQuantity(Loot.LuckyStuff));
        Assert.Equal(medals + 1, LootDataManager.Instance.GetLootQuantity(Loot.Medal));
        Assert.Equal(1, PlayerDataManager.Instance.GetEventItemsPurchased(0));

        // The remaining 5 cannot cover the second card, so the purchase is refused, the stock
        // stays at 5 and item 1's count stays at 0.
        cards[1].TryToBuy();
        PurchaseMenuManager.Instance.Purchase();
        // Only the prompt's text up to its first '{' is compared, so whatever follows it may
        // differ.
        Assert.StartsWith(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoLoot).GetStringDataByIndex(0).Split('{')[0], Prompt());
        Assert.Equal(5, LootDataManager.Instance.GetLootQuantity(Loot.LuckyStuff));
        Assert.Equal(0, PlayerDataManager.Instance.GetEventItemsPurchased(1));

        // The first event level starts with its dialog.
        EventCombatSetupManager.Instance.LoadLevel();
        // Six seconds covers the load into the Game scene and the opening dialog's first line.
        Wait(6f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text.StartsWith("The event has begun"));
    }

    [Fact]
    public void SpecialEventPastItsEndOpensOnlyTheShop()
    {
        // An end date in the past puts the event in PostGame.
        WithTitleData(data => data["TitleData"]["SpecialEventData"]["endDate"] = "2020-01-01T00:00:00Z");
        ToMenu();
        Assert.Equal(SpecialEventStatus.PostGame, SpecialEventManager.Instance.State);
        Find<SpecialEventButton>().ShowSpecialEventMenu();
        Wait(0.5f);
        // In PostGame the event button opens the shop with both cards but lists no episodes.
        Assert.True(Find<EventShopManager>() != null);
        Assert.Equal(2, All<Purchasable>().Count(p => p.name.StartsWith("EventCard")));
        Assert.Empty(All<SpecialEventEpisodeNode>());
    }

    [Fact]
    public void SpecialEventForANewerAppAsksForAnUpdate()
    {
        // A minimum app version above the running one marks the event Outdated.
        WithTitleData(data => data["TitleData"]["SpecialEventData"]["minAppVersion"] = "9.0.0");
        ToMenu();
        Assert.Equal(SpecialEventStatus.Outdated, SpecialEventManager.Instance.State);
        Find<SpecialEventButton>().ShowSpecialEventMenu();
        Wait(0.5f);
        // The update prompt is compared only up to its first backslash and must appear within the
        // shown text; no episodes are listed.
        Assert.Contains(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UpdateApp).GetStringDataByIndex(0).Split('\\')[0], Prompt());
        Assert.Empty(All<SpecialEventEpisodeNode>());
    }

    [Fact]
    public void EventsLeftOutOfTheTitleDataStayOffWithoutAnError()
    {
        // All four event sections are removed from the title data at once.
        WithTitleData(data => { foreach (string key in new[] { "SpecialEventData", "DominationData", "SeasonalEventData", "MobBossEventData" }) ((JObject)data["TitleData"]).Remove(key); });
        ToMenu();
        Assert.Equal(SpecialEventStatus.Inactive, SpecialEventManager.Instance.State);
        Assert.Equal(SeasonalEventStatus.Inactive, SeasonalEventManager.Instance.state);
        // Missing sections must leave the events inactive without logging any exception.
        Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Exception"));
    }

    // ---- seasonal event

    [Fact]
    public void SeasonalEventDecoratesTheHub()
    {
        ToMenu();
        Assert.Equal(SeasonalEventStatus.Active, SeasonalEventManager.Instance.state);
        // An active seasonal event swaps the hub decoration sprite, turns on the menu effect and
        // enables the hidden pickup with Lucky Stuff as its loot.
        Assert.Equal("MainHub", Find<SeasonalEventDecoHandler>().decoImage.sprite.name);
        Assert.True(Find<MenuEffect>().effectRoot.activeSelf);
        Assert.Equal(Loot.LuckyStuff, HiddenStuffManager.loot);
        Assert.True(HiddenStuffManager.Instance.root.activeSelf);
    }

    [Fact]
    public void SeasonalEventForANewerAppLeavesTheHubPlain()
    {
        // A minimum version of 2.0.0 is enough to make this event Outdated, which leaves every
        // decoration off.
        WithTitleData(data => data["TitleData"]["SeasonalEventData"]["minAppVersion"] = "2.0.0");
        ToMenu();
        Assert.Equal(SeasonalEventStatus.Outdated, SeasonalEventManager.Instance.state);
        // The null-conditional covers a decoration image with no sprite at all.
        Assert.NotEqual("MainHub", Find<SeasonalEventDecoHandler>().decoImage.sprite?.name);
        Assert.False(Find<MenuEffect>().effectRoot.activeSelf);
        Assert.False(HiddenStuffManager.Instance.root.activeSelf);
    }

    // ---- mob boss event

    [Fact]
    public void MobBossMenuShowsTheTotalAndPlays()
    {
        ToMenu();
        Find<MobBossAccessManager>().GetMobBossLevel();
        Wait(0.5f);
        MobBossMenu menu = MobBossMenu.Instance;
        Assert.True(Shown("MobBossMenu"));
        // Totals and milestones are shown with thousands separators.
        Assert.Equal("6,000", menu.totalDamageLabel.text);
        Assert.Equal(new[] { "1,000", "5,000", "20,000" }, menu.prizeTiers.Select(t => t.milestoneLabel.text));
        // Play picks the endless mob boss level and hides the menu.
        menu.playButton.OnPointerClick(null);
        Assert.Equal(GamePlayType.MobBossEndless, EventCombatSetupManager.Instance.currentLevelData.gamePlayType);
        Assert.False(Shown("MobBossMenu"));
    }

    [Fact]
    public void MobBossPrizeTiersAreClaimedOnceAndOnlyWhenReached()
    {
        ToMenu(gold: 100);
        Find<MobBossAccessManager>().GetMobBossLevel();
        Wait(0.5f);
        List<PrizeTier> tiers = MobBossMenu.Instance.prizeTiers;
        // With a total of 6,000, the 1,000 and 5,000 tiers are reached and the 20,000 tier is not.
        Assert.Equal(new[] { true, true, false }, tiers.Select(t => t.claimButton.interactable));
        tiers[0].claimButton.OnPointerClick(null);
        Wait(0.5f);
        // Claiming the first tier pays 500 coins on top of the starting 100.
        Assert.Equal(600, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(new[] { true, false, false }, PlayerDataManager.Instance.GetClaimedPrizeTiers());
        Assert.False(tiers[0].claimButton.gameObject.activeSelf);
        // A second claim on the same tier and a claim on an unreached tier both change nothing, as
        // the unchanged gold and claim flags show.
        tiers[0].claimButton.OnPointerClick(null);
        tiers[2].claimButton.OnPointerClick(null);
        Wait(0.5f);
        Assert.Equal(600, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(new[] { true, false, false }, PlayerDataManager.Instance.GetClaimedPrizeTiers());

        // Reloading the Menu and reopening the event shows the claim was saved: tier 0's button
        // stays hidden while tiers 1 and 2 are shown.
        TransitionManager.Instance.TransitionOut("Menu");
        Wait(3f);
        Find<MobBossAccessManager>().GetMobBossLevel();
        Wait(0.5f);
        Assert.Equal(new[] { false, true, true }, MobBossMenu.Instance.prizeTiers.Select(t => t.claimButton.gameObject.activeSelf));
    }

    // ---- domination event

    [Fact]
    public void DominationShowsTheLeaderboardAndSetsUpTheEndlessLevel()
    {
        ToMenu();
        Assert.Equal(DominationStatus.Active, DominationEventManager.Instance.state);
        DominationButton button = Find<DominationButton>();
        // The status label is read by reflection because the test goes by field name.
        Assert.Equal("ONLINE", Text(button, "statusLabel"));
        button.ShowSpecialEventMenu();
        Wait(0.5f);
        Assert.True(Shown("LeaderboardMenu"));
        // The leaderboard text begins with the top entry as rank, name and score.
        Assert.StartsWith("1. Ace 4200", LeaderboardManager.Instance.leaderboardLabel.text);
        LeaderboardManager.Instance.PlayEndlessLevel();
        // The play button sets up the endless level held by the domination manager itself, not a
        // copy.
        Assert.Same(DominationEventManager.Instance.endlessLevelData, EventCombatSetupManager.Instance.currentLevelData);
        Assert.Equal(GamePlayType.DominationEndless, EventCombatSetupManager.Instance.currentLevelData.gamePlayType);
        // The first run opens with the domination tutorial: reading on during its second delay is held, and it ends cleanly.
        EventCombatSetupManager.Instance.LoadLevel();
        Wait(5.5f);
        // Three reads in a row during the tutorial must not advance past the held step or throw.
        for (int i = 0; i < 3; i++) DialogMenu.Instance.NextResponse();
        Wait(5f);
        Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Exception"));
    }

    [Fact]
    public void DominationBelowTheLevelIsClosed()
    {
        ToMenu(level: 5);
        // Level 5 is below the event's level, so the button is disabled.
        Assert.Equal(DominationStatus.NotEligible, DominationEventManager.Instance.state);
        Assert.False(Find<DominationButton>().button.interactable);
    }

    // ---- dominance shop

    /// <summary>Into a domination endless battle from the leaderboard's play button, with coins for the shop.</summary>
    DominanceShop ToDominationBattle(int coins)
    {
        ToMenu();
        Find<DominationButton>().ShowSpecialEventMenu();
        Wait(0.5f);
        LeaderboardManager.Instance.PlayEndlessLevel();
        EventCombatSetupManager.Instance.LoadLevel();
        Wait(4f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        // This checks the level the spawner actually loaded, not only the one that was selected.
        Assert.Equal(GamePlayType.DominationEndless, SpawnManager.Instance.levelData.gamePlayType);
        // Coins are adjusted by the given amount after the battle loads, so a test starts with
        // that many coins.
        DominanceManager.Instance.UpdateShiftyCoins(coins);
        // The coins button opens the shop on the player's turn.
        for (int i = 0; i < 60 && !PlayerController.Instance.isActiveAndReady; i++) Wait(0.25f);
        // The button is found by its object name in the scene.
        GameObject.Find("ShiftyButton").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        Assert.True(DominanceShop.Instance.isActive);
        return DominanceShop.Instance;
    }

    [Fact]
    public void DominanceShopSellsABonusAndEachBonusDoesItsEffect()
    {
        DominanceShop shop = ToDominationBattle(100);
        // A shifty block broken on its first turn pays its base of 17 to 20 coins.
        CombatCharacter shifty = All<CombatCharacter>().First(c => c.name == "ShiftyBlock" && c.gameObject.activeInHierarchy);
        // A hit of 1000 breaks the block in one blow on its first turn.
        shifty.TakeHit(new HitData { actionIntent = ActionIntent.DAMAGE, hitValue = 1000 });
        // The coins start at 100, so a payout of 17 to 20 leaves 117 to 120.
        Assert.InRange(DominanceManager.Instance.shiftyCoins, 117, 120);
        // Adding the negative difference brings the coins back to exactly 100 before buying.
        DominanceManager.Instance.UpdateShiftyCoins(100 - DominanceManager.Instance.shiftyCoins);
        DominanceShopItem item = All<DominanceShopItem>().First();
        item.Select();
        int cost = item.itemCost;
        // The first offer is priced at its bonus's base cost, indexed by the enum value.
        Assert.Equal(shop.bonusData.bonusBaseCost[(int)item.bonusItem], cost);
        shop.Purchase();
        Assert.Equal(100 - cost, DominanceManager.Instance.shiftyCoins);
        // Each purchase doubles the next price; a base cost of 10 would become 20.
        Assert.Equal(2 * cost, shop.bonusData.GetCost(item.bonusItem));
        // The dummy pod is left out of every per-pod check.
        List<CombatCharacter> pods = BattleTeamManager.Instance.warPods.FindAll(p => p.name != "DummyPod");
        int total = 0;
        int[] shots = null;
        // Each status check looks only at the first enemy.
        Func<StatusEffect, bool> enemyHas = effect => SpawnManager.Instance.enemyList[0].HasStatusEffect(effect);
        var effects = new Dictionary<Bonus, Func<bool>>
        {
            [Bonus.FullHeal] = () => HealthMeterManager.Instance.GetCurrentHealth() == total,
            [Bonus.ExtraShot] = () => pods.Select(p => p.combatData.shots - 1).SequenceEqual(shots),
            [Bonus.SuperTeam] = () => pods.All(p => p.combatData.energy == 100f),
            [Bonus.Shield] = () => pods.All(p => p.combatData.shieldPower == 100),
            [Bonus.ClearBlocks] = () => !All<Block>().Any(),
            [Bonus.HackAll] = () => enemyHas(StatusEffect.HACK),
            [Bonus.StunAll] = () => enemyHas(StatusEffect.STASIS),
            [Bonus.PanicAll] = () => enemyHas(StatusEffect.PANIC),
            [Bonus.DecayAll] = () => enemyHas(StatusEffect.DECAY),
            [Bonus.MaxHpUp] = () => HealthMeterManager.Instance.GetCurrentHealth() == total + shop.bonusData.maxHpUpValue,
        };
        // The bought one from the shop's activate button, then each other as it would run.
        foreach (Bonus bonus in effects.Keys.OrderBy(b => b != item.bonusItem))
        {
            // Before each bonus, the loop waits up to 80 × 0.25 = 20 seconds for the player's
            // turn. OrderBy on b != item.bonusItem sorts false before true, so the bought bonus
            // runs first.
            for (int i = 0; i < 80 && !PlayerController.Instance.isActiveAndReady; i++) Wait(0.25f);
            // Taking 50 health first makes the heal bonuses show their effect. total and shots are
            // captured after that, so each check compares against the state just before its bonus.
            if (bonus == Bonus.FullHeal || bonus == Bonus.MaxHpUp) HealthMeterManager.Instance.UpdateHealth(-50);
            total = HealthMeterManager.Instance.GetTotalHealth();
            shots = pods.Select(p => p.combatData.shots).ToArray();
            // Only the bought bonus goes through the shop's activate button; the others start the
            // same effect coroutine directly on the shop.
            if (bonus == item.bonusItem) shop.ActivateBonus(); else shop.StartCoroutine(DominanceManager.Instance.ExecuteBonusEffects(bonus));
            Assert.False(shop.isActive);
            Assert.False(Shown("DominanceShop"));
            Wait(3.5f);
            // The bonus name is the failure message, so a failing assert names the bonus that did
            // not take effect.
            Assert.True(effects[bonus](), bonus.ToString());
        }
    }

    [Fact]
    public void DominanceShopShortOfCoinsSellsNothing()
    {
        DominanceShop shop = ToDominationBattle(10);
        DominanceShopItem item = All<DominanceShopItem>().First();
        item.Select();
        shop.Purchase();
        // Ten coins fall short of any offer, so the purchase is refused with this prompt.
        Assert.Equal(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NotEnoughShiftyCoins).GetStringDataByIndex(0), Prompt());
        Assert.Equal(10, DominanceManager.Instance.shiftyCoins);
        // The coins and the bought count for that bonus stay untouched.
        Assert.Equal(0, shop.bonusPurchased[item.bonusItem]);
    }

    [Fact]
    public void DominanceShopOffersThreeBonusesAndExtraShotAtMostTwice()
    {
        DominanceShop shop = ToDominationBattle(0);
        // Recording ExtraShot as bought twice must remove it from every later roll.
        shop.bonusPurchased[Bonus.ExtraShot] = 2;
        for (int i = 0; i < 50; i++)
        {
            shop.GenerateNewItems();
            List<Bonus> offered = All<DominanceShopItem>().Select(it => it.bonusItem).ToList();
            // Fifty regenerations each must offer three different bonuses.
            Assert.Equal(3, offered.Distinct().Count());
            Assert.DoesNotContain(Bonus.ExtraShot, offered);
        }
    }

    // ---- enigmatron

    [Fact]
    public void EnigmatronRollsACardForCoins()
    {
        ToMenu(gold: 600);
        Find<EnigmatronButton>().ShowEnigmatron();
        Assert.True(Shown("EnigmatronMenu"));
        List<EnigmaCard> cards = All<EnigmaCard>();
        // The five chances add up to 100.
        Assert.Equal(new[] { 40f, 40f, 2f, 8f, 10f }, cards.Select(c => c.itemChance));
        Assert.Equal(new[] { RewardType.LOOT, RewardType.LOOT, RewardType.HERO, RewardType.CRYSTAL, RewardType.LOOT }, cards.Select(c => c.item.rewardType));
        int crystals = PlayerDataManager.Instance.GetPlayerCrystal();
        int medals = LootDataManager.Instance.GetLootQuantity(Loot.Medal);
        Find<Enigmatron>().RollEnigmatron();
        Wait(0.5f);
        // A roll costs 500, so 600 coins leave 100.
        Assert.Equal(100, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(1, PlayerDataManager.Instance.GetEnigmatronRolled());
        // Any of the card rewards counts as proof the roll paid out, since which card wins is
        // random.
        Assert.True(PlayerDataManager.Instance.GetPlayerCrystal() > crystals || LootDataManager.Instance.GetLootQuantity(Loot.Medal) > medals
            || cards.Any(c => c.item.rewardType == RewardType.LOOT && c.item.loot != Loot.Medal && LootDataManager.Instance.GetLootQuantity(c.item.loot) > 0)
            || CharacterDataManager.Instance.HasCharacter(cards[2].item.heroName.ToString()));
        // The quantities are read from the cards after the roll.
        Assert.Equal(new[] { 5, 5, 2, 20, 2 }, All<EnigmaCard>().Select(c => c.item.quantity));

        Find<Enigmatron>().ShowInfo();
        Assert.Equal(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.MysteryBoxInfo).GetStringDataByIndex(0), Prompt());
    }

    [Fact]
    public void EnigmatronShortOfCoinsDoesNotRoll()
    {
        ToMenu(gold: 499);
        Find<EnigmatronButton>().ShowEnigmatron();
        Enigmatron enigmatron = Find<Enigmatron>();
        // 499 is one coin short of the 500 roll price, so the machine is not rollable and a roll
        // changes nothing.
        Assert.False(enigmatron.isRollable);
        enigmatron.RollEnigmatron();
        Assert.Equal(499, PlayerDataManager.Instance.GetPlayerGold());
        Assert.Equal(0, PlayerDataManager.Instance.GetEnigmatronRolled());
    }

    [Fact]
    public void EnigmatronRenewsItsCardsAfterADay()
    {
        ToMenu(gold: 5000);
        Find<EnigmatronButton>().ShowEnigmatron();
        Find<Enigmatron>().RollEnigmatron();
        Assert.False(Find<Enigmatron>().hasNewItems);
        // Moving the saved event 25 hours back puts it more than a day old, which marks the cards
        // as due for renewal.
        PlayerDataManager.Instance.SaveEnigmatronEvent(UnbiasedTime.Instance.Now().AddHours(-25));
        Assert.True(Find<Enigmatron>().hasNewItems);
        // Reopening renews them, resets the roll count to 0 and clears the flag.
        Find<EnigmatronButton>().ShowEnigmatron();
        Assert.Equal(0, PlayerDataManager.Instance.GetEnigmatronRolled());
        Assert.Equal(new[] { 40f, 40f, 2f, 8f, 10f }, All<EnigmaCard>().Select(c => c.itemChance));
        Assert.False(Find<Enigmatron>().hasNewItems);
    }

    [Fact]
    public void EnigmatronDrawsCardsByTheirChances()
    {
        // A million coins covers 500 rolls at 500 each, 250,000 in all.
        ToMenu(gold: 1000000);
        Enigmatron enigmatron = Find<Enigmatron>();
        Dictionary<string, int> draws = new Dictionary<string, int>();
        for (int i = 0; i < 500; i++)
        {
            // Aging the saved event before each pass makes every reopen renew the cards, so each
            // roll draws from the full set.
            PlayerDataManager.Instance.SaveEnigmatronEvent(UnbiasedTime.Instance.Now().AddHours(-25));
            enigmatron.ShowEnigmatron();
            enigmatron.RollEnigmatron();
            // The draw is read from the last message containing "Awarded ".
            string drawn = Debug.messages.Last(m => m.Contains("Awarded "));
            draws[drawn] = draws.TryGetValue(drawn, out int n) ? n + 1 : 1;
        }
        // The ranges sit around 500 times the chances: 80% of 500 is 400 for 350–450, 10% gives 50
        // for 25–80, 8% gives 40 for 18–65 and 2% gives 10 for 1–25.
        Assert.InRange(Count(draws, "Awarded LOOTx3"), 350, 450);
        Assert.InRange(Count(draws, "Awarded LOOTx1"), 25, 80);
        Assert.InRange(Count(draws, "Awarded CRYSTALx10"), 18, 65);
        Assert.InRange(Count(draws, "Awarded HEROx1"), 1, 25);
    }

    /// <summary>
    /// Counts sum over every message key ending in the suffix, whatever text comes before it.
    /// </summary>
    static int Count(Dictionary<string, int> draws, string suffix) { return draws.Where(p => p.Key.EndsWith(suffix)).Sum(p => p.Value); }

    // ---- card odds

    [Fact]
    public void CardOddsListEachCardWithinItsRarity()
    {
        ToMenu();
        List<ProbabilityEntry> entries = All<ProbabilityEntry>();
        // There is one entry for every card across the four rarity lists.
        Assert.Equal(GameSettings.commonCards.Count + GameSettings.rareCards.Count + GameSettings.epicCards.Count + GameSettings.legendaryCards.Count, entries.Count);
        Assert.Equal(new[] { "BUDDY", "COMMON", "14.29%" }, new[] { "heroNameLabel", "rarityLabel", "percentageLabel" }.Select(f => Text(entries[0], f)));
        // This entry is taken fourth from the end of the list.
        Assert.Equal(new[] { "KURT", "LEGENDARY", "25.00%" }, new[] { "heroNameLabel", "rarityLabel", "percentageLabel" }.Select(f => Text(entries[entries.Count - 4], f)));
    }
}
