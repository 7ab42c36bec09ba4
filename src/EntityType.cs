/// <summary>
/// Whether an entity is a puff or an enemy.
/// </summary>
[System.Serializable]
public enum EntityType
{
    PUFF,
    ENEMY
}
