/// <summary>
/// Styles for showing combat numbers, such as critical, heal or maxed.
/// </summary>
public enum DamageRenderType { NORMAL, CRITICAL, WARNING, HEAL, ENERGYBOOST, ENERGYDRAIN, EFFECTIVE, MAXED}
