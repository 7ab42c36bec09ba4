/*
 * Defines a level as a Unity asset created from the Assets menu. It holds the level's type, mode
 * and rule, background, chapter position, stamina cost, spawn schedule, special-block settings and
 * rewards. SpawnData and SpecialBlockData each store one level per difficulty, and their Level
 * method picks one by a difficulty index.
 */
using System.Collections.Generic;
using UnityEngine;
using Google2u;

[System.Serializable]
[CreateAssetMenu]
public class LevelData : ScriptableObject {

	public string notes;

	/// <summary>
	/// Picks the combat background atlas; a negative value makes CombatManager keep the existing
	/// background.
	/// </summary>
	public int backgroundIndex;

	public LevelType levelType;
	public GamePlayType gamePlayType;
	public LevelRule levelRule;

	public int minCascadeBlockSpawn;
	public int maxCascadeBlockSpawn;

	public ChapterDB.rowIds chapter;
	public int chapterIndex;
	public int levelIndex;

	/// <summary>
	/// Main-campaign levels ask PlayerDataManager for the player's stars on chapterIndex and
	/// levelIndex; every other level type reports 3, which CombatInfoRenderer's difficulty tag
	/// treats as Hard.
	/// </summary>
	public int starsAchieved {
		get {
			if(levelType == LevelType.MainCampaign)
				return PlayerDataManager.Instance.GetPlayerStarsForLevel(chapterIndex, levelIndex);
			else
				return 3;
		}
	}

	public int staminaCost;

	/// <summary>
	/// Main List that defines when enemies and blocks are spawned
	/// </summary>
	public List<SpawnData> spawnDatas;

	/// <summary>
	/// List that defines which and how many special blocks should be available for caidy bonus
	/// </summary>
	public SpecialBlockData[] specialBlockDatas;

	public bool hasFirstWinRewards;
	public List<Reward> firstWinRewards;
	public List<Reward> rewards;


	public Rarity chestRarity;

	public bool loadSpecialSceneOnFirstWin;
	public string specialSceneName = "";

}

[System.Serializable]
public struct SpecialBlockData {

	public SpecialBlockType specialBlock;
	public float specialBlockChances;

	public int easyLevel;
	public int mediumLevel;
	public int hardLevel;

	public int quantity;

	/// <summary>
	/// 0 gives easyLevel, 1 gives mediumLevel, and any other value, negatives included, gives
	/// hardLevel.
	/// </summary>
	public int Level (int difficulty) {
		if (difficulty == 0) return easyLevel;
		if (difficulty == 1) return mediumLevel;
		return hardLevel;
	}
}

[System.Serializable]
public struct SpawnData {
	public int wave;
	public SpawnType spawn;
	public ColorBlockType colorBlockList;
	public SpecialBlockType specialBlockList;
	public EnemyType enemyList;
	public int quantity;
	public BlockType blockType;
	public int easyLevel;
	public int mediumLevel;
	public int hardLevel;

	/// <summary>
	/// Same mapping as SpecialBlockData.Level: 0 is easy, 1 is medium, anything else is hard.
	/// </summary>
	public int Level (int difficulty) {
		if (difficulty == 0) return easyLevel;
		if (difficulty == 1) return mediumLevel;
		return hardLevel;
	}
}
