/// <summary>
/// Lifecycle states of the Mob Boss event, including post-game.
/// </summary>
public enum MobBossEventStatus
{
    Active,
    Inactive,
    Outdated,
    PostGame
}
