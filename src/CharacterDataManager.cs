/*
 * Keeps the player's owned characters (name, level, card quantity, unlock flag) as an
 * EntityDataList held in memory and mirrored to an encrypted JSON file under persistentDataPath,
 * with each write also pushed to PlayFab when a PlayFabManager exists. Start seeds the file from
 * initialEntityData when it is missing, then loads the local copy and, for a logged-in player,
 * asks PlayFab for the cloud copy. A transactions counter, bumped on every save, decides which
 * copy wins. GetCharacterData combines the saved level and quantity with per-level stats from
 * CharacterStats assets to produce Character objects.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Google2u;

public class CharacterDataManager : MonoBehaviour
{
    private static CharacterDataManager _instance;
    public static CharacterDataManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Keeps the first instance as the singleton and destroys the GameObject of any later one.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// In-memory save data; every read method searches its pList by name and every save replaces
    /// it.
    /// </summary>
    private EntityDataList entityDataList = new EntityDataList();
    public Entity[] initialEntityData;
    private string dataPath;

    public Character characterDataPreview;

    /// <summary>
    /// dataPath must be set before InitializeData and LoadEntityData, both of which read it.
    /// </summary>
    void Start()
    {
        string dataName = "CharacterSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, dataName);
        InitializeData();
        LoadEntityData();
    }

    private void InitializeData()
    {
        // Seeding only happens when there is no save file; the first SaveEntityData call creates
        // the file and the rest append to it.
        if (!System.IO.File.Exists(dataPath))
        {
            for (int i = 0; i < initialEntityData.Length; i++)
            {
                SaveEntityData(initialEntityData[i]);
            }
        }
    }

    [ContextMenu("Erase Data")]
    public void EraseData()
    {
        // Sets dataPath itself so the path is valid even when Start has not run, e.g. when invoked
        // from the context menu in the editor.
        string dataName = "CharacterSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, dataName);

        File.Delete(dataPath);

        // Outside play mode the file is only deleted; the in-memory list is not cleared in either
        // case.
        if (Application.isPlaying)
        {
            InitializeData();
        }
    }

    [ContextMenu("Recreate From Initial Data")]
    public void RecreateFromInitial()
    {
        // In play mode EraseData has already reseeded, so this second InitializeData finds the
        // file and does nothing; in the editor it is the call that seeds.
        EraseData();
        InitializeData();
    }

    public void SaveEntityData(Entity newData)
    {
        EntityDataList newDataList = new EntityDataList();
        List<Entity> newDataLists = new List<Entity>();

        // With a file present, the in-memory list is updated in place: every entry with the same
        // name is replaced by newData, and listExists stays true only when none matched, in which
        // case newData is appended.
        if (File.Exists(dataPath))
        {
            Debug.Log("Data Exists");
            newDataList = entityDataList;
            newDataLists = entityDataList.pList;
            bool listExists = true;
            for (int i = 0; i < newDataLists.Count; i++)
            {
                if (newDataLists[i].name == newData.name)
                {
                    newDataLists[i] = newData;
                    listExists = false;
                }
            }
            if (listExists)
            {
                newDataLists.Add(newData);
            }

        }
        else
        {
            Debug.Log("Create new data");

			// With no file, a fresh list holding only a copy of newData's four Entity fields is
			// written, so whatever was in memory is discarded.
			Entity tempEntityData = new Entity();
            tempEntityData.name = newData.name;
            tempEntityData.level = newData.level;
            tempEntityData.quantity = newData.quantity;
            tempEntityData.unlocked = newData.unlocked;
			newDataLists.Add(tempEntityData);
        }

        newDataList.pList = newDataLists;
        // Each save bumps transactions by one; ResolveLoadedData compares this counter to choose
        // between local and cloud data.
        newDataList.transactions++;
        string jsonData = JsonUtility.ToJson(newDataList);
        Debug.Log(jsonData);
        // The file and the cloud store receive the same encrypted text.
        string encryptedData = Encrypt.EncryptString(jsonData);
        File.WriteAllText(dataPath, encryptedData);
        Debug.Log("Data Write success");

        entityDataList = newDataList;

        if (PlayFabManager.Instance)
            PlayFabManager.Instance.SaveDataToPlayFab("CharacterSaveData", encryptedData);
    }

    public void SaveEntityDataList(EntityDataList newDataList)
    {
        // Writes the whole list as given, incrementing the counter on that same object before
        // serializing.
        newDataList.transactions++;
        string jsonData = JsonUtility.ToJson(newDataList);
        Debug.Log(jsonData);
        string encryptedData = Encrypt.EncryptString(jsonData);
        File.WriteAllText(dataPath, encryptedData);
        Debug.Log("Data Write success");

        entityDataList = newDataList;

        if (PlayFabManager.Instance)
            PlayFabManager.Instance.SaveDataToPlayFab("CharacterSaveData", encryptedData);
    }

    public void LoadEntityData()
    {
        // Local data is always loaded first so the cloud comparison has a local counter to check
        // against; the cloud answer arrives later through the ResolveLoadedData callback.
        if (PlayFabManager.loggedIn)
        {
            LoadLocalData();
            PlayFabManager.Instance.LoadDataFromPlayFab("CharacterSaveData", ResolveLoadedData);
        }
        else
        {
            LoadLocalData();
        }
    }

    private void LoadLocalData()
    {
        if (File.Exists(dataPath))
        {
            // The local variable shadows the field, so the field is set through this; with no file
            // the field keeps its previous list.
            string entityDataList = Decrypt.DecryptString(File.ReadAllText(dataPath));
            EntityDataList loadedList = new EntityDataList();
            loadedList = JsonUtility.FromJson<EntityDataList>(entityDataList);
            this.entityDataList = loadedList;
        }
        else
        {
            Debug.Log("Can't load data");
        }
    }

    private void ResolveLoadedData(string cloudDataString)
    {
        EntityDataList cloudDataList = new EntityDataList();
        // Null and empty strings both fall through to the else branch.
        if (cloudDataString != string.Empty && cloudDataString != null)
        {
            cloudDataList = JsonUtility.FromJson<EntityDataList>(Decrypt.DecryptString(cloudDataString));
            // Cloud wins on a tie or a higher count: local 12 vs cloud 12 takes the cloud list,
            // which SaveEntityDataList then writes locally and uploads with its counter raised to
            // 13. If the cloud count is lower, nothing is written.
            if (cloudDataList.transactions >= this.entityDataList.transactions)
            {
                Debug.Log(string.Format("Overriding local save data with cloud data t: {0} vs t: {1}", cloudDataList.transactions, this.entityDataList.transactions));
                this.entityDataList = cloudDataList;
                SaveEntityDataList(cloudDataList);
            }
        }
        else
        {
            Debug.Log("No Cloud Data");
            // With no cloud data, the local list is saved, which bumps its counter and uploads it.
            SaveEntityDataList(this.entityDataList);
        }
        // Resolution is reported in every case, including when the local copy is kept.
        PlayFabManager.Instance.ReportResolution();
    }

    public Character GetCharacterData(string _entityName, int _entityLevel = 0)
    {
        if (_entityName == null)
        {
            _entityName = "Buddy";
        }

        int playerEntityLevel = _entityLevel;
        int playerEntityQuantity = 0;

        // A level of 0 means use the saved level and quantity; any other level is used as given
        // and the quantity is left at 0.
        if (playerEntityLevel == 0)
        {
            playerEntityLevel = 1;
            playerEntityQuantity = 0;
            playerEntityQuantity = GetCharacterQuantity(_entityName);
            playerEntityLevel = GetCharacterLevel(_entityName);
        }

        // Stats are stored per level starting at index 0, and levels past the end are clamped:
        // saved level 45 with 30 stat entries uses index 29 and returns level 30.
        int index = playerEntityLevel;
        index--;
        CharacterStats SOentityData = Resources.Load(string.Format(@"CharacterData/Stats/{0}", _entityName)) as CharacterStats;
        if (SOentityData == null)
        {
            Debug.Log("CharacterData/Stats/" + _entityName + " does not exist");
            return null;
        }
        if (index >= SOentityData.statList.Count)
        {
            index = SOentityData.statList.Count - 1;
        }
        Character returnEntityData = SOentityData.statList[index].CloneCharacter(); // prevents mutation of original SO
        returnEntityData.name = _entityName;
        returnEntityData.level = (index + 1);
        returnEntityData.quantity = playerEntityQuantity;
        return returnEntityData;

    }

    public void AddHeroCard(CharacterNameDB.rowIds _name, int _quantity)
    {
        string indexName = _name.ToString();
        // GetEntity returns the stored object itself, so the quantity is added in place before
        // saving; an unknown name gets a new level-1 entry.
        Entity tempEntity = GetEntity(indexName);

        if (tempEntity != null)
        {
            tempEntity.quantity += _quantity;
            SaveEntityData(tempEntity);
        }
        else
        {
            SaveEntityData(new Entity { name = indexName, level = 1, quantity = _quantity });
        }
    }

    public void UnlockHero(CharacterNameDB.rowIds _name)
    {
        string indexName = _name.ToString();
        // Same pattern as AddHeroCard, setting the unlock flag; the action is reported whether or
        // not the hero was already stored.
        Entity tempEntity = GetEntity(indexName);

        if (tempEntity != null)
        {
            tempEntity.unlocked = true;
            SaveEntityData(tempEntity);
        }
        else
        {
            SaveEntityData(new Entity { name = indexName, level = 1, quantity = 0, unlocked = true });
        }

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUnlockHero, new string[1] { _name.ToString() });
    }
    /// <summary>
    /// Get List Of Unlocked Heroes, for checking rank completion
    /// </summary>
    /// <returns></returns>
    public List<string> GetListOfUnlockedHeroes()
    {
        List<string> returnList = new List<string>();
        // Only names listed in the character metadata are considered; save entries with other
        // names are ignored.
        foreach (CharacterMetadata character in CharacterDataUtility.Instance.characterMetadata.list)
        {
            if (IsUnlocked(character.name))
            {
                returnList.Add(character.name);
            }
        }
        return returnList;
    }

    public Entity GetEntity(string _name)
    {
        // Returns the first matching entry and logs when none exists.
        for (int i = 0; i < entityDataList.pList.Count; i++)
        {
            if (entityDataList.pList[i].name == _name)
            {

                return entityDataList.pList[i];
            }
        }
        Debug.Log(string.Format("Entity {0} does not exist in player's save data", _name));
        return null;
    }

    public int GetCharacterLevel(string _name)
    {
        for (int i = 0; i < entityDataList.pList.Count; i++)
        {
            if (entityDataList.pList[i].name == _name)
            {
                // Saved levels are clamped to 1..9999, so GetCharacterData never derives a
                // negative stat index from saved data.
                int level = entityDataList.pList[i].level;
                level = Mathf.Clamp(level, 1, 9999); // Prevents non-existent levels to not be disabled
                return level;
            }
        }
        return 1; // if char does not exist own level
    }

    public int GetCharacterQuantity(string _name)
    {
        for (int i = 0; i < entityDataList.pList.Count; i++)
        {
            if (entityDataList.pList[i].name == _name)
            {
                return entityDataList.pList[i].quantity;
            }
        }
        return 0;
    }

    public bool HasCharacter(string _name)
    {
        // True for any stored entry, unlocked or not.
        for (int i = 0; i < entityDataList.pList.Count; i++)
        {
            if (_name == entityDataList.pList[i].name)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsUnlocked(string _name)
    {
        for (int i = 0; i < entityDataList.pList.Count; i++)
        {
            if (_name == entityDataList.pList[i].name)
            {
                return entityDataList.pList[i].unlocked;
            }
        }
        return false;
    }

    /// <summary>
    /// For onboarding test players and editor/demo, all player owned common and rare units are unlocked
    /// </summary>
    public void UnlockCommonRareEntitiesInPossession()
    {
        // Each of the three named heroes is saved unlocked with level 1 and 10 cards unless
        // already unlocked; a stored but locked entry is replaced by the new one, since
        // SaveEntityData matches by name.
        if (!CharacterDataManager.Instance.IsUnlocked("Cluck"))
        {
            CharacterDataManager.Instance.SaveEntityData(new Entity { name = "Cluck", level = 1, quantity = 10, unlocked = true });
        }
        if (!CharacterDataManager.Instance.IsUnlocked("Hurg"))
        {
            CharacterDataManager.Instance.SaveEntityData(new Entity { name = "Hurg", level = 1, quantity = 10, unlocked = true });
        }
        if (!CharacterDataManager.Instance.IsUnlocked("Scorch"))
        {
            CharacterDataManager.Instance.SaveEntityData(new Entity { name = "Scorch", level = 1, quantity = 10, unlocked = true });
        }

        for (int i = 0; i < entityDataList.pList.Count; i++)
        {
            // Unlocks, in place, every stored entry whose rarity value is 1 or lower.
            if (CharacterDataUtility.Instance.GetCharacterRarity(entityDataList.pList[i].name) <= 1) // 0 and 1 common and rare
            {
                entityDataList.pList[i].unlocked = true;
            }
        }

        if (SceneManager.GetActiveScene().name == "Menu")
        {
            HeroPanelManager.Instance.RefreshCollection(RefreshMode.ALL);
        }

        // A single save then writes every change made above and bumps the counter once.
        SaveEntityDataList(entityDataList);
    }


}
