/*
 * Design data of one tier of a tech line (an entry of TechData.tiers). Per-level lists are indexed
 * by level - 1: power, the hex coin cost and the two loot costs of reaching that level.
 */
using System.Collections.Generic;
using Google2u;

[System.Serializable]
public class TierData
{
    public TechDB.rowIds name;
    public TechDescriptionDB.rowIds descript1;          // First part of the description
    public AbilityDescriptionDB.rowIds descript2;       // Ability part of the description, may hold {0} for abilityValue

    public List<int> power = new List<int>();           // Power per level; its count is the max level
    public List<int> hexCoinCost = new List<int>();     // Hex coins to reach each level

    public Loot loot0;
    public List<int> loot0Cost = new List<int>();       // Amount of loot0 to reach each level
    public Loot loot1;                                  // Loot.None when the tier needs one loot only
    public List<int> loot1Cost = new List<int>();       // Amount of loot1 to reach each level

    public AbilityDB.rowIds ability;
    public float abilityValue;
    public int abilityLimit;
}
