/// <summary>
/// Shop purchase definitions: what is bought, how it is drawn, its purchase limit and item total,
/// and the currency and cost, with lootCurrency naming a loot price. A callback reports quantity,
/// cost and consumable cost.
/// </summary>
public delegate void PurchaseDelegate(int quantity, int cost, int consumableCost);

public enum PurchaseLimit { Infinite, EventLimited, Daily, Promo }

public enum PurchaseType { Hero, Loot, Coin, Crystal, Chest }

[System.Serializable]
public struct PurchasableData
{
    public PurchaseType purchaseType;
    public int consumableCount; //Does not apply for coin and crystal.
    public HexCoinGraphic hexCoinGraphic;
    public HexCrystalGraphic hexCrystalGraphic;
    public Google2u.CharacterNameDB.rowIds heroName;
    public Loot loot;
    public int lootQuantity;
    public Rarity rarity;
    public PurchaseLimit purchaseLimit;
    public int totalItems;
    public Currency currency;
    public Loot lootCurrency;
    public int cost;
}
