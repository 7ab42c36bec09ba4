/// <summary>
/// The two hero stat page tabs: profile and stats.
/// </summary>
public enum HeroStatTab { Profile, Stats }
