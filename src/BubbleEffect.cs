/// <summary>
/// Speech bubble styles a dialog line can use, held in DialogStyle.
/// </summary>
public enum BubbleEffect
{
    Normal,
    Wobbly,
    Chromatic
}
