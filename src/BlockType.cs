/// <summary>
/// Serializable broad kinds of board piece: enemy, block, warpod, special or shifty.
/// </summary>
[System.Serializable]
public enum BlockType
{
    ENEMY,
    BLOCK,
    WARPOD,
    SPECIAL,
    SHIFTY
}
