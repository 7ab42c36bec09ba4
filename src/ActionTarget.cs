/// <summary>
/// Which entities an action hits: by collision, by side, or a random pick.
/// </summary>
public enum ActionTarget
{
    COLLISION,
    ALL_PLAYER,
    ALL_ENEMY,
    RANDOM_PLAYER,
    RANDOM_ENEMY,
    DEFAULT
}
