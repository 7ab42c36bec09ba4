/// <summary>
/// Serializable loot kinds, with None as 0 for unset fields. Unity stores enum fields as integers,
/// so new kinds go at the end; inserting one would shift Medal and every later value.
/// </summary>
[System.Serializable]
public enum Loot
{
    None,
    StickyStuff,
    SpikyStuff,
    SpringyStuff,
    MetalStuff,
    AwesomeStuff,
    BrainyStuff,
    ColdStuff,
    ComputerStuff,
    CreepyStuff,
    DangerousStuff,
    FluffyStuff,
    FusionStuff,
    GlowyStuff,
    GoldStuff,
    HeartyStuff,
    HeavyStuff,
    HotStuff,
    IckyStuff,
    LiquidStuff,
    PixellyStuff,
    PlantStuff,
    PortalStuff,
    ShinyStuff,
    SilverStuff,
    SlimyStuff,
    StinkyStuff,
    StringyStuff,
    SweetStuff,
    StarryStuff,
    HipStuff,
    Medal,
    SpookyStuff,
    IcyStuff,
    LuckyStuff,
    EvilStuff
}
