/*
 * Keeps each player's upgrade progress for the LIFE, BOOM and PLASMA tech lines and answers
 * lookups against per-tier design data. Awake builds the save path, writes initData if no file
 * exists, then loads. When logged in, it loads from PlayFab and merges through ResolveLoadedData;
 * otherwise it reads the local file. Every change goes through SaveTechData, which encrypts the
 * JSON, writes the file, replaces activeTechData and uploads the same string. Getters switch on
 * TechType and index the matching TechData tiers, where levels count from 1 and arrays from 0.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using Google2u;

public class TechDataManager : MonoBehaviour
{
    /// <summary>
    /// Source of the tier icons looked up by name in GetIcon.
    /// </summary>
    [SerializeField] private SpriteAtlas atlas;

    public TechData lifeTechData;
    public TechData boomTechData;
    public TechData plasmaTechData;

    /// <summary>
    /// The player's live progress: levels per tier and selected tier per line, read by every
    /// getter.
    /// </summary>
    private TechSaveData activeTechData;
    /// <summary>
    /// Starting progress, written only when no save file exists.
    /// </summary>
    public TechSaveData initData;

    /// <summary>
    /// The number of power entries in LIFE tier 0 serves as the max level for all lines in the
    /// bonus check.
    /// </summary>
    public int maxTechLevel => lifeTechData.tiers[0].power.Count;

    //------------
    //              DATA MANAGING

    private string dataPath;
    private static TechDataManager _instance;
    public static TechDataManager Instance { get { return _instance; } }

    /// <summary>
    /// The first instance becomes the singleton; the path must be set before InitializeData and
    /// LoadTechData, which both use it.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        //Set the data path
        string fileName = "TechSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, fileName);

        //Initialize the data if it doesnt exist
        InitializeData();

        // When logged in, this reads the local file first, and the cloud result arrives later
        // through ResolveLoadedData.
        LoadTechData();
    }

    /// <summary>
    /// Writes initData both locally and to the cloud only when there is no save file yet, and
    /// leaves existing progress untouched.
    /// </summary>
    private void InitializeData() //will save initialized data to local and cloud, IF no data is availible
    {
        if (!File.Exists(dataPath))
        {
            SaveTechData(initData);
        }
    }

    /// <summary>
    /// The path is rebuilt here because the context menu can run outside play mode, where Awake
    /// hasn't set dataPath.
    /// </summary>
    [ContextMenu("Erase Data")]
    public void EraseData()
    {
        string fileName = "TechSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, fileName);
        File.Delete(dataPath);

        // In play mode, a fresh initData save replaces the deleted file at once.
        if (Application.isPlaying) //don't call when on context menu in Editor
            InitializeData();
    }

    //database saving and loading
    private void SaveTechData(TechSaveData newData)
    {
        // The encrypted string is reused for the cloud upload, so both copies decrypt through the
        // same Decrypt.DecryptString.
        string saveString = Encrypt.EncryptString(JsonUtility.ToJson(newData));

        File.WriteAllText(dataPath, saveString);

        // activeTechData is replaced by a copy of the saved object.
        activeTechData = JsonUtility.FromJson<TechSaveData>(JsonUtility.ToJson(newData));

        // The upload is skipped when no PlayFabManager instance exists; the local write has
        // already happened.
        if (PlayFabManager.Instance != null)
            PlayFabManager.Instance.SaveDataToPlayFab("TechSaveData", saveString);
    }

    /// <summary>
    /// Entry point for loading: the local file, then PlayFab as well when logged in.
    /// </summary>
    public void LoadTechData()
    {
        if (PlayFabManager.loggedIn)
        {
            LoadLocalData();
            PlayFabManager.Instance.LoadDataFromPlayFab("TechSaveData", ResolveLoadedData);
            return;
        }
        LoadLocalData();
    }

    /// <summary>
    /// Reads, decrypts and parses the local file; if it is missing, it only logs and activeTechData
    /// keeps its value.
    /// </summary>
    private void LoadLocalData()
    {
        //From Local Data
        if (File.Exists(dataPath))
        {
            string dataString = Decrypt.DecryptString(File.ReadAllText(dataPath));
            activeTechData = JsonUtility.FromJson<TechSaveData>(dataString);
        }
        else
        {
            Debug.Log("Can't load data");
        }
    }

    /// <summary>
    /// Callback for the cloud load; every path ends by reporting resolution to PlayFabManager.
    /// </summary>
    private void ResolveLoadedData(string cloudDataString)
    {
        var cloudData = new TechSaveData();
        // An empty cloud string means nothing is stored online.
        if (!string.IsNullOrEmpty(cloudDataString))
        {
            cloudData = JsonUtility.FromJson<TechSaveData>(Decrypt.DecryptString(cloudDataString));

            // The higher totalProgress wins, and a tie goes to the cloud copy.
            if (cloudData.totalProgress >= activeTechData.totalProgress)
            {
                Debug.Log("Overriding local save data with cloud data");

                activeTechData = cloudData;
                // Saving the cloud copy also writes it to the local file and uploads it again.
                SaveTechData(cloudData);
            }
        }
        else
        {
            Debug.Log("No Cloud Data");

            // With no cloud save, the in-memory data is pushed up.
            SaveTechData(activeTechData); //send data up the cloud
        }

        // Called on every path, including when local data was kept.
        PlayFabManager.Instance.ReportResolution(); //report data is resolved
    }

    /// <summary>
    /// Adds one level to the given tier, capped at 20 (a level of 20 stays 20), then saves locally
    /// and to the cloud on every call.
    /// </summary>
    public void LevelUpAndSaveData(TechType _techType, int _tierIndex) //call this anytime you want to level up
    {
        switch (_techType)
        {
            case TechType.LIFE:
                activeTechData.lifeTechLevels[_tierIndex] = Mathf.Clamp(activeTechData.lifeTechLevels[_tierIndex] + 1, 0, 20);
                break;
            case TechType.BOOM:
                activeTechData.boomTechLevels[_tierIndex] = Mathf.Clamp(activeTechData.boomTechLevels[_tierIndex] + 1, 0, 20);
                break;
            case TechType.PLASMA:
                activeTechData.plasmaTechLevels[_tierIndex] = Mathf.Clamp(activeTechData.plasmaTechLevels[_tierIndex] + 1, 0, 20);
                break;
        }
        SaveTechData(activeTechData);
    }

    /// <summary>
    /// Stores the chosen tier index for the line as given and saves at once.
    /// </summary>
    public void SetSelectionAndSaveData(TechType _techType, int _tierIndex) //call this anytime a player changes their selection
    {
        switch (_techType)
        {
            case TechType.LIFE:
                activeTechData.selectedLifeTechTierIndex = _tierIndex;
                break;
            case TechType.BOOM:
                activeTechData.selectedBoomTechTierIndex = _tierIndex;
                break;
            case TechType.PLASMA:
                activeTechData.selectedPlasmaTechTierIndex = _tierIndex;
                break;
        }
        SaveTechData(activeTechData);
    }

    /// <summary>
    /// Returns the saved selected tier index for the line, or 0 for an unmatched TechType.
    /// </summary>
    public int GetSelectedTechTier(TechType techType) //indicate which tech line to refer to
    {
        int selectionIndex = 0;

        switch (techType)
        {
            case TechType.LIFE:
                selectionIndex = activeTechData.selectedLifeTechTierIndex;
                break;
            case TechType.BOOM:
                selectionIndex = activeTechData.selectedBoomTechTierIndex;
                break;
            case TechType.PLASMA:
                selectionIndex = activeTechData.selectedPlasmaTechTierIndex;
                break;
        }
        return selectionIndex;
    }

    /// <summary>
    /// Returns the stored level of one tier; it is 1-based when passed on to the power and cost
    /// lookups.
    /// </summary>
    public int GetCurrentLevel(int tierIndex, TechType techType)
    {
        int levelIndex = 0;

        switch (techType)
        {
            case TechType.LIFE:
                levelIndex = activeTechData.lifeTechLevels[tierIndex];
                break;
            case TechType.BOOM:
                levelIndex = activeTechData.boomTechLevels[tierIndex];
                break;
            case TechType.PLASMA:
                levelIndex = activeTechData.plasmaTechLevels[tierIndex];
                break;
        }
        return levelIndex;
    }

    /// <summary>
    /// Precondition: level runs from 1 up to the tier's power count, because it indexes power[level
    /// - 1].
    /// </summary>
    public int GetRawPowerValue(int tierIndex, TechType techType, int level)
    {
        int power = 0;

        int indexAdjust = level - 1; // This is called because a Level is human friendly: Level 1, 2 ... eg. Level = 1, Power is the first Element of Power Array

        switch (techType)
        {
            case TechType.LIFE:
                power = lifeTechData.tiers[tierIndex].power[indexAdjust];
                break;
            case TechType.BOOM:
                power = boomTechData.tiers[tierIndex].power[indexAdjust];
                break;
            case TechType.PLASMA:
                power = plasmaTechData.tiers[tierIndex].power[indexAdjust];
                break;
        }
        return power;
    }

    /// <summary>
    /// Only loot slots 0 and 1 exist; any other index logs a warning and returns Loot.None.
    /// </summary>
    public Loot GetLootRequired(int tierIndex, TechType techType, int lootIndex)
    {
        Loot loot = Loot.None;
        switch (lootIndex)
        {
            case 0:
                switch (techType)
                {
                    case TechType.LIFE:
                        loot = lifeTechData.tiers[tierIndex].loot0; //life line loot0 type
                        break;
                    case TechType.BOOM:
                        loot = boomTechData.tiers[tierIndex].loot0; //boom line loot0 type
                        break;
                    case TechType.PLASMA:
                        loot = plasmaTechData.tiers[tierIndex].loot0; //Plasma line loot 0 type
                        break;
                }
                break;
            case 1:
                switch (techType)
                {
                    case TechType.LIFE:
                        loot = lifeTechData.tiers[tierIndex].loot1; //life line loot1 type
                        break;
                    case TechType.BOOM:
                        loot = boomTechData.tiers[tierIndex].loot1; //boom line loot1 type
                        break;
                    case TechType.PLASMA:
                        loot = plasmaTechData.tiers[tierIndex].loot1; //Plasma line loot 1 type
                        break;
                }
                break;
            default:
                Debug.LogWarning("No such loot index exists");
                break;
        }
        return loot;
    }

    /// <summary>
    /// Levels above 20 cost 0; otherwise level 1 reads element 0 of loot0Cost or loot1Cost.
    /// </summary>
    public int GetLootCost(int tierIndex, TechType techType, int level, int lootIndex)
    {
        int lootCost = 0;

        if (level > 20)
        {
            return lootCost;
        }

        int costIndex = level - 1;

        switch (lootIndex)
        {
            case 0:
                switch (techType)
                {
                    case TechType.LIFE:
                        lootCost = lifeTechData.tiers[tierIndex].loot0Cost[costIndex]; // life tech amount of loot0 required
                        break;
                    case TechType.BOOM:
                        lootCost = boomTechData.tiers[tierIndex].loot0Cost[costIndex]; //boom tech amount of loot0 required
                        break;
                    case TechType.PLASMA:
                        lootCost = plasmaTechData.tiers[tierIndex].loot0Cost[costIndex];
                        break;
                }
                break;
            case 1:
                switch (techType)
                {
                    case TechType.LIFE:
                        lootCost = lifeTechData.tiers[tierIndex].loot1Cost[costIndex]; // life tech amount of loot1 required
                        break;
                    case TechType.BOOM:
                        lootCost = boomTechData.tiers[tierIndex].loot1Cost[costIndex]; //boom tech amount of loot1 required
                        break;
                    case TechType.PLASMA:
                        lootCost = plasmaTechData.tiers[tierIndex].loot1Cost[costIndex];
                        break;
                }
                break;
            default:
                Debug.LogWarning("No such loot index exists");
                break;
        }

        return lootCost;
    }

    /// <summary>
    /// Uses the same 1-based level to 0-based index rule, and returns 0 above level 20.
    /// </summary>
    public int GetHexCost(int tierIndex, TechType techType, int level) //Cost in HEXCOIN, which is used for upgrading, unrelated to "Resource->Loot"
    {
        int hexCoinCost = 0;

        if (level <= 20)
        {
            int indexAdjust = level - 1; // This is called because a Level is human friendly: Level 1, 2 ... eg. Level = 1, Cost is the first Element of Cost Array

            switch (techType)
            {
                case TechType.LIFE:
                    hexCoinCost = lifeTechData.tiers[tierIndex].hexCoinCost[indexAdjust];
                    break;
                case TechType.BOOM:
                    hexCoinCost = boomTechData.tiers[tierIndex].hexCoinCost[indexAdjust];
                    break;
                case TechType.PLASMA:
                    hexCoinCost = plasmaTechData.tiers[tierIndex].hexCoinCost[indexAdjust];
                    break;
            }
        }
        return hexCoinCost;
    }

    /// <summary>
    /// Sprite names join the tier index and a line letter, for example tier 2 of BOOM gives "T2B".
    /// </summary>
    public Sprite GetIcon(int tierIndex, TechType techType)
    {
        string spriteName = string.Empty;

        switch (techType)
        {
            case TechType.BOOM:
                spriteName = string.Format("T{0}B", tierIndex);
                break;
            case TechType.LIFE:
                spriteName = string.Format("T{0}L", tierIndex);
                break;
            case TechType.PLASMA:
                spriteName = string.Format("T{0}P", tierIndex);
                break;
        }

        return atlas.GetSprite(spriteName);
    }

    /// <summary>
    /// Looks up the tier's TechDB row and returns its text in GameManager.language; the row
    /// defaults to T1Life if the TechType is unmatched.
    /// </summary>
    public string GetDisplayName(int tierIndex, TechType techType)
    {
        TechDB.rowIds name = TechDB.rowIds.T1Life;

        switch (techType)
        {
            case TechType.LIFE:
                name = lifeTechData.tiers[tierIndex].name;
                break;
            case TechType.BOOM:
                name = boomTechData.tiers[tierIndex].name;
                break;
            case TechType.PLASMA:
                name = plasmaTechData.tiers[tierIndex].name;
                break;
        }

        return TechDB.Instance.GetRow(name).GetStringDataByIndex(GameManager.language);
    }

    /// <summary>
    /// Power of the selected tier at its current level, scaled by the line's bonus. Example: raw
    /// 100 with a bonus of 0.1 gives 110.
    /// </summary>
    public float GetSelectedTechTotalPower(TechType techType) //returns Damage, Life, or Power based on the selected tech that you indicate.
    {
        int selectedTierIndex = GetSelectedTechTier(techType);

        int currentLevel = GetCurrentLevel(selectedTierIndex, techType);

        float returnValue = GetRawPowerValue(selectedTierIndex, techType, currentLevel) * (1 + GetTotalTechBonusPercentage(techType));

        return returnValue;
    }

    /// <summary>
    /// Returns only the extra power, raw power times the bonus percentage; passing -1 for an
    /// argument means the selected tier or current level.
    /// </summary>
    public float GetTechBonusPower(TechType techType, int tierIndex = -1, int level = -1)
    {
        int selectedTierIndex = GetSelectedTechTier(techType);
        int currentLevel = GetCurrentLevel(selectedTierIndex, techType);

        if (tierIndex != -1)
        {
            selectedTierIndex = tierIndex;
        }
        if (level != -1)
        {
            currentLevel = level;
        }

        // The bonus percentage always comes from the whole line, whichever tierIndex is passed.
        float returnValue = GetRawPowerValue(selectedTierIndex, techType, currentLevel) * GetTotalTechBonusPercentage(techType);

        return returnValue;
    }

    /// <summary>
    /// Adds techBonusPerMaxLevel for each tier of the line that sits at maxTechLevel. Example: two
    /// maxed tiers at 0.05 each give 0.1.
    /// </summary>
    public float GetTotalTechBonusPercentage(TechType techType)
    {
        float bonusPercentage = 0f;

        // For an unmatched TechType the list stays empty, so the result is 0.
        List<int> lines = new List<int>();

        switch (techType)
        {
            case TechType.LIFE:
                lines = activeTechData.lifeTechLevels;
                break;
            case TechType.PLASMA:
                lines = activeTechData.plasmaTechLevels;
                break;
            case TechType.BOOM:
                lines = activeTechData.boomTechLevels;
                break;
            default:
                Debug.Log("Not a TechType");
                break;
        }

        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i] == maxTechLevel)
            {
                bonusPercentage += GameSettings.techBonusPerMaxLevel;
            }
        }
        return bonusPercentage;
    }

    /// <summary>
    /// Builds the description text: the tier's first text, a space, and the ability text filled in
    /// and colored with a rich-text tag.
    /// </summary>
    public string GetTechDescription(TechType techType, int tierIndex)
    {
        string returnString = string.Empty;

        TechDescriptionDB.rowIds description = TechDescriptionDB.rowIds.Null;
        AbilityDescriptionDB.rowIds secondPartOfDescript = AbilityDescriptionDB.rowIds.ACIDPROOF;

        switch (techType)
        {
            case TechType.BOOM:
                description = boomTechData.tiers[tierIndex].descript1;
                secondPartOfDescript = boomTechData.tiers[tierIndex].descript2;
                break;
            case TechType.LIFE:
                description = lifeTechData.tiers[tierIndex].descript1;
                secondPartOfDescript = lifeTechData.tiers[tierIndex].descript2;
                break;
            case TechType.PLASMA:
                description = plasmaTechData.tiers[tierIndex].descript1;
                secondPartOfDescript = plasmaTechData.tiers[tierIndex].descript2;
                break;
        }

        // A Null first description yields an empty string, and the ability part is skipped as
        // well.
        if (description != TechDescriptionDB.rowIds.Null)
        {
            returnString = TechDescriptionDB.Instance.GetRow(description).GetStringDataByIndex(GameManager.language) + " ";

            string extendedDescriptionString = AbilityDescriptionDB.Instance.GetRow(secondPartOfDescript).GetStringDataByIndex(GameManager.language);

            // Only texts with a {0} placeholder get the tier's ability value inserted.
            if (extendedDescriptionString.Contains("{0}"))
            {
                extendedDescriptionString = string.Format(extendedDescriptionString, GetAbilityValue(techType, tierIndex));
            }

            extendedDescriptionString = string.Format("<color=#00ddff>{0}</color>", extendedDescriptionString);

            returnString += extendedDescriptionString;
        }

        return returnString;
    }

    /// <summary>
    /// Returns the tier's ability ID, or ACIDPROOF for an unmatched TechType.
    /// </summary>
    public AbilityDB.rowIds GetAbility(TechType techType, int tierIndex)
    {
        AbilityDB.rowIds returnAbility = AbilityDB.rowIds.ACIDPROOF;

        switch (techType)
        {
            case TechType.BOOM:
                returnAbility = boomTechData.tiers[tierIndex].ability;
                break;
            case TechType.LIFE:
                returnAbility = lifeTechData.tiers[tierIndex].ability;
                break;
            case TechType.PLASMA:
                returnAbility = plasmaTechData.tiers[tierIndex].ability;
                break;
        }
        return returnAbility;
    }

    /// <summary>
    /// Value inserted into the {0} of the ability description; it is 0 for an unmatched TechType.
    /// </summary>
    public float GetAbilityValue(TechType techType, int tierIndex)
    {
        float returnAbilityValue = 0;

        switch (techType)
        {
            case TechType.BOOM:
                returnAbilityValue = boomTechData.tiers[tierIndex].abilityValue;
                break;
            case TechType.LIFE:
                returnAbilityValue = lifeTechData.tiers[tierIndex].abilityValue;
                break;
            case TechType.PLASMA:
                returnAbilityValue = plasmaTechData.tiers[tierIndex].abilityValue;
                break;
        }

        return returnAbilityValue;
    }

    /// <summary>
    /// Returns the tier's abilityLimit, or 0 for an unmatched TechType.
    /// </summary>
    public int GetAbilityLimit(TechType techType, int tierIndex)
    {
        int returnLimit = 0;

        switch (techType)
        {
            case TechType.BOOM:
                returnLimit = boomTechData.tiers[tierIndex].abilityLimit;
                break;
            case TechType.LIFE:
                returnLimit = lifeTechData.tiers[tierIndex].abilityLimit;
                break;
            case TechType.PLASMA:
                returnLimit = plasmaTechData.tiers[tierIndex].abilityLimit;
                break;
        }
        return returnLimit;
    }
}
