using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

/// <summary>
/// Note: this is the mission data that players will see when they load up the "New mission list" screen.
/// </summary>
[System.Serializable]
public struct MissionData
{
    public int id;
    public int levelRequired;
    public MissionDB.rowIds missionName;
    public MissionDescriptionDB.rowIds missionDescription;
    public double time; //In miliseconds

    public float baseSuccessRate; //In percentage 0f - 100f

    //info
    public int combatLevel;
    public int intelLevel;
    public int supportLevel;
    public int medicLevel;

    //Rewards
    public int expReward;
    public LootData lootReward;
    public int goldReward;

    /// <summary>
    /// Gets the scaled combat lvl
    /// </summary>
    public int scaledCombatLevel
    {
        get { return Mathf.CeilToInt(combatLevel * GetDifficultyScalingMultiplier(0.1f)); }
    }

    /// <summary>
    ///  Gets the scaled intel lvl
    /// </summary>
    public int scaledIntelLevel
    {
        get { return Mathf.CeilToInt(intelLevel * GetDifficultyScalingMultiplier(0.1f)); }
    }

    /// <summary>
    ///  Gets the scaled support lvl
    /// </summary>
    public int scaledSupportLevel
    {
        get { return Mathf.CeilToInt(supportLevel * GetDifficultyScalingMultiplier(0.1f)); }
    }

    /// <summary>
    ///  Gets the scaled medic lvl
    /// </summary>
    public int scaledMedicLevel
    {
        get { return Mathf.CeilToInt(medicLevel * GetDifficultyScalingMultiplier(0.1f)); }
    }

    /// <summary>
    /// Gets the true gold quantity after applying the smooth scaling
    /// </summary>
    public int scaledGoldQuantity
    {
        get { return Mathf.CeilToInt((float)goldReward * (1 + GetDifficultyScalingMultiplier(0.1f))); }
    }

    /// <summary>
    /// Gets the true loot quantity after applying the smooth scaling
    /// </summary>
    public int scaledLootQuantity
    {
        get { return lootReward.quantity + (Mathf.RoundToInt(GetDifficultyScalingMultiplier() * 1f) - 1); }
    }

    /// <summary>
    /// Gets the true Exp quantity after applying the smooth scaling
    /// </summary>
    public int scaledExpQuantity
    {
        get { return expReward; }
    }

    /// <summary>
    /// Gets the lowest skill index; 0 = combat, 1 = intel, 2 = support, 3 = medic
    /// </summary>
    public int lowestSkillIndex
    {
        get
        {
            int[] list = { combatLevel, intelLevel, supportLevel, medicLevel };
            int smallestIndex = 0;
            int smallestValue = 100000;

            int modifier = (int)GetDifficultyScalingMultiplier();
            for (int i = 0; i < list.Length; i++)
            {
                if ((list[i]) < smallestValue) { smallestValue = (list[i]); smallestIndex = i; }
            }

            return smallestIndex;
        }
    }
    

    /// <summary>
    /// calculate the scaling multiplier based on the player level
    /// </summary>
    /// <returns></returns>
    public float GetDifficultyScalingMultiplier(float? increments = 1f)
    {
        float difficultyLevel = 0;
        int playerLevel = PlayerDataManager.Instance.GetPlayerLevel();

        for (int i = 0; i < playerLevel; i += 5)
        {
            difficultyLevel += 1f * (float)increments;
        }

        return difficultyLevel;
    }
}

/// <summary>
/// A Scriptable Object prefab containing a list of missions to pass down in the missionSystem
/// </summary>
[System.Serializable]
public class MissionDataList : ScriptableObject
{
    public List<MissionData> list = new List<MissionData>();
}
