/*
 * Holds a player's saved progress as public fields with no behavior: currencies, level and
 * experience, stamina, daily card and loot offers, daily rewards, the hidden stuff hunt,
 * Enigmatron, ad and event state, free chest events and a transactions counter. The Serializable
 * attribute lets Unity serialize the fields. Lists given an initializer start empty, while the
 * other lists start null until something assigns them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    // Daily Levels & Stuff Reset
    public string lastStaminaEvent;
    public string lastSpecialStaminaEvent;

    // EXP & Level 
    public int playerLevel;
    public int playerExp;

    public int gold;
    public int crystals;

    public int progress;

    public int keys;

    // Stamina progress and cap
    public int stamina;
    public int maxStamina;

    // Special/Chapter Stamina
    public int specialStamina;

    // Chests
    public int chestsPurchased;

    // Social
    public bool facebookVisited;

    /// DAILY CARDS PROMO ///
    public List<string> currentDailyCards;

    public int commonDailyCardsPurchased;
    public int rareDailyCardsPurchased;
    public int epicDailyCardsPurchased;

    public string lastDailyCardsEvent;

    public int dailyHeroRefreshes;
    /// DAILY CARDS PROMO END ///

    /// DAILY LOOT PROMO ///
    public List<string> currentDailyLoot;

    public int commonDailyLootPurchased;
    public int rareDailyLootPurchased;
    public int epicDailyLootPurchased;

    public string lastDailyLootEvent;

    public int dailyLootRefreshes;
    /// DAILY LOOT PROMO END ///

    /// DAILY REWARDS BEGIN
    public int dailyRewardsClaimed;
    public string lastDailyRewardEvent;
    public List<Reward> dailyRewardsData = new List<Reward>();
    // DAILY REWARDS END 

    public string lastHiddenStuffHuntEvent;
    public List<HiddenStuff> hiddenStuffs;
    public bool hasClaimedHuntBonus;

    public string lastPeriodicRewardEvent;

    // Enigmatron begin 
    public string lastEnigmatronEvent;
    public List<Reward> enigmatronData = new List<Reward>();
    public int enigmatronRolled;
    // Enigmatron end

    // Monetization begin 
    public string lastAdEvent;
    public int rewardDoublerUsed;
    public string lastRewardDoublerRefreshDate;
    // Monetization end

    // Event begin
    public int eventProgress;
    public string lastEventName;
    public List<int> eventItemsPurchased;    
    // Event end

    public string promoStartTime;
    public bool promoBegan;

    /// <summary>
    /// Shares its name with the counter PartyDataManager uses to choose between local and cloud
    /// copies; nothing shown here updates it.
    /// </summary>
    public int transactions;

    public string lastDailyAnalyticsEvent;

    public bool hasAskedForConsent;
    public bool hasPersonalizedAds;

    public string lastMobBoss;

    public string lastFortuneWheelEvent;

    public bool freeSpin;

    public string lastFreeRareChestEvent;
    public string lastFreeEpicChestEvent;
    public string lastFreeLegendaryChestEvent;


    /// <summary>
    /// These four lists start empty rather than null, so entries can be added without a prior
    /// assignment.
    /// </summary>
    public List<bool> mainTriggers = new List<bool>();
    public List<ChapterStars> chapterStars = new List<ChapterStars>();
    public List<bool> starRewardClaimed = new List<bool>();
    public List<bool> claimedPrizeTiers = new List<bool>();

}

/// <summary>
/// Wraps a list of ints so per-chapter star counts can be kept as a list of these objects, since
/// Unity's serializer cannot hold a list of lists directly.
/// </summary>
[System.Serializable]
public class ChapterStars
{
    /// <summary>
    /// Not initialized, so it stays null until filled.
    /// </summary>
    public List<int> levelStarsCount;
}
