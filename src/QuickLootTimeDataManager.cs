/*
 * Stores and reads one quick loot cooldown time per chapter and level in PlayerPrefs, using a
 * string produced by TimeTools. As a scene singleton, Awake keeps the first instance and destroys
 * the GameObject of any later one.
 */
using UnityEngine;
using System.Text;
using System;
using PlayFab.ClientModels;

public class QuickLootTimeDataManager : MonoBehaviour {

	private static QuickLootTimeDataManager _instance;
	public static QuickLootTimeDataManager Instance {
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

	public void SaveQuickLootCooldown(DateTime newEventTime, int chapterIndex, int levelIndex){
		PlayerPrefs.SetString (string.Format ("QLCD_C{0}L{1}", chapterIndex, levelIndex), TimeTools.ConvertDateTimeToString (newEventTime));
	}

	/// <summary>
	/// Gets the quick loot cooldown for level.
	/// </summary>
	/// <returns>The quick loot cooldown for level.</returns>
	/// <param name="chapterIndex">Chapter index.</param>
	/// <param name="levelIndex">Level index.</param>
	public DateTime GetQuickLootCooldownForLevel(int chapterIndex, int levelIndex){
		// The key must match the format SaveQuickLootCooldown writes. For example, chapter 2 level
		// 5 gives QLCD_C2L5.
		string key = string.Format ("QLCD_C{0}L{1}", chapterIndex, levelIndex);
		if (PlayerPrefs.HasKey (key)) {
			return TimeTools.ConvertStringToDateTime (PlayerPrefs.GetString (key));
		}else {
			// With no saved entry, a fixed date long in the past is returned instead of reading
			// PlayerPrefs.
			return new DateTime (1987, 1, 1);
		}
	}
}
