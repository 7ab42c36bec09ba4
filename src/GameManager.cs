/*
 * Persistent manager that keeps the UI language in PlayerPrefs, holds the LevelData passed from
 * menu to game, and wipes all local save data on request. Awake keeps the first instance across
 * scene loads, applies an inspector language override, and picks a default from the system
 * language only when no language was ever stored.
 */
using UnityEngine;
/// <summary>
/// Manager for general purpose script and functions
/// </summary> 

public class GameManager : MonoBehaviour
{
	private static GameManager _instance;
	public bool overrideLanguage;
	public int languageOverride;
	[Header("Current Level Override only works in Editor")]
	[SerializeField] private LevelData currentLevelData;
	public bool debugSuper;

	public static GameManager Instance
	{
		get { return _instance; }
	}

	// local save language
    public static int language {get{ return PlayerPrefs.GetInt("Language"); } set { PlayerPrefs.SetInt("Language", value); }}
    
	private void Awake()
	{
		if( _instance == null)
		{
			_instance = this;
		}
		
		if(_instance != this)
		{
			Destroy(gameObject);
		}

		// Keeps this object across scene loads, so level data set before the transition is still
		// held here afterwards.
		DontDestroyOnLoad(gameObject);

		// Writing the override first makes the HasKey check below true, so the system default is
		// skipped whenever the override is on.
		if (overrideLanguage)
		{
			PlayerPrefs.SetInt("Language", languageOverride);
		}

		if (!PlayerPrefs.HasKey("Language"))
		{
			SetDefaultLanguage();
		}

		// Outside the editor, any level assigned in the inspector is dropped, so only SetLevelData
		// supplies one.
		if (!Application.isEditor)
			currentLevelData = null;
	}    

	/// <summary>
	/// Maps the device language to the index later passed to GetStringDataByIndex; unlisted
	/// languages fall back to 0, the same value as English.
	/// </summary>
	private void SetDefaultLanguage()
	{
		Debug.Log("SystemLanguage: "+Application.systemLanguage);
		switch(Application.systemLanguage)
			{
				case SystemLanguage.English:
				PlayerPrefs.SetInt("Language",0);
				break;
				case SystemLanguage.Japanese:
				PlayerPrefs.SetInt("Language",1);
				break;
				case SystemLanguage.ChineseSimplified:
				PlayerPrefs.SetInt("Language",4);
				break;
				case SystemLanguage.French:
				PlayerPrefs.SetInt("Language",6);
				break;
				case SystemLanguage.Korean:
				PlayerPrefs.SetInt("Language",7);
				break;
				case SystemLanguage.Russian:
				PlayerPrefs.SetInt("Language",9);
				break;
				default:
				PlayerPrefs.SetInt("Language",0);
				break;
			}
	}

	public LevelData GetCurrentLevelData()
	{
		return currentLevelData;
	}

	public void SetLevelData(LevelData levelData)
	{
		this.currentLevelData = levelData;
	}

	public void ClearLevelData()
	{
		currentLevelData = null;
	}

	/// <summary>
	/// Clears every PlayerPrefs key, the language included, then asks each of the six data managers
	/// to erase its data.
	/// </summary>
	public int DeleteAllData()
	{
		Debug.Log("Deleting Local data");
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		// delete all object data
		PlayerDataManager.Instance.EraseData();
		LootDataManager.Instance.EraseData();
		TechDataManager.Instance.EraseData();
		CharacterDataManager.Instance.EraseData();
		PartyDataManager.Instance.EraseData();
		ArtifactDataManager.Instance.EraseData();
		return 6;
	}
}
