using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.IO;
using UnityEngine.UI;

public class DailyTaskManager : MonoBehaviour
{
    public TimeSpan timeSpan { get { return _timeSpan; } }

    [Header("Setup")]
    [SerializeField] private DateTime lastEvent;
    private TimeSpan _timeSpan;

    private static DailyTaskManager _instance;
    public static DailyTaskManager Instance { get { return _instance; } }

    private bool showDebugs;

    [SerializeField] private Animator anim;
    [SerializeField] private Text notificationLabel;

    private DailyTaskData activeData;

    public DailyTaskData initData;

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

        String saveFile = "DailyTaskData";
        dataPath = Path.Combine(Application.persistentDataPath, saveFile);
        InitializeData();
        LoadLocalData();
    }

    private void InitializeData()
    {
        if (!System.IO.File.Exists(dataPath))
        {
            SaveDailyTaskData(initData);
        }
    }

    [ContextMenu("Erase Data")]
    public void EraseData()
    {
        String saveFile = "DailyTaskData";
        dataPath = Path.Combine(Application.persistentDataPath, saveFile);
        System.IO.File.Delete(dataPath);
        if (Application.isPlaying)
            InitializeData();
    }

    void SaveDailyTaskData(DailyTaskData newData, bool? saveToCloud = false)
    {
        //Setup File
        newData.transactions += 1;
        string jsonString = JsonUtility.ToJson(newData);

        jsonString = Encrypt.EncryptString(jsonString);

        //Create Save Data
        System.IO.File.WriteAllText(dataPath, jsonString);

        //Write Check
        if (showDebugs)
        {
            Debug.Log("Data Write success");
        }

        //Assign the current Data as the new save
        activeData = newData;

        if (PlayFabManager.Instance && (saveToCloud??false))
        {
            PlayFabManager.Instance.SaveDataToPlayFab("DailyTaskData", jsonString);
        }
    }

    public void LoadDailyTaskData()
    {
        if (PlayFabManager.loggedIn)
        {
            PlayFabManager.Instance.LoadDataFromPlayFab("DailyTaskData", ResolveLoadedData);
        }
        else
        {
            LoadLocalData();
        }
    }

    public void LoadLocalData()
    {
        if (System.IO.File.Exists(dataPath))
        {
            string dataString = System.IO.File.ReadAllText(dataPath);

            dataString = Decrypt.DecryptString(dataString);

            activeData = JsonUtility.FromJson<DailyTaskData>(dataString);

            StartCoroutine(TimerRoutine());
        }
    }

    private void ResolveLoadedData(string cloudDataString)
    {
        DailyTaskData loadedCloudData = new DailyTaskData();
        if (cloudDataString != string.Empty && cloudDataString != null)
        {
            string decryptCheck = Decrypt.DecryptString(cloudDataString);
            loadedCloudData = JsonUtility.FromJson<DailyTaskData>(decryptCheck);

            //If the loaded Data is one transactions ahead of the current transactions counter, then it is newer
            if (loadedCloudData.transactions >= activeData.transactions)
            {
                Debug.Log("Overriding local save data with cloud data");
                activeData = loadedCloudData;
                SaveDailyTaskData(loadedCloudData, true);
            }
        }
        else
        {
            Debug.Log("No Cloud Data");
            SaveDailyTaskData(activeData, true);
        }

        PlayFabManager.Instance.ReportResolution();
    }

    readonly WaitForSeconds delay = new WaitForSeconds(1);
    IEnumerator TimerRoutine()
    {
        yield return delay;

        while (true)
        {
            //Calculate the time difference
            lastEvent = GetLastDailyTaskEvent();
            _timeSpan = UnbiasedTime.Instance.Now() - lastEvent;

            //Check if 24 hours have lapsed
            if (_timeSpan.TotalHours > 24)
            {
                GenerateNewTasks();
            }

            yield return delay;
        }
    }

    /// <summary>
    /// Creates a randomized DailyTaskList
    /// </summary>
    void GenerateNewTasks()
    {
        // ---- TASK TYPE ----
        activeData.dailyTaskList = new List<DailyTask>();

        var tasks = System.Enum.GetNames(typeof(DailyTask));

        List<int> indexList = new List<int>();
        indexList.Add(UnityEngine.Random.Range(2, tasks.Length));

        for (int i = 0; i < 3; i++)
        {
            int temp = indexList[0];
            while (indexList.Contains(temp))
            {
                temp = UnityEngine.Random.Range(2, tasks.Length);
            }

            //If the index is at 2 (Check community), check if the player had viewed it in the past 72 hours. 
            if (i == 2)
            {
                if ((UnbiasedTime.Instance.Now() - GetLastViewedCommunityEvent()).TotalHours > 72)
                {
                    temp = (int)DailyTask.CheckCommunity;
                }
            }

            indexList.Add(temp);
            activeData.dailyTaskList.Add((DailyTask)System.Enum.Parse(typeof(DailyTask), tasks[temp]));
        }

        //Lastly create a complete all task
        activeData.dailyTaskList.Add(DailyTask.CompleteAll);


        // ---- TASK REQUIREMENTS ----
        activeData.dailyTaskRequirements = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            switch (activeData.dailyTaskList[i])
            {
                case DailyTask.CompleteAll:
                    activeData.dailyTaskRequirements.Add(3);
                    break;
                case DailyTask.CheckCommunity:
                    activeData.dailyTaskRequirements.Add(1);
                    break;
                case DailyTask.GetTotalDamage:
                    activeData.dailyTaskRequirements.Add(PlayerDataManager.Instance.GetPlayerLevel() * 500);
                    break;
                case DailyTask.GetTotalDamageInOneTurn:
                    activeData.dailyTaskRequirements.Add(PlayerDataManager.Instance.GetPlayerLevel() * 50);
                    break;
                case DailyTask.UseSuper:
                    activeData.dailyTaskRequirements.Add(6);
                    break;
                case DailyTask.PlayLevel:
                    activeData.dailyTaskRequirements.Add(3);
                    break;
                case DailyTask.UseStamina:
                    activeData.dailyTaskRequirements.Add(30);
                    break;
                case DailyTask.KillEnemies:
                    activeData.dailyTaskRequirements.Add(25);
                    break;
                case DailyTask.CompleteMission:
                    activeData.dailyTaskRequirements.Add(3);
                    break;
                case DailyTask.WatchAd:
                    activeData.dailyTaskRequirements.Add(1);
                    break;
                case DailyTask.BreakBlocks:
                    activeData.dailyTaskRequirements.Add(100);
                    break;
                case DailyTask.SpendCoin:
                    activeData.dailyTaskRequirements.Add(1500);
                    break;
            }
        }

        //Create a fresh list of booleans to track if the task is claimed
        activeData.dailyTaskClaimStates = new List<bool>();
        for (int i = 0; i < 4; i++)
        {
            activeData.dailyTaskClaimStates.Add(false);
        }

        //Create a fresh list of booleans to track if the task has been completed but still not claimed
        activeData.dailyTaskCompleteNotified = new List<bool>();
        for (int i = 0; i < 4; i++)
        {
            activeData.dailyTaskCompleteNotified.Add(false);
        }

        //Reset all Task progress back to zero
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt("DailyTask" + i, 0);
        }

        //Updated the last daily task event to the current time
        SaveDailyTaskEvent(UnbiasedTime.Instance.Now());
        lastEvent = GetLastDailyTaskEvent();

        //Activate the Notice on the main hub tasks
        SetNoticeBadge();

        //Activate the "New" notice
        PlayerPrefs.SetInt("NewDailyTaskLabel", 1);

    }

    //<---- DAILY TASK TIMER ---->
    #region
    public void SaveDailyTaskEvent(DateTime time)
    {
        //In  case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }

        DateTime enforcedTime = time;
        //Create the planned time by removing the HH:MM:SS
        TimeSpan timeModifier = new TimeSpan(enforcedTime.Hour, enforcedTime.Minute, enforcedTime.Second);
        enforcedTime = enforcedTime.Subtract(timeModifier);

        activeData.lastDailyTaskEvent = TimeTools.ConvertDateTimeToString(enforcedTime);

        SaveDailyTaskData(activeData, true);

        Debug.Log(string.Format("<color=cyan>New Task Time: {0}</color>", enforcedTime));
    }
    public DateTime GetLastDailyTaskEvent()
    {
        //In case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }

        DateTime time = new DateTime();

        if (activeData.lastDailyTaskEvent != string.Empty && activeData.lastDailyTaskEvent != "")
        {
            time = TimeTools.ConvertStringToDateTime(activeData.lastDailyTaskEvent);
        }

        return time;
    }
    #endregion

    //<---- DAILY TASKS ---->
    #region
    public List<DailyTask> taskList
    {
        get
        {
            //In case CurrentData is null, load local data first before writing to it
            if (activeData == null) { LoadLocalData(); }
            return activeData.dailyTaskList;
        }
    }

    public void SaveDailyTaskClaimStates(List<bool> _newState)
    {
        //In  case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }

        activeData.dailyTaskClaimStates = _newState;

        SaveDailyTaskData(activeData, true);

    }

    public List<bool> GetDailyTaskClaimStates()
    {
        //In case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }
        return activeData.dailyTaskClaimStates;
    }

    //TASK QUANTITIES--------
    public void SaveDailyTaskProgress(int index, int change, Operation ops)
    {
        if (activeData == null) { LoadLocalData(); }

        //Get the current progress
        int currentProgress = GetDailyTaskProgress(index);

        switch (ops)
        {
            case Operation.Overwrite:
                currentProgress = change;
                break;

            case Operation.Addition:
                currentProgress += change;
                break;

            case Operation.Subtract:
                currentProgress -= change;
                break;
        }

        //Log the new state of dailyTaskProgress
        PlayerPrefs.SetInt("DailyTask" + index, currentProgress);

        //Check if the new state is equal to the requirement, then notify the player
        if (currentProgress >= activeData.dailyTaskRequirements[index] && activeData.dailyTaskCompleteNotified[index] == false)
        {
            ShowNotification(index);
            activeData.dailyTaskCompleteNotified[index] = true;

            SaveDailyTaskData(activeData, true);
        }
    }

    public int GetDailyTaskProgress(int index)
    {
        return PlayerPrefs.GetInt("DailyTask" + index);
    }

    public List<int> GetDailyTaskRequirements()
    {
        //In case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }
        return activeData.dailyTaskRequirements;
    }
    #endregion



    //<---- DAILY TASK COMMUNITY ---->
    #region
    public void SaveLastViewedCommunityEvent(DateTime time)
    {
        //In case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }

        activeData.lastViewedCommunity = TimeTools.ConvertDateTimeToString(time);

        SaveDailyTaskData(activeData);
    }
    public DateTime GetLastViewedCommunityEvent()
    {
        //In case CurrentData is null, load local data first before writing to it
        if (activeData == null) { LoadLocalData(); }

        DateTime time = new DateTime();

        if (activeData.lastViewedCommunity != string.Empty && activeData.lastViewedCommunity != "")
        {
            time = TimeTools.ConvertStringToDateTime(activeData.lastViewedCommunity);
        }

        return time;
    }
    #endregion



    //<---- DISPLAY FUNCTIONS ---->
    #region
    void SetNoticeBadge()
    {
        PlayerPrefs.SetInt("DailyTaskButtonNotice", 1);
    }

    void ShowNotification(int index)
    {
        //Get the quantity of the selected daily task
        int quantity = activeData.dailyTaskRequirements[index];

        //Get the name of the selected daily task
        DailyTask task = activeData.dailyTaskList[index];
        Google2u.DailyTaskDB.rowIds name = ((Google2u.DailyTaskDB.rowIds)System.Enum.Parse(typeof(DailyTask), task.ToString()));

        string tempString = Google2u.DailyTaskDB.Instance.GetRow(name).GetStringDataByIndex(GameManager.language);

        //If the string contains a {0}, append the quantity, otherwise dont
        if (tempString.Contains("{0}"))
        {
            tempString = String.Format(tempString, quantity);
        }

        notificationLabel.text = tempString;

        AudioManager.Instance.Play("event:/UI/Notice", 1f);
        anim.Play("ShowDailyTaskComplete", 0, 0);

        //Invoke a player action for checking achievements
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnNotifyTaskComplete);
        SetNoticeBadge();
    }
    #endregion



}
