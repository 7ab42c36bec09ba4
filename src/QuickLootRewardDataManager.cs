using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using Google2u;
using PlayFab.ClientModels;

public class QuickLootRewardDataManager : MonoBehaviour {

	private static QuickLootRewardDataManager _instance;
	public static QuickLootRewardDataManager Instance {
		get {
			return _instance;
		}
	}

	void Awake () {
		if (_instance == null)
			_instance = this;

		if (_instance != this)
			Destroy (gameObject);
	}

	/// <summary>
	/// Generate the rewards for the specific level of the given chapter and levl index.
	/// </summary>
	/// <param name="chapterIndex">Chapter index.</param>
	/// <param name="levelIndex">Level index.</param>
	public void GenerateQuickLootReward(int chapterIndex, int levelIndex){
		PlayerPrefs.SetString (string.Format ("QLR_C{0}L{1}", chapterIndex, levelIndex), RandomizeReward (chapterIndex, levelIndex));
	}

	private string RandomizeReward(int _chapterIndex, int _levelIndex){
		string _type = string.Empty;
		string _reward = string.Empty;
		string _dayOfYear = "{0}.{1}@{2}";

		//Use '%' if current level is odd number then choose 
		float _random = UnityEngine.Random.value;

		if (_levelIndex % 2 == 0) {
			if (_random <= 0.7f) {
				_type = "HERO";
			}else {
				_type = "RSRC";
			}
		} else {
			if (_random <= 0.7f) {
				_type = "LOOT";
			} else {
				_type = "RSRC";
			}
		}

		/* 
		 * Type Specific Process
		 */
		if (_type == "HERO") {
			bool stopLoop = false;
			while (!stopLoop) {
				_reward = "";
				do {
					_reward = GameSettings.commonCards [UnityEngine.Random.Range (0, GameSettings.commonCards.Count)].ToString();
				} while (!CharacterDataUtility.Instance.isReleased(_reward));
				
				if (CharacterDataManager.Instance.IsUnlocked (_reward)) {
					stopLoop = true;
				}
			}
			_dayOfYear = string.Format (_dayOfYear, _type, _reward, UnbiasedTime.Instance.Now ().DayOfYear);
		} 
		else if (_type == "LOOT") {
			List<Loot> potentialLootTypes = ChapterManager.Instance.GetPotentialLoots (_chapterIndex);
			_reward = potentialLootTypes [UnityEngine.Random.Range (0, potentialLootTypes.Count)].ToString();
			_dayOfYear = string.Format (_dayOfYear, _type, _reward, UnbiasedTime.Instance.Now ().DayOfYear);
		} 
		else if (_type == "RSRC") {
			_dayOfYear = string.Format (_dayOfYear, _type, "Coin", UnbiasedTime.Instance.Now ().DayOfYear);
		} else {
			Debug.LogError ("Type does not exist");
		}

		//OverallFormat:  [RSRC].[LOITP].[current day of the year as int]

		//DayofYear is for same day checking So, we always replace this in the current date.
		return _dayOfYear;
	}

	/// <summary>
	/// Gets the quick loot reward for level.
	/// </summary>
	/// <returns>The list of <see cref="Reward"/></returns>
	/// <param name="chapterIndex">Chapter index.</param>
	/// <param name="levelIndex">Level index.</param>
	public List<Reward> GetQuickLootRewardForLevel(int chapterIndex, int levelIndex){
		/*
		 * We check if we have a reward stored in order, if not we generate one.
		 * Without it we cannot check if we have one for the day or a whole new one.
		 */
		string key = string.Format ("QLR_C{0}L{1}", chapterIndex, levelIndex);
		string type = string.Empty;
		string reward = string.Empty;
		List<Reward> rewardList = new List<Reward> ();

		if (PlayerPrefs.HasKey (key)) {
			//We check if it is a different day when we call this
			if (!PlayerPrefs.GetString (key).Contains("@")) {
				GenerateQuickLootReward (chapterIndex, levelIndex);
			}else {
				string allContents = PlayerPrefs.GetString (key);
				int dayOfYear = int.Parse (allContents.Substring (allContents.IndexOf ("@") + 1));
				if (dayOfYear != UnbiasedTime.Instance.Now ().DayOfYear) {
					GenerateQuickLootReward (chapterIndex, levelIndex);
				}
			}
		}else {
			GenerateQuickLootReward (chapterIndex, levelIndex);
		}

		type = PlayerPrefs.GetString (key);
		type = type.Substring (0, type.IndexOf (".")); //Get Type
		reward = PlayerPrefs.GetString (key);
		reward = reward.Substring (reward.IndexOf (".") + 1); //Get Reward
		reward = reward.Substring (0, reward.IndexOf ("@")); //Get Reward

		/*
		 * In Quick Loot, we give them a set of minimum rewards based on the reward we got
		 */
		rewardList.Add (new Reward (RewardType.EXP, GameSettings.quickLootExpPerStamina * 2));
		switch (type) {
		case "RSRC":
			rewardList.Add (new Reward (RewardType.COIN, GameSettings.quickLootCoinPerStamina * 4));
			break;
		case "HERO":
			Google2u.CharacterNameDB.rowIds tempHeroReward = (Google2u.CharacterNameDB.rowIds)System.Enum.Parse (typeof (Google2u.CharacterNameDB.rowIds), reward);

			if (GameSettings.epicCards.Contains (tempHeroReward) || GameSettings.legendaryCards.Contains (tempHeroReward)) {
				tempHeroReward = GameSettings.commonCards [UnityEngine.Random.Range (0, GameSettings.commonCards.Count)];
			}

			rewardList.Add (new Reward (RewardType.COIN, GameSettings.quickLootCoinPerStamina * 2));
			rewardList.Add (new Reward (tempHeroReward, 1, !CharacterDataManager.Instance.HasCharacter(tempHeroReward.ToString())));
			break;
		case "LOOT":
			Loot destinedLoot = (Loot)System.Enum.Parse (typeof (Loot), reward);

			if (!ChapterManager.Instance.GetPotentialLoots (chapterIndex).Contains (destinedLoot)) {
				destinedLoot = ChapterManager.Instance.GetPotentialLoots (chapterIndex) [UnityEngine.Random.Range (0, ChapterManager.Instance.GetPotentialLoots (chapterIndex).Count)];
			}

			rewardList.Add (new Reward (RewardType.COIN, GameSettings.quickLootCoinPerStamina * 2));
			rewardList.Add (new Reward (destinedLoot, 2, false));
			break;
		default:
			Debug.LogError ("UNHANDLED CASE IN GETTING REWARD LIST");
			break;
		}

		return rewardList;
	}
}
