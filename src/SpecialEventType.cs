/// <summary>
/// Special event kinds: loot farming or a competitive leaderboard.
/// </summary>
[System.Serializable]
public enum SpecialEventType { LootFarming, CompetitiveLeaderboard }
