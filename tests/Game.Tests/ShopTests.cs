/*
 * Drives the Menu scene's shop and reward features: crystal, coin and loot purchases, daily card
 * shops, chests, real-money items, special offers, daily and periodic rewards, the reward menu,
 * daily tasks and the fortune wheel. Each test seeds player data through PlayerDataManager and
 * other singletons, presses buttons or calls manager methods directly, and answers confirm prompts
 * through GenericPromptManager. It then compares resources before and after. Field reads private
 * members by reflection where a check needs hidden state, and HeroCards totals all owned hero
 * cards so that rewards of unpredictable heroes still show up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Shop, real-money items, special offer, daily cards, daily and timed rewards, reward menu, tasks, fortune wheel.</summary>
public class ShopTests : GameTest
{
    // ---- Getting there

    static PlayerDataManager Player { get { return PlayerDataManager.Instance; } }

    /// <summary>Today's hero cards, drawn already: Buddy, Hurg and Scorch.</summary>
    static void DrawnDailyHeroes()
    {
        // The draw is saved with an event time of now, so it counts as today's draw.
        Player.SetDailyCards(new List<string> { "Buddy", "Hurg", "Scorch" }, DailyShopType.Hero);
        Player.SaveDailyShopEvent(DateTime.Now, DailyShopType.Hero);
    }

    static T Field<T>(object target, string name)
    {
        // Looks the field up on the runtime type, public or not. A wrong name makes GetField
        // return null and the call throw; a wrong T fails the cast.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Sums the owned cards of every hero in the four rarity lists, giving one number that rises
    /// when any hero card is granted.
    /// </summary>
    static int HeroCards() { return GameSettings.commonCards.Concat(GameSettings.rareCards).Concat(GameSettings.epicCards).Concat(GameSettings.legendaryCards).Sum(h => CharacterDataManager.Instance.GetCharacterQuantity(h.ToString())); }

    // ---- The jobs

    [Fact]
    public void CoinPackBoughtWithCrystalsThroughThePurchaseMenu()
    {
        // Coin pack 0 is bought through the purchase menu, which opens on TryToBuy and closes
        // after Purchase. The purchase takes coinShopCosts[0] crystals and adds coinShopAmount[0]
        // gold.
        EnterMenu();
        int gold = Player.GetPlayerGold(), crystals = Player.GetPlayerCrystal();

        Find<Purchasable>("CoinItem0").TryToBuy();
        Assert.True(Shown("PurchaseMenu"));
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);
        Assert.False(Shown("PurchaseMenu"));

        Assert.Equal(crystals - GameSettings.coinShopCosts[0], Player.GetPlayerCrystal());
        Assert.Equal(gold + GameSettings.coinShopAmount[0], Player.GetPlayerGold());
    }

    /// <summary>
    /// One press of the bulk counter makes the order two cards. The first costs
    /// commonCardCostList[0] and the second commonCardCostList[1], and both count toward today's
    /// two common purchases.
    /// </summary>
    [Fact]
    public void BulkCounterBuysSeveralDailyCardsAtTheirRisingCosts()
    {
        EnterMenu(DrawnDailyHeroes);
        Purchasable card = Find<Purchasable>("DailyHeroCard0");
        string hero = card.heroName;
        int gold = Player.GetPlayerGold(), cards = CharacterDataManager.Instance.GetCharacterQuantity(hero);

        card.TryToBuy();
        PurchaseMenuManager.Instance.AddBulkCounter();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);

        int cost = GameSettings.commonCardCostList[0] + GameSettings.commonCardCostList[1];
        Assert.Equal(gold - cost, Player.GetPlayerGold());
        Assert.Equal(cards + 2, CharacterDataManager.Instance.GetCharacterQuantity(hero));
        Assert.Equal(2, Player.GetDailyCardsPurchased(Rarity.COMMON, DailyShopType.Hero));
    }

    [Fact]
    public void FreeChestClaimedOnceItsTimeHasCome()
    {
        // The rare chest's free claim was last taken 25 hours ago, so TryToBuy grants cards
        // without spending crystals and resets the claim time to about now.
        EnterMenu(() => Player.SaveFreeChestEvent(Rarity.RARE, DateTime.Now.AddHours(-25)));
        int crystals = Player.GetPlayerCrystal(), cards = HeroCards();

        Find<Purchasable>("ChestItem1").TryToBuy();
        Wait(1.5f);

        Assert.Equal(crystals, Player.GetPlayerCrystal());
        Assert.True(HeroCards() > cards);
        Assert.True((DateTime.Now - Player.GetLastFreeChestEvent(Rarity.RARE)).TotalMinutes < 1);
    }

    [Fact]
    public void StoreItemsGrantNothingWhileUnpaid()
    {
        // The welcome dialog begins the starter pack (its trigger listens a second after the start).
        EnterMenu(() => { Player.SavePlayerProgress(4, false); Player.ResetTrigger(); Wait(1f); });
        Assert.True(Shown("StarterPackMenu"));
        int crystals = Player.GetPlayerCrystal(), gold = Player.GetPlayerGold();

        GameObject.Find("CrystalItem5").GetComponent<Button>().onClick.Invoke();
        GameObject.Find("StarterPack").GetComponent<Button>().onClick.Invoke();
        GameObject.Find("PodBankPurchaser").GetComponent<Button>().onClick.Invoke();
        Wait(0.5f);

        Assert.Equal(crystals, Player.GetPlayerCrystal());
        Assert.Equal(gold, Player.GetPlayerGold());
        Assert.True(Player.GetPromoBegan());
        Assert.Equal("PurchasingUnavailable", GenericPromptManager.Instance.bodyText.text);
    }

    [Fact]
    public void SpecialOfferShownFromGameConfig()
    {
        EnterMenu(() => Player.SavePlayerProgress(5, false));
        Wait(1f);
        // The offer fields are written to the player's read-only data on PlayFab before the game
        // config is fetched again. Offer 2 then shows with its "Vicky bundle" title, offer 1 stays
        // hidden, and the timer text contains " 2d ".
        string id = PlayFabManager.Instance.playerID;
        PlayFabServer.UpdateUserReadOnlyData(id, "SpecialOffer", "2");
        PlayFabServer.UpdateUserReadOnlyData(id, "SpecialOfferPurchased", "0");
        PlayFabServer.UpdateUserReadOnlyData(id, "SpecialOfferStartDate", DateTime.Now.ToString("s"));

        GameConfig.Instance.GetGameConfig();
        Wait(0.2f);

        SpecialOfferManager offer = UnityEngine.Object.FindObjectOfType<SpecialOfferManager>();
        Assert.True(offer.specialOfferGroup.activeSelf);
        Assert.True(offer.specialOffers[2].activeSelf);
        Assert.False(offer.specialOffers[1].activeSelf);
        Assert.Contains(" 2d ", offer.timerLabel.text);
        Assert.Equal("Vicky bundle", offer.specialOffers[2].GetComponent<BundlePurchaser>().titleLabel.text);
    }

    [Fact]
    public void DailyCardShopRefreshesByAdThenByCrystals()
    {
        // The first refresh of the daily hero shop is by ad; after it the crystal button appears.
        // The second refresh costs dailyCardsRefreshCost[1], index 1 because one refresh is
        // already counted.
        EnterMenu();
        DailyCardsManager shop = Find<DailyCardsManager>("DailyHeroShop");
        int crystals = Player.GetPlayerCrystal();
        Assert.True(Field<Button>(shop, "adRefreshButton").gameObject.activeSelf);

        Field<Button>(shop, "adRefreshButton").onClick.Invoke();
        Wait(0.2f);
        Assert.Equal(1, Player.GetDailyCardRefreshes(DailyShopType.Hero));
        Assert.True(Field<Button>(shop, "crystalRefreshButton").gameObject.activeSelf);

        Field<Button>(shop, "crystalRefreshButton").onClick.Invoke();
        GenericPromptManager.Instance.RespondYes();
        Wait(0.2f);
        Assert.Equal(crystals - GameSettings.dailyCardsRefreshCost[1], Player.GetPlayerCrystal());
        Assert.Equal(2, Player.GetDailyCardRefreshes(DailyShopType.Hero));
    }

    [Fact]
    public void DailyLoginRewardClaimedOnceADay()
    {
        // Day one's login reward is claimable and its first entry is coins. Claiming adds that
        // quantity to gold, counts one claim and makes the reward unclaimable.
        EnterMenu();
        DailyRewardsManager daily = UnityEngine.Object.FindObjectOfType<DailyRewardsManager>();
        Assert.True(daily.isClaimable);
        Reward first = Player.GetDailyRewardsData()[0];
        int gold = Player.GetPlayerGold();

        daily.ClaimRewards();
        Wait(1.2f);

        Assert.Equal(RewardType.COIN, first.rewardType);
        Assert.Equal(gold + first.quantity, Player.GetPlayerGold());
        Assert.Equal(1, Player.GetDailyRewardsClaimed());
        Assert.False(daily.isClaimable);
    }

    [Fact]
    public void ThreeHourGiftGrantsARewardThenWaits()
    {
        // The periodic gift was last taken four hours ago, so it is claimable. Its content is not
        // fixed, so the check only needs gold, crystals and hero cards together to grow and the
        // timer to restart at about now.
        EnterMenu(() => Player.SavePeriodicRewardEvent(DateTime.Now.AddHours(-4)));
        Wait(0.5f);
        PeriodicRewards gift = UnityEngine.Object.FindObjectOfType<PeriodicRewards>();
        Assert.True(gift.isClaimable);
        int before = Player.GetPlayerGold() + Player.GetPlayerCrystal() + HeroCards();

        gift.ClaimRewards();
        Wait(0.3f);

        Assert.True(Player.GetPlayerGold() + Player.GetPlayerCrystal() + HeroCards() > before);
        Assert.False(gift.isClaimable);
        Assert.True((DateTime.Now - Player.GetLastPeriodicRewardEvent()).TotalMinutes < 1);
    }

    [Fact]
    public void RewardMenuRevealsDoublesByAdAndCloses()
    {
        EnterMenu();
        RewardManager menu = RewardManager.Instance;
        int gold = Player.GetPlayerGold();

        // After SpeedUpReward reveals the card, the 100 coins are already added. The ad button
        // doubles them to 200 in all and counts one doubler use. Closing the menu reports
        // OnClaimRewards and hides the menu.
        menu.InitializeAndSaveRewards(new List<Reward> { new Reward(RewardType.COIN, 100) }, Rarity.COMMON, false);
        menu.ShowRewardMenu(false, false, true);
        menu.SpeedUpReward();
        Wait(0.5f);
        Assert.True(Field<List<RewardCard>>(menu, "rewardCards")[0].gameObject.activeSelf);
        Assert.Equal(gold + 100, Player.GetPlayerGold());
        Assert.True(menu.rewardDoublerRoot.activeSelf);

        menu.adButton.button.onClick.Invoke();
        Wait(0.5f);
        Assert.Equal(gold + 200, Player.GetPlayerGold());
        Assert.Equal(1, Player.GetRewardDoublerUsed());

        bool claimed = false;
        PlayerActionTracker.PlayerActionDel onAction = (action, param) => claimed |= action == PlayerAction.OnClaimRewards;
        // The handler only sets the flag, and it is removed before the assertions so the static
        // event does not keep it.
        PlayerActionTracker.OnPlayerAction += onAction;
        Assert.True(Shown("RewardManager"));
        menu.CloseMenu();
        PlayerActionTracker.OnPlayerAction -= onAction;
        Assert.True(claimed);
        Assert.False(Shown("RewardManager"));
    }

    [Fact]
    public void DailyTaskProgressesFromPlayAndIsClaimed()
    {
        // Reporting OnEnemyDestroyed as many times as the kill task requires completes it, and the
        // task card's claim button appears. Claiming pays normalTaskCoinReward, marks the task
        // claimed and moves the task at index 3 to a progress of 1.
        EnterMenu(() => DailyTaskManager.Instance.SaveDailyTaskEvent(DateTime.Now));
        int kill = DailyTaskManager.Instance.taskList.IndexOf(DailyTask.KillEnemies);
        int required = DailyTaskManager.Instance.GetDailyTaskRequirements()[kill];
        int gold = Player.GetPlayerGold();

        for (int i = 0; i < required; i++) PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEnemyDestroyed);
        Assert.Equal(required, DailyTaskManager.Instance.GetDailyTaskProgress(kill));

        DailyTaskMenu.Instance.ShowDailyTaskMenu();
        Assert.True(Shown("DailyTaskMenu"));
        DailyTaskCard card = Field<List<DailyTaskCard>>(DailyTaskMenu.Instance, "taskCards")[kill];
        Assert.True(Field<GameObject>(card, "claimButtonRoot").activeSelf);
        card.ClaimReward();
        Wait(0.3f);

        Assert.True(DailyTaskManager.Instance.GetDailyTaskClaimStates()[kill]);
        Assert.Equal(gold + GameSettings.normalTaskCoinReward, Player.GetPlayerGold());
        Assert.Equal(1, DailyTaskManager.Instance.GetDailyTaskProgress(3));
    }

    [Fact]
    public void FortuneWheelSpinsRewardsAndSpinsAgainByAd()
    {
        EnterMenu();
        ResourcesManager.Instance.LoadResource("FortuneWheel");
        FortuneWheelManager wheel = FortuneWheelManager.Instance;
        List<int> landed = new List<int>();
        wheel.fortuneWheel.OnEndedSpin += landed.Add;
        // The variation index from PlayerPrefs selects the wheel's reward list, so the landed slot
        // index picks the expected reward. After the first spin the free-spin flag reads true; the
        // ad spin lands a second time and clears it.
        int variation = PlayerPrefs.GetInt("FortuneWheelVariationIndex");

        wheel.ShowFortuneWheelMenu();
        Assert.True(Shown("FortuneWheelMenu"));
        Assert.True(wheel.claimButton.interactable);
        wheel.claimButton.onClick.Invoke();
        Wait(4f);

        Assert.Single(landed);
        Reward reward = wheel.rewardVariations[variation].rewards[landed[0]];
        Assert.Equal(reward.quantity, Field<List<Reward>>(RewardManager.Instance, "rewards")[0].quantity);
        Assert.False(wheel.claimButton.interactable);
        Assert.True(Player.GetFortuneWheelFreeSpinActive());

        wheel.adButton.onClick.Invoke();
        Wait(4f);
        Assert.Equal(2, landed.Count);
        Assert.False(Player.GetFortuneWheelFreeSpinActive());
    }

    // ---- The rules they rest on

    [Fact]
    public void PurchaseRefusedWhenShortOfCoinsSpendsNothing()
    {
        // With 150 gold, the order for two common hero cards is refused as a whole. Gold and card
        // count stay the same, and the prompt shows the NoCoin text in the current language.
        EnterMenu(() => { DrawnDailyHeroes(); Player.SavePlayerGold(150, true); });
        Purchasable card = Find<Purchasable>("DailyHeroCard0");
        int cards = CharacterDataManager.Instance.GetCharacterQuantity(card.heroName);

        card.TryToBuy();
        PurchaseMenuManager.Instance.AddBulkCounter();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);

        Assert.Equal(150, Player.GetPlayerGold());
        Assert.Equal(cards, CharacterDataManager.Instance.GetCharacterQuantity(card.heroName));
        Assert.Equal(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoCoin).GetStringDataByIndex(GameManager.language), GenericPromptManager.Instance.bodyText.text);
    }

    [Fact]
    public void LootPricedItemPaidInLootOrRefused()
    {
        EnterMenu();
        Purchasable item = Find<Purchasable>("DailyLootCard0");
        // The loot card is reinitialised as one medal priced at 5 StickyStuff with no purchase
        // limit. The first purchase grants nothing; after 7 StickyStuff are added, the next grants
        // one medal and leaves 7 - 5 = 2.
        item.InitializeFromData(new PurchasableData
        {
            purchaseType = PurchaseType.Loot, loot = Loot.Medal, lootQuantity = 1, purchaseLimit = PurchaseLimit.Infinite,
            currency = Currency.LOOT, lootCurrency = Loot.StickyStuff, cost = 5
        }, 0);
        int medals = LootDataManager.Instance.GetLootQuantity(Loot.Medal);

        item.TryToBuy();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);
        Assert.Equal(medals, LootDataManager.Instance.GetLootQuantity(Loot.Medal));

        LootDataManager.Instance.SaveNewLootData(Loot.StickyStuff, 7);
        item.TryToBuy();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);
        Assert.Equal(medals + 1, LootDataManager.Instance.GetLootQuantity(Loot.Medal));
        Assert.Equal(2, LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff));
    }

    [Fact]
    public void DailyCardsSellOutThenRefreshAfterADay()
    {
        EnterMenu();
        Purchasable card = Find<Purchasable>("DailyLootCard2");
        Player.SavePlayerGold(100000, true);
        // Buying the third daily loot card once per entry in epicLootCostList sells it out, after
        // which TryToBuy shows NoItems and spends nothing. Moving the shop event 25 hours back and
        // reloading Menu starts a new day: purchases and refreshes return to 0 and the event is
        // dated today.
        for (int i = 0; i < GameSettings.epicLootCostList.Count; i++)
        {
            card.TryToBuy();
            PurchaseMenuManager.Instance.Purchase();
        }
        Wait(0.2f);
        int gold = Player.GetPlayerGold();
        card.TryToBuy();
        Assert.Equal(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoItems).GetStringDataByIndex(GameManager.language), GenericPromptManager.Instance.bodyText.text);
        Assert.Equal(gold, Player.GetPlayerGold());

        Player.SaveDailyShopEvent(DateTime.Now.AddHours(-25), DailyShopType.Loot);
        Player.SetDailyCardRefreshes(1, Operation.Overwrite, DailyShopType.Loot);
        SceneManager.LoadScene("Menu");
        Wait(0.5f);
        Assert.Equal(0, Player.GetDailyCardsPurchased(Rarity.EPIC, DailyShopType.Loot));
        Assert.Equal(0, Player.GetDailyCardRefreshes(DailyShopType.Loot));
        Assert.Equal(DateTime.Today, Player.GetLastDailyCardsEvent(DailyShopType.Loot).Date);
    }

    [Fact]
    public void FreeChestNotYetDueOpensThePaidPurchase()
    {
        // With no free claim due, tapping the chest grants nothing and opens the purchase menu for
        // it; the check reads the chest from the menu's private field p.
        EnterMenu();
        int cards = HeroCards();

        Find<Purchasable>("ChestItem1").TryToBuy();
        Wait(0.3f);

        Assert.Equal(cards, HeroCards());
        Assert.Same(Find<Purchasable>("ChestItem1"), Field<Purchasable>(PurchaseMenuManager.Instance, "p"));
    }

    [Fact]
    public void StoreSayingPaidStillGrantsNothingWithoutAValidReceipt()
    {
        EnterMenu(() => Player.SavePromoBegan(true));
        int crystals = Player.GetPlayerCrystal(), gold = Player.GetPlayerGold();
        // Store.Pay reports success for any id here and is reset in finally, so later tests are
        // unaffected. The crystal, starter pack, pod bank and special offer buttons still grant
        // nothing, PodBank stays at level 0, and the prompt shows SomethingWrong.
        UnityEngine.Purchasing.Store.Pay = id => true;
        try
        {
            GameObject.Find("CrystalItem0").GetComponent<Button>().onClick.Invoke();
            GameObject.Find("StarterPack").GetComponent<Button>().onClick.Invoke();
            GameObject.Find("PodBankPurchaser").GetComponent<Button>().onClick.Invoke();
            UnityEngine.Object.FindObjectOfType<SpecialOfferManager>().specialOffers[1].GetComponent<Button>().onClick.Invoke();
            Wait(0.5f);
        }
        finally { UnityEngine.Purchasing.Store.Pay = null; }

        Assert.Equal(crystals, Player.GetPlayerCrystal());
        Assert.Equal(gold, Player.GetPlayerGold());
        Assert.True(Player.GetPromoBegan());
        Assert.Equal(0, ArtifactDataManager.Instance.GetArtifactLevel((int)Artifacts.PodBank));
        Assert.Equal(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.SomethingWrong).GetStringDataByIndex(GameManager.language), GenericPromptManager.Instance.bodyText.text);
    }

    [Fact]
    public void RewardDoublerWaitsOnceItsDailyUsesAreSpent()
    {
        // Today's doubler uses are already at maxRewardDoublerUsage, so the menu shows the wait
        // root instead of the ad button.
        EnterMenu(() =>
        {
            Player.SetRewardDoublerRefreshDate(DateTime.Now);
            Player.SetRewardDoublerUsed(GameSettings.maxRewardDoublerUsage, Operation.Overwrite);
        });
        RewardManager menu = RewardManager.Instance;

        menu.InitializeAndSaveRewards(new List<Reward> { new Reward(RewardType.COIN, 100) }, Rarity.COMMON, true);
        menu.ShowRewardMenu(false, false, true);
        Wait(0.5f);

        Assert.True(menu.adDoublerWaitRoot.activeSelf);
        Assert.False(menu.adButton.gameObject.activeSelf);
    }

    [Fact]
    public void ChestDrawsDistinctReleasedHeroesInTheRarityMix()
    {
        // An epic chest yields four distinct released heroes: three rare ones that split
        // epicChestRewards[1] equally, and one epic one with epicChestRewards[2].
        EnterMenu();
        Player.SaveChestsPurchased();
        List<Reward> rewards = RewardManager.Instance.GenerateChestReward(Rarity.EPIC);

        Assert.Equal(4, rewards.Count);
        Assert.Equal(rewards.Count, rewards.Select(r => r.heroName).Distinct().Count());
        Assert.Equal(3, rewards.Count(r => GameSettings.rareCards.Contains(r.heroName) && r.quantity == GameSettings.epicChestRewards[1] / 3));
        Assert.Equal(1, rewards.Count(r => GameSettings.epicCards.Contains(r.heroName) && r.quantity == GameSettings.epicChestRewards[2]));
        Assert.All(rewards, r => Assert.True(CharacterDataUtility.Instance.isReleased(r.heroName.ToString())));
    }

    [Fact]
    public void FortuneWheelWaitsOutItsCooldown()
    {
        // With the last spin an hour ago, just under hoursBetweenSpins - 1 hours remain. The
        // whole-hour part on the claim button is therefore hoursBetweenSpins - 2, written with two
        // digits.
        EnterMenu(() => Player.SaveFortuneWheelEvent(DateTime.Now.AddHours(-1)));
        ResourcesManager.Instance.LoadResource("FortuneWheel");

        FortuneWheelManager.Instance.ShowFortuneWheelMenu();

        Assert.False(FortuneWheelManager.Instance.claimButton.interactable);
        Assert.StartsWith((GameSettings.hoursBetweenSpins - 2).ToString("00"), FortuneWheelManager.Instance.claimButtonText.text);
    }
}
