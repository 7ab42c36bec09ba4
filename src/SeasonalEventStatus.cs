/// <summary>
/// Lifecycle states of a seasonal event, including post-game.
/// </summary>
public enum SeasonalEventStatus
{
    Active,
    Inactive,
    Outdated,
    PostGame
}
