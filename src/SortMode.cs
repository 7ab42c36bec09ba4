/// <summary>
/// Keys a list can be sorted by, such as level, power or rarity.
/// </summary>
public enum SortMode { LEVEL, RANK, POWER, HP, COLOR, COMBAT, INTEL, SUPPORT, MEDIC, QUANTITY, RARITY}
