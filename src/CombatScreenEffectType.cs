/// <summary>
/// Full-screen combat effects; HighNoon is the only one defined.
/// </summary>
public enum CombatScreenEffectType { HighNoon }
