/// <summary>
/// Where a hero is committed: free, in the team, on a mission, or Domination-locked.
/// </summary>
public enum HeroStatus { FREE, TEAM, MISSION, DOMINATIONLOCK }
