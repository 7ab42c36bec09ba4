/// <summary>
/// Serializable reward kinds, from currencies and experience to heroes, loot and chests.
/// </summary>
[System.Serializable]
public enum RewardType { COIN, CRYSTAL, EXP, HERO, LOOT, TECH, STAMINA, MAX_STAMINA, MISSION, CONTAINER, NULLPACK, CHEST}
