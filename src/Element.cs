/// <summary>
/// Damage elements: standard, plus burn, cryo, shock and acid.
/// </summary>
[System.Serializable]
public enum Element
{
    STANDARD,
    BURN,
    CRYO,
    SHOCK,
    ACID
}
