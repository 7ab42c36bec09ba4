/// <summary>
/// Event mode in play: none, hidden stuff or fortune wheel.
/// </summary>
public enum EventMode
{
    None,
    HiddenStuff,
    FortuneWheel
}
