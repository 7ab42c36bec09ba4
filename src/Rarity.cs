/// <summary>
/// Rarity tiers from common to enigma, plus the enigma card variants.
/// </summary>
[System.Serializable]
public enum Rarity { COMMON, RARE, EPIC, LEGENDARY, ENIGMA }

public enum EnigmaCardType { BASIC, SPECIAL }
