/// <summary>
/// Kinds of effect an action applies, from damage and heal to decay.
/// </summary>
public enum ActionIntent
{
    DAMAGE,
    HEAL,
    ENERGYBOOST,
    ENERGYDRAIN,
    SPLASHDAMAGE,
    NONE,
    SHIELD,
    BOOM,
    SUPERDAMAGE,
    DECAY
}
