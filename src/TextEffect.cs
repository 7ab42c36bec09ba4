/// <summary>
/// How a dialog line's text moves: still, or wobbling.
/// </summary>
public enum TextEffect { Normal, Wobbly }
