/// <summary>
/// Kinds of daily reward: coin, crystal, medal or hero.
/// </summary>
[System.Serializable]
public enum DailyRewardType { COIN, CRYSTAL, MEDAL, HERO };
