/// <summary>
/// Artwork sizes for hex coin packs, from handful to vault.
/// </summary>
public enum HexCoinGraphic
{
    Handful,
    Chest,
    Vault
}
