/*
 * Keeps the player's loot as loot-type and quantity pairs. The data is stored as encrypted JSON in
 * a file under persistentDataPath and sent to PlayFab on every save when a PlayFabManager exists.
 * Awake seeds the file if it is missing and then loads it. Every save increments the transactions
 * counter, and ResolveLoadedData uses that counter to choose between the cloud and local copies.
 * Callers change quantities through SaveNewLootData, which saves and reports OnUpdateLoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Google2u;

public class LootDataManager : MonoBehaviour
{
    private static LootDataManager _instance;
    public static LootDataManager Instance { get { return _instance; } }

    public LootDataList initList;

    private LootDataList activeLootData;

    private string dataPath;

    private void Awake()
    {
        #region Singleton
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        #endregion

        String saveFile = "LootSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, saveFile);
        InitializeData();
        LoadLootData();        
    }

    private void InitializeData()
    {
        if (!System.IO.File.Exists(dataPath))
        {
            activeLootData = new LootDataList();
            activeLootData.list = new List<LootData>();

            // The seed list is emptied before saving, so a new file starts with no loot whatever
            // initList held. SaveLootData also increments initList.transactions in place and makes
            // initList the active data.
            initList.list = new List<LootData>();

            SaveLootData(initList);
        }
    }

    [ContextMenu("Erase Data")]
    public void EraseData()
    {
        String saveFile = "LootSaveData";
        dataPath = Path.Combine(Application.persistentDataPath, saveFile);
        System.IO.File.Delete(dataPath);
        if (activeLootData != null)
            activeLootData.list = new List<LootData>();
        InitializeData();

        if (Application.isPlaying)
            InitializeData();
    }

    private void SaveLootData(LootDataList newData)
    {
        //Setup File
        newData.transactions += 1;
        string jsonString = JsonUtility.ToJson(newData);
        jsonString = Encrypt.EncryptString(jsonString);
        
        //Create Save Data
        System.IO.File.WriteAllText(dataPath, jsonString);

        //Write Check
        Debug.Log("Data Write success");

        //Assign the current Data as the new save
        activeLootData = newData;

        //Save to the cloud
        if (PlayFabManager.Instance)
        {
            // Every local write also pushes the same encrypted string to the cloud under the same
            // key name as the local file.
            PlayFabManager.Instance.SaveDataToPlayFab("LootSaveData", jsonString);
        }
    }

    public void LoadLootData()
    {
        if (PlayFabManager.loggedIn)
        {
            // Local data loads first, so activeLootData holds a transaction counter before the
            // cloud callback compares against it.
            LoadLocalData();
            PlayFabManager.Instance.LoadDataFromPlayFab("LootSaveData", ResolveLoadedData);
        }
        else
        {
            LoadLocalData();
        }
    }

    void LoadLocalData()
    {
        if (System.IO.File.Exists(dataPath))
        {
            string dataString = System.IO.File.ReadAllText(dataPath);
            dataString = Decrypt.DecryptString(dataString);

            activeLootData = JsonUtility.FromJson<LootDataList>(dataString);
        }
        else
        {
            Debug.Log("Can't load data");
        }
    }

    /// <summary>
    /// Either local 5 with cloud 5, or cloud 6, takes the cloud copy, and re-saving pushes the
    /// counter one higher locally and in the cloud. Cloud 4 keeps the local data and writes
    /// nothing. An empty or null cloud string pushes the local data up. ReportResolution runs in
    /// every case.
    /// </summary>
    private void ResolveLoadedData(string cloudDataString)
    {
        LootDataList loadedCloudData = new LootDataList();
        if (cloudDataString != string.Empty && cloudDataString != null)
        {
            string decryptCheck = Decrypt.DecryptString(cloudDataString);
            loadedCloudData = JsonUtility.FromJson<LootDataList>(decryptCheck);

            //If the loaded Data is one transactions ahead of the current transactions counter, then it is newer
            if (loadedCloudData.transactions >= activeLootData.transactions)
            {
                Debug.Log("Overriding local save data with cloud data");
                activeLootData = loadedCloudData;
                SaveLootData(loadedCloudData);
            }
        }
        else
        {
            Debug.Log("No Cloud Data");
            SaveLootData(activeLootData);
        }

        PlayFabManager.Instance.ReportResolution();
    }

    /// <summary>
    /// _change may be negative, and no lower bound is applied, so quantities can drop below zero.
    /// </summary>
    public void SaveNewLootData(Loot _lootType, int _change)
    {
        if (activeLootData == null)
        {
            LoadLootData();
        }

        //Update quantites to an existing loot
        for (int i = 0; i < activeLootData.list.Count; i++)
        {
            if (activeLootData.list[i].lootType == _lootType)
            {
                // LootData is a struct and the indexer returns a copy, so the element is replaced
                // with a new value. For example, 10 plus a change of -3 stores 7. Only the first
                // matching entry changes.
                activeLootData.list[i] = new LootData(activeLootData.list[i].lootType, activeLootData.list[i].quantity + _change);
                SaveLootData(activeLootData);
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUpdateLoot);
                return;
            }
        }

        //Add a new loot to the list
        activeLootData.list.Add(new LootData(){lootType = _lootType, quantity = _change});
        // A type not yet in the list is appended with _change as its starting quantity, then saved
        // and reported like an update.
        SaveLootData(activeLootData);

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUpdateLoot);
    }

    public LootDataList GetActiveLootData()
    {
        if (activeLootData == null)
        {
            LoadLootData();
        }

        return activeLootData;
    }

    /// <summary>
    /// Returns 0 for Loot.None before any load, and also for a type that is absent from the list.
    /// </summary>
    public int GetLootQuantity(Loot _lootType)
    {
        //check if the loot is none (covers the Unity Eds, in which the 'None' is equal to zero)
        if (_lootType == Loot.None)
            return 0;

        //Load if for some reason the list is still empty
        if (activeLootData == null)
        {
            LoadLootData();
        }

        int quantity = 0;
        for (int i = 0; i < activeLootData.list.Count; i++)
        {
            // The whole list is scanned, so if a type appears more than once, the last entry's
            // quantity is returned.
            if (activeLootData.list[i].lootType == _lootType)
            {
                quantity = activeLootData.list[i].quantity;
            }
        }

        return quantity;
    }

    public bool HasLoot(Loot _lootType)
    {
        // Only exactly zero counts as not having the loot, so a negative quantity returns true.
        if (GetLootQuantity(_lootType) == 0)
        {
            return false;
        }

        return true;
    }

}
