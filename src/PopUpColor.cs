/// <summary>
/// The available pop-up colors, from red through pink.
/// </summary>
public enum PopUpColor { RED, GREEN, BLUE, YELLOW, PURPLE, VIOLET, TEAL, PINK }
