/*
 * Scene singleton that loads character progression tables and answers lookups about heroes. Awake
 * registers the instance and then calls LoadData, which parses two Resources text assets into four
 * lists and builds the roster from characterMetadata. The level, card-count and rating getters
 * read those lists, so they work only after Awake has run. The other methods map hero names to a
 * rarity, to sprites from two atlases, to pod prefabs, to localized names and to a release state.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections.Generic;

public class CharacterDataUtility : MonoBehaviour {

	private static CharacterDataUtility _instance;
	public static CharacterDataUtility Instance {
		get {
			return _instance;
		}
	}
	/// <summary>
	/// Atlases are looked up by sprite name: GetCard uses the hero name and GetSuperIcon uses the
	/// super's enum name.
	/// </summary>
	[SerializeField] private SpriteAtlas heroCardAtlas;
	[SerializeField]private SpriteAtlas superIconAtlas;

	public CharacterMetadataList characterMetadata;

	string[] _roster;
	public string[] roster {
		get {
			return _roster;
		}
	}

	//Store Corresponding Data on this lists
	List<int> costToLevelData;
	List<int> cardQuantityToLevelData;
	List<int> skillLevelData;
	List<string> skillRatingData;

	void Awake () {
		if (_instance == null)
			_instance = this;

		if (_instance != this)
			Destroy (gameObject);

		LoadData ();
	}

	void LoadData(){
		//Initialize Needed Variables
		costToLevelData = new List<int>();
		cardQuantityToLevelData = new List<int>();
		skillLevelData = new List<int>();
		skillRatingData = new List<string>();

		//Store the text file in a resource to TextAssets
		var ltCostCurveTextAsset = Resources.Load("CharacterData/_LevelCostCurve") as TextAsset;
		var skillRatingTextAsset = Resources.Load("CharacterData/_SkillRating") as TextAsset;

		// The roster keeps the metadata list order, with one name per entry.
		_roster = new string[characterMetadata.list.Count];
		for (int i = 0; i < characterMetadata.list.Count; i++) {
			_roster [i] = characterMetadata.list [i].name;
		}

		//Split The Text Assets into an array of strings by comma and line delimeter each
		string[] lineOfCostToLevelData = ltCostCurveTextAsset.text.Substring(0, ltCostCurveTextAsset.text.IndexOf("\n")).Split(',');
		for (int i = 0; i < lineOfCostToLevelData.Length; i++) {
			costToLevelData.Add(int.Parse(lineOfCostToLevelData[i]));
		}

		// Everything from the first newline onward is the card row. Its leading newline counts as
		// whitespace, which int.Parse accepts.
		string[] lineOfCardsToLevelData = ltCostCurveTextAsset.text.Substring(ltCostCurveTextAsset.text.IndexOf("\n")).Split(',');
		for (int i = 0; i < lineOfCardsToLevelData.Length; i++) {
			cardQuantityToLevelData.Add(int.Parse(lineOfCardsToLevelData[i]));
		}

		// In the skill rating asset, the first row holds grade strings and the second row holds
		// the level thresholds that pair with them by index.
		string[] lineOfSkillRatingData = skillRatingTextAsset.text.Substring(0, skillRatingTextAsset.text.IndexOf("\n")).Split(',');
		for (int i = 0; i < lineOfSkillRatingData.Length; i++) {
			skillRatingData.Add(lineOfSkillRatingData[i]);
		}

		string[] lineOfSkillLevelData = skillRatingTextAsset.text.Substring(skillRatingTextAsset.text.IndexOf("\n")).Split(',');
		for (int i = 0; i < lineOfSkillLevelData.Length; i++) {
			skillLevelData.Add(int.Parse(lineOfSkillLevelData[i]));
		}
	}

	public int GetCostToLevel(int level){
		// Levels at or beyond the table length return 0.
		if (level < costToLevelData.Count) {
			return costToLevelData [level];
		} else {
			return 0;
		}
	}

	public int GetCardQuantityToLevel(int level){
		if (level < cardQuantityToLevelData.Count) {
			return cardQuantityToLevelData [level];
		} else {
			return 0;
		}
	}

	/// <summary>
	/// This is a linear search by name, and the first match wins. An unknown name logs an error and
	/// returns 0.
	/// </summary>
	public int GetCardQuantityToUnlock (string heroName){
		for (int i = 0; i < characterMetadata.list.Count; i++) {
			if (characterMetadata.list [i].name == heroName) {
				return characterMetadata.list [i].cardsToUnlock;
			}
		}
		Debug.LogError ("Character Name does not exist");
		return 0;
	}

	public int GetCharacterRarity(string _name){
		int rarity = 0;
		// Enum.Parse throws if the name is not a CharacterNameDB member. The lists are checked in
		// order from common to legendary, giving 0 to 3. A name in none of them also yields 0.
		Google2u.CharacterNameDB.rowIds heroName = (Google2u.CharacterNameDB.rowIds)System.Enum.Parse (typeof (Google2u.CharacterNameDB.rowIds), _name);

		if (GameSettings.commonCards.Contains (heroName)) {
			rarity = 0;
		}

		else if (GameSettings.rareCards.Contains (heroName)) {
			rarity = 1;
		}

		else if (GameSettings.epicCards.Contains (heroName)) {
			rarity = 2;
		}

		else if (GameSettings.legendaryCards.Contains (heroName)) {
			rarity = 3;
		}

		return rarity;
	}

	//Returns a rating letter based on the current skill level
	public string GetRatingOfSkillLevel(int level){
		string grade = "E";
		//Iterate from the lastest skill rating to the lowest descending
		for (int i = 0; i < skillLevelData.Count; i++) {
			if (level >= skillLevelData [i]) {
				return skillRatingData [i];
			} 
		}
		return grade;
	}

	public Sprite GetCard(string _name){
		return heroCardAtlas.GetSprite(_name);
	}

	public GameObject GetJustPodPrefab(Google2u.CharacterNameDB.rowIds heroName){
		// Loads Pods/<name>Pod from Resources. The as cast yields null if the asset is missing or
		// is not a GameObject.
		return Resources.Load (string.Format("Pods/{0}Pod", heroName.ToString())) as GameObject;
	}

	public GameObject GetJustPodPrefab(string heroName){
		return Resources.Load (string.Format("Pods/{0}Pod", heroName)) as GameObject;
	}

	public Sprite GetCard(Google2u.CharacterNameDB.rowIds _name){
		return heroCardAtlas.GetSprite (_name.ToString ());
	}

	public Sprite GetSuperIcon(Google2u.SuperDB.rowIds _superName){
		return superIconAtlas.GetSprite (_superName.ToString ());
	}

	public string GetCharacterDisplayName(string entityName){
		string name = string.Empty;
		Google2u.CharacterNameDB.rowIds heroName = (Google2u.CharacterNameDB.rowIds)System.Enum.Parse (typeof (Google2u.CharacterNameDB.rowIds), entityName);
		// The language value selects the string column in the character's row.
		name = Google2u.CharacterNameDB.Instance.GetRow (heroName).GetStringDataByIndex (GameManager.language);
		return name;
	}

	public bool isMaxedProgress(string characterName){
		return CharacterDataManager.Instance.GetCharacterData(characterName, 0).isMaxedProgress;
	}

	public bool isReleased (string characterName){
		bool flag = true;

		// Only the one configured unreleased hero is gated, and it counts as released once server
		// time reaches the release date.
		if (characterName == GameSettings.unreleasedHeroName) {
			if (ServerTime.Instance.now < GameSettings.heroReleaseDate) {
				flag = false;
			}
		}

		return flag;
	}
}
