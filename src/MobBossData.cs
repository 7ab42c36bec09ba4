/*
 * Holds the event settings deserialized from title data by JsonUtility, plus a constructor that
 * fills defaults.
 */
using System.Collections.Generic;

[System.Serializable]
public struct MobBossData
{
    public bool eventActive;
    public string minAppVersion;
    public string bossName;
    public string endDate;
    public int enemyStartLevel;
    public int blockStartLevel;
    public int enemyLevelScaling;
    public int blockLevelScaling;
    public List<Reward> rewardList;
    public List<int> rewardMilestones;

    /// <summary>
    /// Starts every level and scaling value at 1 and both reward lists empty, so reading Count
    /// gives 0 instead of failing on null.
    /// </summary>
    public MobBossData(bool active)
    {
        eventActive = active;
        minAppVersion = "1.0.0";
        bossName = "Cerebelle";
        endDate = "01/30/2016 16:08:11";
        enemyStartLevel = 1;
        blockStartLevel = 1;
        enemyLevelScaling = 1;
        blockLevelScaling = 1;
        rewardList = new List<Reward>();
        rewardMilestones = new List<int>();
    }
}
