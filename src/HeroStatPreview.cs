/// <summary>
/// Which hero stat values to show: minimum, maximum or current.
/// </summary>
public enum HeroStatPreview { Min, Max, Current }
