/// <summary>
/// Artwork sizes for hex crystal packs, from handful to vault.
/// </summary>
public enum HexCrystalGraphic
{
    Handful,
    Bag,
    Bucket,
    Crate,
    Chest,
    Vault
}
