/// <summary>
/// Harmful status effects, such as stat drops, stasis, hack, decay and panic.
/// </summary>
[System.Serializable]
public enum NegativeStatusEffect
{
    ATTACK_DOWN,
    DEFENSE_DOWN,
    STASIS,
    HACK,
    DECAY,
    PANIC
}
