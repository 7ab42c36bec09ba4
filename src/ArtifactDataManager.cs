/*
 * Keeps each artifact's level and the selected artifact in an encrypted JSON file under
 * persistentDataPath and uploads every save to PlayFab. Awake sets up the single instance, writes
 * initData if no file exists, then loads. When logged in it reads the local copy first and then
 * asks PlayFab for the cloud copy; ResolveLoadedData keeps whichever has the higher or equal
 * transactions count. Per-level costs, loot and power come from the artifactData asset, indexed by
 * the saved level minus one.
 */
using UnityEngine;
using System.IO;
using Google2u;

public class ArtifactDataManager : MonoBehaviour {

    public ArtifactData artifactData;

    ArtifactSaveData activeArtifactData;

    public ArtifactSaveData initData;
    string dataPath;

    /// <summary>
    /// The cap comes from the first artifact's power list length and is applied to every artifact.
    /// </summary>
    private int maxLevel
    {
        get { return artifactData.stats[0].power.Count; }
    }

    private static ArtifactDataManager _instance;
    public static ArtifactDataManager Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        else if (_instance != this)
        {
            Destroy(gameObject);
            // Returning stops a duplicate from touching the save file or loading data.
            return;
        }

        string dataFileName = "ArtifactSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, dataFileName);

        InitializeData();

        LoadArtifactData();
    }

    private void InitializeData()
    {
        if (!File.Exists(dataPath))
        {
            // Going through SaveArtifactData means the first save also bumps transactions and
            // uploads to PlayFab when a PlayFabManager exists.
            SaveArtifactData(initData);
        } 
    }

    /// <summary>
    /// Can be run from the component's context menu in the Inspector. The path is rebuilt here
    /// because Awake may not have run in edit mode, and the file is rewritten from initData only
    /// during play.
    /// </summary>
    [ContextMenu("Erase Data")]
    public void EraseData()
    {
        string dataFileName = "ArtifactSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, dataFileName);
        File.Delete(dataPath);
        if (Application.isPlaying)
        {
            InitializeData();
        }
    }

    private void SaveArtifactData(ArtifactSaveData newData)
    {
        // Every save raises the counter before it is serialized, which is what ResolveLoadedData
        // compares to decide whether the local or cloud copy wins.
        newData.transactions++;
        string jsonData = Encrypt.EncryptString(JsonUtility.ToJson(newData));
        File.WriteAllText(dataPath, jsonData);

        activeArtifactData = newData;

        if (PlayFabManager.Instance)
        {
            PlayFabManager.Instance.SaveDataToPlayFab("ArtifactSaveData", jsonData);
        }
    }

    public void LoadArtifactData()
    {
        if (PlayFabManager.loggedIn)
        {
            LoadLocalData();
            // The local copy must be loaded first so that ResolveLoadedData has a transactions
            // count to compare against when the cloud data arrives.
            PlayFabManager.Instance.LoadDataFromPlayFab("ArtifactSaveData", ResolveLoadedData);
        }
        else
            LoadLocalData();
    }

    private void LoadLocalData()
    {
        if(File.Exists(dataPath))
        {
            string jsonData = Decrypt.DecryptString(File.ReadAllText(dataPath));
            activeArtifactData = JsonUtility.FromJson<ArtifactSaveData>(jsonData);
        }
        else
        {
            Debug.Log("Can't load data");
        }
    }

    private void ResolveLoadedData(string cloudDataString)
    {
        ArtifactSaveData cloudData = new ArtifactSaveData();

        if(cloudDataString != string.Empty && cloudDataString != null)
        {
            cloudData = JsonUtility.FromJson<ArtifactSaveData>(Decrypt.DecryptString(cloudDataString));

            // Ties go to the cloud. Example: cloud at 5 and local at 4, so the cloud copy is
            // adopted and saved, which raises it to 6 both locally and in the upload.
            if(cloudData.transactions >= activeArtifactData.transactions)
            {
                Debug.Log("Overriding local save data with cloud data");
                activeArtifactData = cloudData;
                SaveArtifactData(cloudData);
            }
        } 
        else
        {
            Debug.Log("No Cloud Data");
            // With no cloud copy, the local data is saved again, which raises its counter and
            // uploads it.
            SaveArtifactData(activeArtifactData);
        }

        PlayFabManager.Instance.ReportResolution();
    }

    //---------------------------
    //All the getset functions -
    //-------------------------
    #region getsetter

    #region data control

    public void UnlockAndSaveData(int artifactIndex)
    {
        // When levels is too short to hold this index, it is passed to VelvelinTools.ResizeList
        // with index + 1 before it is read.
        if(activeArtifactData.levels.Count <= artifactIndex)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, artifactIndex + 1);
        }

        // The level rises by one but is clamped to maxLevel. With five power entries, an artifact
        // at level 5 stays at 5, yet it is still saved and selected.
        activeArtifactData.levels[artifactIndex] = Mathf.Clamp(activeArtifactData.levels[artifactIndex] + 1, 0, maxLevel);

        activeArtifactData.selectedArtifact = artifactIndex;

        SaveArtifactData(activeArtifactData);
        if(ArtifactPanelManager.Instance)
        {
            ArtifactPanelManager.Instance.RefreshPanel();
        }
    }

    public void LevelUpAndSaveData(int artifactIndex)
    {
        if (activeArtifactData.levels.Count <= artifactIndex)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, artifactIndex + 1);
        }

        activeArtifactData.levels[artifactIndex] = Mathf.Clamp(activeArtifactData.levels[artifactIndex] + 1, 0, maxLevel);

        SaveArtifactData(activeArtifactData);
    }

    public void SetSelectionAndSaveData(int index)
    {
        activeArtifactData.selectedArtifact = index;
        SaveArtifactData(activeArtifactData);
    }

    #endregion

    #region get set

    public ArtifactDB.rowIds GetSelectedArtifact()
    {
        // A negative saved selection is clamped up, so -1 reads the first artifact's name.
        return artifactData.stats[Mathf.Clamp(activeArtifactData.selectedArtifact, 0, int.MaxValue)].artifactName;
    }

    public int GetSelectedArtifactIndex()
    {
        return activeArtifactData.selectedArtifact;
    }

    public int GetArtifactLevel(int index)
    {
        if (activeArtifactData.levels.Count <= index)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, index + 1);
        }
        return activeArtifactData.levels[index];
    }

    public int GetUnlockCost(int index)
    {
        return artifactData.stats[index].unlockCost;
    }

    public float GetPowerValue(int index)
    {
        int lvl = GetArtifactLevel(index);
        // A locked artifact at level 0 reports its level-1 power so the info text still shows a
        // value.
        if(lvl == 0)
        {
            lvl++;
        }

        if (activeArtifactData.levels.Count <= lvl)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, lvl + 1);
        }
        return artifactData.stats[index].power[lvl - 1];
    }

    public int GetUseLimit(int index)
    {
        return artifactData.stats[index].useLimit;
    }

    public Loot GetLootRequired(int index, int lootIndex)
    {
        Loot l = Loot.None;

        if (activeArtifactData.levels.Count <= index)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, index + 1);
        }

        if (lootIndex == 0)
        {
            // The list index is the current level minus one, so this is only valid for an unlocked
            // artifact at level 1 or more. Any lootIndex other than 0 or 1 logs a warning and
            // returns Loot.None.
            l = artifactData.stats[index].loot0[activeArtifactData.levels[index] - 1];
        }
        else if(lootIndex == 1)
        {
            l = artifactData.stats[index].loot1[activeArtifactData.levels[index] - 1];
        }
        else
        {
            Debug.LogWarning("No such loot index exists");
        }

        return l;
    }

    public int GetLootCost(int index, int lootIndex)
    {
        int lootCost = 0;
        if (activeArtifactData.levels.Count <= index)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, index + 1);
        }

        if (lootIndex == 0)
        {
            
            // Uses the same level-minus-one index as GetLootRequired; an unknown lootIndex returns
            // 0 after the warning.
            lootCost = artifactData.stats[index].loot0Cost[activeArtifactData.levels[index] - 1];
        }
        else if (lootIndex == 1)
        {
            lootCost = artifactData.stats[index].loot1Cost[activeArtifactData.levels[index] - 1];
        }
        else
        {
            Debug.LogWarning("No such loot index exists");
        }

        return lootCost;
    }

    public int GetHexCost(int index)
    {
        if (activeArtifactData.levels.Count <= index)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, index + 1);
        }

        // Cost of the next step from the current level; level 0 would give index -1.
        return artifactData.stats[index].hexCoinCost[activeArtifactData.levels[index] - 1];
    }

    public int GetMedalCost(int index)
    {
        if (activeArtifactData.levels.Count <= index)
        {
            VelvelinTools.ResizeList(activeArtifactData.levels, index + 1);
        }

        return artifactData.stats[index].medalsCost[activeArtifactData.levels[index] - 1];
    }

    public Sprite GetIcon(int index)
    {
        // The sprite is found by position in Resources, so index 3 loads "Artifacts/Artifact3".
        return Resources.Load<Sprite>("Artifacts/Artifact" + index);
    }

    public string GetDisplayName(int index)
    {
        return ArtifactDB.Instance.GetRow(artifactData.stats[index].artifactName).GetStringDataByIndex(GameManager.language);
    }

    public string GetInfo(int index)
    {
        // The localized text is used as a format string with the power value in place of {0}.
        return string.Format(ArtifactInfoDB.Instance.GetRow(artifactData.stats[index].artifactInfo).GetStringDataByIndex(GameManager.language), GetPowerValue(index));
    }
    #endregion

    

    #endregion 
}
