/// <summary>
/// Where an image comes from: a path, the hero atlas or the loot atlas.
/// </summary>
[System.Serializable]
public enum ImageLoadType
{
    Path,
    HeroAtlas,
    LootAtlas
}
