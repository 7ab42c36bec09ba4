/// <summary>
/// Serializable status effects a character can carry. The value indexes StatusEffectRenderer's icons
/// and is what actions store in applyStates and nullifyStates, so new effects go at the end. Every
/// NegativeStatusEffect name is here too, since the IPM artifact parses those names into this enum.
/// </summary>
[System.Serializable]
public enum StatusEffect
{
    STASIS,
    DECAY,
    HACK,
    PANIC,
    SHIELD,
    ATTACK_UP,
    ATTACK_DOWN,
    DEFENSE_UP,
    DEFENSE_DOWN,
    BURN_RESIST_UP,
    BURN_RESIST_DOWN,
    CRYO_RESIST_UP,
    CRYO_RESIST_DOWN,
    SHOCK_RESIST_UP,
    SHOCK_RESIST_DOWN,
    ACID_RESIST_UP,
    ACID_RESIST_DOWN
}
