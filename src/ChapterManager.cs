/*
 * Serves campaign chapter data from a serialized ChapterData asset through a scene singleton. It
 * offers per-chapter loot and reward lookups, a season count, a next-level lookup, and a check of
 * whether the level being played sits at the player's saved progress. Chapter indexes are used
 * directly as list indexes, so callers must pass values in range.
 */
using System;
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using Random = System.Random;

/**
 * Manage data for showing chapters in the Campaign Map
 */
public class ChapterManager : MonoBehaviour
{
    [SerializeField] private ChapterData  chapterData;

    #region Singleton

    private static ChapterManager _instance;

    public static ChapterManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Keeps the first instance, and any later copy destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    #endregion

    /**
     * Returns whether we reach the latest level (1-1, 2-1 ...) or not
     */
    public bool isLatestLevel
    {
        // Scans every level of every chapter for one whose minProgress entry equals the saved
        // progress and whose name matches GameManager's current level data. minProgress is indexed
        // in step with levelDatas, so it needs at least as many entries.
        get
        {
            bool isLatest = false;
            int currentProgress = PlayerDataManager.Instance.GetPlayerProgress();

            for (int i = 0; i < chapterData.chapters.Count; i++)
            {
                for (int j = 0; j < chapterData.chapters[i].levelDatas.Count; j++)
                {
                    if (chapterData.chapters[i].minProgress[j] == currentProgress &&
                        chapterData.chapters[i].levelDatas[j] != null &&
                        chapterData.chapters[i].levelDatas[j].name ==
                        GameManager.Instance.GetCurrentLevelData().name)
                    {
                        Debug.Log("Is latest level");
                        isLatest = true;
                        return isLatest;
                    }
                }
            }

            return isLatest;
        }
    }

    public List<Loot> GetPotentialLoots(int chapterIndex)
    {
        return chapterData.chapters[chapterIndex].potentialLoots;
    }

    public int totalSeasons
    {
        // Counts groups of ten chapters, rounding up. With 23 chapters the test passes for i = 0,
        // 1 and 2 (23, 13 and 3 remaining) and fails from i = 3, giving 3.
        get
        {
            int count = 0;
            for (int i = 0; i < 9999; i++)
            { 
                if (chapterData.chapters.Count - (i * 10) > 0)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public int GetChapterCrystalRewardCount(int chapterIndex)
    {
        return chapterData.chapters[chapterIndex].crystalRewardCount;
    }

    public int GetChapterMedalRewardCount(int chapterIndex)
    {
        return chapterData.chapters[chapterIndex].medalRewardCount;
    }

    public CharacterNameDB.rowIds GetHeroReward(int chapterIndex, out int count)
    {
        count = chapterData.chapters[chapterIndex].heroRewardCount;
        return chapterData.chapters[chapterIndex].heroReward;
    }

    public bool GetNextLevel(LevelData currentLevel, out LevelData level)
    {
        // Only the next slot in the same chapter is checked. The last level of a chapter therefore
        // returns false with level null instead of moving on to the next chapter.
        bool hasLevel = HasLevelInRange(currentLevel.chapterIndex, currentLevel.levelIndex);

        level = null;
        if (hasLevel)
        {
            level = chapterData.chapters[currentLevel.chapterIndex].levelDatas[currentLevel.levelIndex + 1];
        }

        return hasLevel;
    }

    bool HasLevelInRange(int chapterIndex, int levelIndex)
    {
        return chapterIndex < chapterData.chapters.Count && levelIndex + 1 < chapterData.chapters[chapterIndex].levelDatas.Count;
    }
}
