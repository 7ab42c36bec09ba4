/*
 * Serializable chapter record: the stars required and minimum progress values, the chapter's
 * levels and boss sprite, and the loot, crystal, medal and hero rewards it grants.
 */
using System.Collections.Generic;

[System.Serializable]
public struct Chapter // parent container for all chapter data
{
    public Google2u.ChapterDB.rowIds chapterName;
    public int starsRequired;
    public List<int> minProgress;
    public List<LevelData> levelDatas;
	public UnityEngine.Sprite bossSprite;

    public List<Loot> potentialLoots;
    public int crystalRewardCount;
    public int medalRewardCount;
    public Google2u.CharacterNameDB.rowIds heroReward;
    public int heroRewardCount;
}
