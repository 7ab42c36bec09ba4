/*
 * Keeps one party lineup (a PartyData) for the session and stores it as encrypted JSON in a file
 * under the persistent data path, mirroring each write to PlayFab. On Awake the surviving instance
 * writes initData if no file exists, then loads the file. When logged in, it also fetches the
 * cloud copy and keeps whichever copy has the higher or equal transactions count. Every save
 * passes through SavePartyData, which raises that counter, so the counter orders local and cloud
 * copies.
 */
using UnityEngine;
using System;
using System.IO;


public class PartyDataManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject before
    /// touching files.
    /// </summary>
    private static PartyDataManager _instance;
    public static PartyDataManager Instance => _instance;

    PartyData activePartyData;
    public PartyData initData;
    string dataPath;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }

        string fileName = "PartySaveData";
        // dataPath must be set before InitializeData and LoadPartyData, which both use it.
        dataPath = Path.Combine(Application.persistentDataPath, fileName);

        // Initializing first guarantees a file exists, so the load that follows finds data on a
        // first run.
        InitializeData();
        LoadPartyData();
    }

    void InitializeData()
    {
        if (!File.Exists(dataPath))
        {
            SavePartyData(initData);
        }
    }

    [ContextMenu("Erase Data")]
    public void EraseData()
    {
        // Recomputed because the context menu can run outside play mode, before Awake has set
        // dataPath; there the file is only deleted, not recreated.
        string fileName = "PartySaveData";
        dataPath = Path.Combine(Application.persistentDataPath, fileName);

        File.Delete(dataPath);

        if (Application.isPlaying)
            InitializeData();
    }

    private void SavePartyData(PartyData newData)
    {
        // Changes the caller's object: a save with transactions 4 writes and keeps 5.
        // ResolveLoadedData compares this counter.
        newData.transactions += 1;
        string encryptedData = Encrypt.EncryptString(JsonUtility.ToJson(newData));

        File.WriteAllText(dataPath, encryptedData);
        Debug.Log("<color=cyan>Party Data Write success</color>");

        activePartyData = newData;

        // With no PlayFabManager instance the cloud upload is skipped, but the local write has
        // already happened.
        if ((bool)PlayFabManager.Instance)
            PlayFabManager.Instance.SaveDataToPlayFab("PartySaveData", encryptedData);
    }

    public void LoadPartyData()
    {
        if (PlayFabManager.loggedIn)
        {
            // Local data loads first so ResolveLoadedData has a local transactions count to
            // compare; the cloud result arrives later through the callback.
            LoadLocalData();
            PlayFabManager.Instance.LoadDataFromPlayFab("PartySaveData", ResolveLoadedData);
            return;
        }
        else
        {
            LoadLocalData();
        }
    }

    void LoadLocalData()
    {
        if (File.Exists(dataPath))
        {
            string json = Decrypt.DecryptString(File.ReadAllText(dataPath));
            activePartyData = JsonUtility.FromJson<PartyData>(json);
            CleanData();
            
        }
        else
        {
            Debug.Log("Can't load data");
            return;
        }
    }

    void ResolveLoadedData(string cloudDataString)
    {
        PartyData cloudData = new PartyData();

        if (cloudDataString != string.Empty && cloudDataString != null)
        {
            cloudData = JsonUtility.FromJson<PartyData>(Decrypt.DecryptString(cloudDataString));
            
            // Ties go to the cloud: local 5 against cloud 5 adopts the cloud copy, which is then
            // written locally and uploaded as 6.
            if (cloudData.transactions >= activePartyData.transactions)
            {
                Debug.Log("Overriding local save data with cloud data");
                activePartyData = cloudData;

                SavePartyData(cloudData);
            }
        }
        else
        {
            Debug.Log("No Cloud Data");
            // With no cloud copy, the local data is uploaded, which also raises its counter.
            SavePartyData(activePartyData);            
        }

        PlayFabManager.Instance.ReportResolution();

    }
   
    public void SaveNewParty(PartyData newData)
    {
        if (activePartyData == null)
            LoadPartyData();

        // The load above only runs when nothing is loaded yet; its result is replaced here.
        activePartyData = newData;
        CleanData();
        SavePartyData(activePartyData);
    }

    void CleanData()
    {
        for (int index = 0; index < activePartyData.party0.Count; index++)
        {
            // An empty slot gets a placeholder named after its index. An existing placeholder is
            // renumbered to its position, so "EMPTYSLOT0" in slot 2 becomes "EMPTYSLOT2".
            if (activePartyData.party0[index] == string.Empty)
            {
                activePartyData.party0[index] = string.Format("EMPTYSLOT{0}", index);
            }
            else if (activePartyData.party0[index].Contains("EMPTYSLOT"))
            {
                activePartyData.party0[index] = string.Format("EMPTYSLOT{0}", index);
            }
        }
    }
       
    public PartyData GetActivePartyData()
    {
        if (activePartyData == null)
            LoadPartyData();

        return activePartyData; 
    }

    public int totalHeroesInParty
    {
        get
        {
            int count = 0;

            // Counts only the first three slots, so party0 must hold at least three entries. Empty
            // strings and placeholders are not counted.
            for (int slot = 0; slot < 3; slot++)
            {
                if (activePartyData.party0[slot] != string.Empty && !activePartyData.party0[slot].Contains("EMPTYSLOT"))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
