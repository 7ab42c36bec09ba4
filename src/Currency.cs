/// <summary>
/// Serializable currencies a price can be paid in, including loot and real cash.
/// </summary>
[System.Serializable]
public enum Currency
{
    HEXCOIN,
    HEXCRYSTAL,
    LOOT,
    CASH
}
