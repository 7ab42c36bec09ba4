/*
 * Holds the special event settings parsed from the SpecialEventData title-data JSON. The bool
 * constructor instead builds editor test data from GameEditorSettings.
 */
using UnityEngine;

[System.Serializable]
public struct SpecialEventData
{
    public bool eventActive;
    public string minAppVersion;
    public string eventName; 
    public SpecialEventType eventType;
    public int leaderboardVersion;
    public int levelCount;
    public int enemyStartLevel;
    public int blockStartLevel;
    public int enemyLevelScaling;
    public int blockLevelScaling;
    public Loot eventLoot;
    public int dominationBossEveryXWave;
    public int dominationBossCount;
    public string endDate;

    public SpecialEventData(bool _eventActive)
    {
        eventActive = _eventActive;
        // Uses the running app's version as the minimum, so comparing it with the current version
        // never reports the app as outdated.
        minAppVersion = Application.version;
        eventName = "Test Event";
        eventType = SpecialEventType.CompetitiveLeaderboard;
        leaderboardVersion = GameEditorSettings.testLeaderboardId;
        levelCount = 1;
        enemyStartLevel = GameEditorSettings.testEnemyStartLevel;
        blockStartLevel = GameEditorSettings.testBlockStartLevel;
        enemyLevelScaling = GameEditorSettings.testEnemyLevelScaling;
        blockLevelScaling = GameEditorSettings.testBlockLevelScaling;
        eventLoot = GameEditorSettings.testEventLoot;
        dominationBossEveryXWave = GameEditorSettings.testDominationBossEveryXWave;
        dominationBossCount = GameEditorSettings.testDominationBossCount;
        endDate = GameEditorSettings.endDate;
        // Each construction also sets the game paradigm from the test colour and race bonuses.
        GameParadigmManager.Instance.SetParadigm(new Paradigm(GameEditorSettings.testColorBonus, GameEditorSettings.testRaceBonus));
    }
}
