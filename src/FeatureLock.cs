/// <summary>
/// Explosion sizes, plus feature locks that pair a menu page with a progress or level requirement,
/// a minimum value and a prompt.
/// </summary>
public enum ExplosionSize { SMALL, MEDIUM, LARGE}

public enum Feature { HeroPage, LootPage, TechPage, ShopPage }

[System.Serializable]
public struct FeatureLock
{
    public Feature feature;
    public FeatureLockRequirement requirementType;
    public int requirementMinValue;
    public Google2u.PromptsDB.rowIds prompt;
}

public enum FeatureLockRequirement { Progress, Level}
