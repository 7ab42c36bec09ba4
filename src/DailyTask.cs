/// <summary>
/// Serializable daily task goals, from playing levels and dealing damage to spending coin.
/// </summary>
[System.Serializable]
public enum DailyTask
{
    CompleteAll,
    CheckCommunity,
    GetTotalDamage,
    GetTotalDamageInOneTurn,
    UseSuper,
    PlayLevel,
    UseStamina,
    KillEnemies,
    CompleteMission,
    WatchAd,
    BreakBlocks,
    SpendCoin
}
