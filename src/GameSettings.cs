/*
 * The game's balancing values in one place: stamina, prices, rewards, card and loot pools, the
 * progress gates of features, event switches and the store page. They are static, so any script
 * reads GameSettings.maxStamina without a reference; the component on the systems object gives
 * Instance, applies the saved power-save frame rate and changes it with SetFrameRate.
 */
using System;
using System.Collections.Generic;
using Google2u;
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    private static GameSettings _instance;
    public static GameSettings Instance { get { return _instance; } }

    // --- Build ---
    // Compared with the includeVersion/excludeVersion lists of news packets.
    public static string versionCode = "1.0.0";
    public static string googleStorePage = "market://details?id=" + Application.identifier;
    public static bool useTestAds = false;
    public static bool chinaLocalization = false;

    // --- Stamina ---
    public static int maxStamina = 30;
    public static int secondsPerStaminaGain = 300;
    public static int staminaRefillCrystalCost = 1;             // per missing point
    public static int maxSpecialStamina = 10;
    public static int secondsPerSpecialStaminaGain = 1800;
    public static int specialStaminaRefillCrystalCost = 5;      // per missing point

    // --- Hero cards ---
    // A hero's rarity is the pool that lists it (CharacterDataUtility.GetCharacterRarity).
    public static List<CharacterNameDB.rowIds> commonCards = new List<CharacterNameDB.rowIds>
    {
        CharacterNameDB.rowIds.Buddy, CharacterNameDB.rowIds.Chloe, CharacterNameDB.rowIds.Sparky,
        CharacterNameDB.rowIds.Boaris, CharacterNameDB.rowIds.Cluck, CharacterNameDB.rowIds.Bubbles,
        CharacterNameDB.rowIds.Aura
    };
    public static List<CharacterNameDB.rowIds> rareCards = new List<CharacterNameDB.rowIds>
    {
        CharacterNameDB.rowIds.Fury, CharacterNameDB.rowIds.Hurg, CharacterNameDB.rowIds.Lucy,
        CharacterNameDB.rowIds.Scorch, CharacterNameDB.rowIds.Quad, CharacterNameDB.rowIds.Scratch
    };
    public static List<CharacterNameDB.rowIds> epicCards = new List<CharacterNameDB.rowIds>
    {
        CharacterNameDB.rowIds.Steambot, CharacterNameDB.rowIds.VirtuOS, CharacterNameDB.rowIds.Flubbs,
        CharacterNameDB.rowIds.Shade, CharacterNameDB.rowIds.MIDI, CharacterNameDB.rowIds.Duane
    };
    public static List<CharacterNameDB.rowIds> legendaryCards = new List<CharacterNameDB.rowIds>
    {
        CharacterNameDB.rowIds.Kurt, CharacterNameDB.rowIds.Ziggee, CharacterNameDB.rowIds.Vicky,
        CharacterNameDB.rowIds.Duke
    };
    // A hero whose cards stay out of every draw until the server clock reaches heroReleaseDate;
    // empty: every hero is out.
    public static string unreleasedHeroName = "";
    public static DateTime heroReleaseDate = default(DateTime);
    // Cards of a hero at full progress that make one medal.
    public static int cardsToMedalCost = 10;
    public static int commonMedalClaim = 1;
    public static int rareMedalClaim = 2;
    public static int epicMedalClaim = 3;
    public static int legendaryMedalClaim = 5;

    // --- Loot ---
    public static List<Loot> commonLoot = new List<Loot>
    {
        Loot.StickyStuff, Loot.SpikyStuff, Loot.SpringyStuff, Loot.MetalStuff, Loot.IckyStuff,
        Loot.LiquidStuff, Loot.PlantStuff, Loot.SlimyStuff, Loot.StinkyStuff, Loot.StringyStuff
    };
    public static List<Loot> rareLoot = new List<Loot>
    {
        Loot.BrainyStuff, Loot.ColdStuff, Loot.ComputerStuff, Loot.CreepyStuff, Loot.FluffyStuff,
        Loot.GlowyStuff, Loot.HeartyStuff, Loot.HeavyStuff, Loot.HotStuff, Loot.PixellyStuff
    };
    public static List<Loot> epicLoot = new List<Loot>
    {
        Loot.AwesomeStuff, Loot.DangerousStuff, Loot.FusionStuff, Loot.GoldStuff, Loot.PortalStuff,
        Loot.ShinyStuff, Loot.SilverStuff
    };
    // The rare loot the enigmatron rolls from; it draws two different ones.
    public static List<Loot> enigmatronLootPool = new List<Loot>(rareLoot);

    // --- Chests ---
    public static int commonChestCost = 30;
    public static int rareChestCost = 100;
    public static int epicChestCost = 300;
    public static int legendaryChestCost = 800;
    // Cards per rarity tier (common, rare, epic, legendary), shared evenly by the heroes the chest
    // draws from that tier: a common chest draws 4 commons, a rare one 4 commons and 2 rares, an
    // epic one 3 rares and 1 epic, a legendary one 2 epics and 1 legendary (RewardManager).
    public static List<int> commonChestRewards = new List<int> { 20, 0, 0, 0 };
    public static List<int> rareChestRewards = new List<int> { 8, 12, 0, 0 };
    public static List<int> epicChestRewards = new List<int> { 0, 60, 10, 0 };
    public static List<int> legendaryChestRewards = new List<int> { 0, 0, 40, 5 };

    // --- Shop ---
    // Indexed by the coin and crystal offer (HexCoinGraphic, HexCrystalGraphic).
    public static int[] coinShopAmount = { 1000, 5500, 12000 };
    public static int[] coinShopCosts = { 10, 50, 100 };
    public static int[] crystalShopAmount = { 60, 330, 700, 1500, 4000, 9000 };
    // Daily shop: the price of the 1st, 2nd, ... purchase of the day; the count caps the purchases.
    public static List<int> commonCardCostList = new List<int> { 100, 200, 400, 800 };
    public static List<int> rareCardCostList = new List<int> { 300, 600, 1200 };
    public static List<int> epicCardCostList = new List<int> { 1000, 2000 };
    public static List<int> commonLootCostList = new List<int> { 100, 200, 400, 800 };
    public static List<int> rareLootCostList = new List<int> { 300, 600, 1200 };
    public static List<int> epicLootCostList = new List<int> { 800, 1600 };
    // Crystals for the 1st, 2nd, ... paid refresh of the daily shop on a day.
    public static List<int> dailyCardsRefreshCost = new List<int> { 10, 20, 40 };
    public static List<Reward> starterPackRewards = new List<Reward>
    {
        new Reward(RewardType.CRYSTAL, 300),
        new Reward(RewardType.COIN, 5000),
        new Reward(CharacterNameDB.rowIds.Scorch, 20, false),
        new Reward(Loot.Medal, 5, false)
    };
    public static List<Reward> ziggeeBundle = new List<Reward>
    {
        new Reward(CharacterNameDB.rowIds.Ziggee, 20, false),
        new Reward(RewardType.CRYSTAL, 500),
        new Reward(RewardType.COIN, 10000)
    };
    public static List<Reward> vickyBundle = new List<Reward>
    {
        new Reward(CharacterNameDB.rowIds.Vicky, 20, false),
        new Reward(RewardType.CRYSTAL, 500),
        new Reward(RewardType.COIN, 10000)
    };
    public static List<Reward> dukeBundle = new List<Reward>
    {
        new Reward(CharacterNameDB.rowIds.Duke, 20, false),
        new Reward(RewardType.CRYSTAL, 500),
        new Reward(RewardType.COIN, 10000)
    };

    // --- Rewards ---
    public static int[] adCoinRewards = { 50, 100, 150 };
    // Three-hour gift: coins below periodicCoinChance (0-100), crystals below the two chances
    // added, hero cards otherwise.
    public static float periodicCoinChance = 50f;
    public static float periodicCrystalChance = 20f;
    public static int[] periodicCoinRewards = { 100, 200, 300 };
    public static int completeAllTaskCrystalReward = 20;
    public static int normalTaskCoinReward = 200;
    public static int facebookVisitCrystals = 50;
    public static int quickLootCoinPerStamina = 10;
    public static int quickLootExpPerStamina = 5;
    public static int hoursBetweenSpins = 24;
    public static int rewardDoublerResetHours = 24;
    public static int maxRewardDoublerUsage = 5;
    public static int minShiftyCoinsAmount = 17;
    public static int maxShiftyBlockRewardAmount = 21;
    // At least 10: ten different hiding places are drawn from them.
    public static int hiddenStuffLocationsCount = 20;
    public static List<Reward> hiddenStuffBonusReward = new List<Reward>
    {
        new Reward(RewardType.CRYSTAL, 50)
    };

    // --- Battle ---
    public static int reviveCrystalCost = 20;                   // times the revives so far
    public static float energyGainPerBounce = 5f;               // of 100
    public static float energyGainPerDamage = 10f;              // of 100
    public static int dominanceMaxDamage = 500;
    public static float techBonusPerMaxLevel = 0.05f;
    public static int missionFiveMinuteSpeedUpCost = 1;

    // --- Progress gates ---
    // Progress 0-2 are the tutorial levels.
    public static int preventReturningToMenuBeforeProgress = 3;
    public static int maxProgressRicochetHandicap = 2;
    public static int dailyRewardsCheckAtProgress = 3;
    public static int sendAnalyticsAfterProgress = 3;
    public static int allowEventAtProgress = 10;
    public static int allowDominationAtLevel = 10;

    // --- Events ---
    public static bool forceEventOn = false;
    public static bool featuretteEnabled = false;
    public static string testEventName = "";
    public static bool enableSeasonalPreview = false;
    public static EventMode testEventMode = EventMode.None;
    public static bool mobBossEnabled = false;
    public static bool dontAllowMobBoss = false;
    public static bool allowNonEnglishEventDialog = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // PowerSaveMode 1 runs at 30 frames per second, 0 (the default) at 60.
        Application.targetFrameRate = PlayerPrefs.GetInt("PowerSaveMode") == 1 ? 30 : 60;
    }

    /// <summary>
    /// Sets the frame rate and stores it as the power-save choice: below 60 is power save.
    /// </summary>
    public void SetFrameRate(int frameRate)
    {
        PlayerPrefs.SetInt("PowerSaveMode", frameRate < 60 ? 1 : 0);
        Application.targetFrameRate = frameRate;
    }
}
