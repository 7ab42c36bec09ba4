/// <summary>
/// Per-level rules, such as excluding a color or group, supers, abilities or artifacts.
/// </summary>
public enum LevelRule
{
    None,
    NoRed,
    NoGreen,
    NoBlue,
    NoYellow,
    NoPurple,
    NoPuff,
    NoAnimal,
    NoOddity,
    NoRobot,
    RandomPod,
    NoPlasma,
    NoSupers,
    NoAbilities,
    NoArtifact,
    DecayZone
}
