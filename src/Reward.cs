/*
 * Describes one reward as a serializable value type: a type and quantity plus fields used only by
 * certain types. Every constructor assigns all fields, as a struct constructor must, giving the
 * unused ones fixed defaults of Null hero, no loot, BOOM tech, tier 0 and COMMON chest.
 */
using System;
using Google2u;
using UnityEngine;

[Serializable]
public struct Reward
{
    #region Reward Types
    public RewardType rewardType;
    public int quantity;

    /*
     * The following fields are mutually exclusive, so which field to use hinges on which RewardType is currently being used
     */
    //RewardType.HERO
    public CharacterNameDB.rowIds heroName;
    public TechType techType;
    public int techTierIndex;
    //RewardType.LOOT
    public Loot loot;
    public bool isNew;
    /* End Block */

    //RewardType.CHEST
    public Rarity chestRarity;
    #endregion

    // For COINS and CRYSTALS
    public Reward(RewardType _rewardType, int _quantity)
    {
        this.rewardType = _rewardType;
        this.quantity = _quantity;

        this.heroName = CharacterNameDB.rowIds.Null;
        this.techType = TechType.BOOM;
        this.techTierIndex = 0;
        this.loot = Loot.None;
        this.isNew = false;
        this.chestRarity = Rarity.COMMON;

        // This overload leaves heroName and loot empty, so it only logs when given HERO or LOOT
        // and still returns the reward.
        if (rewardType == RewardType.HERO || rewardType == RewardType.LOOT)
        {
            Debug.LogError("Please use a different overload for HERO or LOOT type rewards");
        }
    }

    /// <summary>
    /// Fixes the type to HERO; isNew marks a hero the player does not own yet, as PeriodicRewards
    /// passes the negation of HasCharacter.
    /// </summary>
    public Reward(CharacterNameDB.rowIds _heroName, int _quantity, bool _isNew = false)
    {
        this.heroName = _heroName;
        this.quantity = _quantity;
        this.isNew = _isNew;

        this.rewardType = RewardType.HERO;
        techType = TechType.BOOM;
        techTierIndex = 0;
        loot = Loot.None;
        chestRarity = Rarity.COMMON;
    }

    /// <summary>
    /// Fixes the type to LOOT; MissionResultsManager passes isNew as the negation of HasLoot.
    /// </summary>
    public Reward(Loot _loot, int _quantity, bool _isNew = false)
    {
        this.loot = _loot;
        this.quantity = _quantity;
        this.isNew = _isNew;

        this.rewardType = RewardType.LOOT;
        heroName = CharacterNameDB.rowIds.Null;
        techType = TechType.BOOM;
        techTierIndex = 0;
        chestRarity = Rarity.COMMON;
    }

    /// <summary>
    /// Type-only reward with quantity 0 and every other field at its default; any amount or chest
    /// rarity must be set on the returned value.
    /// </summary>
    public Reward(RewardType _rewardType)
    {
        this.rewardType = _rewardType;
        
        isNew = false;

        quantity = 0;
        heroName = CharacterNameDB.rowIds.Null;
        loot = Loot.None;
        techType = TechType.BOOM;
        techTierIndex = 0;
        chestRarity = Rarity.COMMON;
    }
}
