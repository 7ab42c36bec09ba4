/// <summary>
/// Whether a daily shop slot offers a hero or loot.
/// </summary>
public enum DailyShopType
{
    Hero,
    Loot
}
