/// <summary>
/// Special block kinds. Their order and members differ from SpawnType's special blocks, and
/// ShieldBlock is absent.
/// </summary>
[System.Serializable]
public enum SpecialBlockType
{
    HealthBlock,
    EnergyBlock,
    BoomBlock,
    BeamBlock,
    PrismBlock,
    GooeyBlock,
    HorcruxBlock
}
