/// <summary>
/// Serializable tech lines, in the order of their index 0 to 2: life, boom, plasma.
/// </summary>
[System.Serializable]
public enum TechType { LIFE, BOOM, PLASMA }
