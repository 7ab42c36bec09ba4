/// <summary>
/// Artifacts the code names directly, by their index in ArtifactData.stats. The Pod Bank is index
/// 4, the one PodBankPurchaser unlocks.
/// </summary>
public enum Artifacts { PodBank = 4 }
