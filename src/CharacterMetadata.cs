/*
 * Hero metadata: max rank, per-rank loot requirements and the card count needed to unlock.
 */
using System.Collections.Generic;

[System.Serializable]
public struct CharacterMetadata
{
    public string name;
    public int maxRank; 
    public List<LootDataList> rankRequirements;
    public int cardsToUnlock;
}
