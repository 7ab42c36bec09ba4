/// <summary>
/// Lifecycle states of a special event, including offline.
/// </summary>
public enum SpecialEventStatus
{
    Active,
    Inactive,
    Outdated,
    PostGame,
    Offline
}
