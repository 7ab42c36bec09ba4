namespace Dominance
{
    /// <summary>
    /// Whether a shop bonus needs enemies to act on (Offensive) or not (Normal).
    /// </summary>
    public enum ItemType { Normal, Offensive }
}
