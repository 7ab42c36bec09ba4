/*
 * Tracks the special timed event's status and downloads its content from PlayFab title data. After
 * login, and repeatedly once the menu scene loads, CheckEventState checks connectivity and player
 * progress and reads the event JSON. It resets saved event progress when the event name changes,
 * then sets State to Offline, Inactive, Outdated, PostGame or Active and asks
 * SpecialEventAccessManager to redraw the button. GetAllEventContent later fetches the level data,
 * endless level, shop items, paradigm and dialogs, using levelCount from the stored settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System;
using PlayFab;
using PlayFab.ClientModels;

//for special timed events
public class SpecialEventManager : MonoBehaviour
{
    //Private
    private static SpecialEventManager _instance;
    /// <summary>
    /// Holds the last event settings parsed from title data; replaced whenever CheckEventState
    /// finds the key.
    /// </summary>
    [SerializeField]
    private SpecialEventData _eventData;
    [SerializeField]
    private List<LevelData> _eventLevelDatas = new List<LevelData>();
    /// <summary>
    /// Created by GetAllEventContent as a new LevelData instance; null until that succeeds.
    /// </summary>
    private LevelData _endlessLevelData;
    [SerializeField]
    private List<string> _eventDialogDatas = new List<string>();
    [SerializeField]
    private PurchasableDataContainer _eventItemsList;

    //Accessible Objects
    public SpecialEventStatus State { get; private set; } = SpecialEventStatus.Inactive;
    /// <summary>
    /// In the editor with useFakeEventData set, every read builds fresh test data instead; code in
    /// this class reads _eventData directly and is unaffected.
    /// </summary>
    public SpecialEventData eventData
    {
        get
        {
            if(Application.isEditor && GameEditorSettings.useFakeEventData)
            {
                return new SpecialEventData(true);
            }
            else
            {
                return _eventData;
            }
        }
    }
    public List<LevelData> eventLevelDatas => _eventLevelDatas;
    public LevelData endlessLevelData => _endlessLevelData;
    public List<string> eventDialogDatas => _eventDialogDatas;
    /// <summary>
    /// Returns a copy of the struct, but its list is shared by reference with the stored container.
    /// </summary>
    public PurchasableDataContainer eventItemsList => _eventItemsList;

    public static SpecialEventManager Instance => _instance;

    private void Awake()
    {
        // The first instance claims the slot; later copies destroy their GameObject.
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
    
    private void OnEnable()
    {
        // A login triggers an immediate state check; the menu-scene action below starts the
        // periodic checks.
        PlayFabManager.OnPlayerLoggedIn += CheckEventState;
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    private void OnDisable()
    {
        PlayFabManager.OnPlayerLoggedIn -= CheckEventState;
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    private void HandlePlayerAction(PlayerAction action, string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnLoadedMenuScene:
                // Cancelling first keeps a single repeating check when the menu scene loads again;
                // checks then run after 0.1 s and every 600 s.
                CancelInvoke("CheckEventState");
                InvokeRepeating("CheckEventState", 0.1f, 600f);
                break;
        }
    }

    private bool isPlayerEligible()
    {
        // Connectivity is checked before progress, so a player without a connection or login gets
        // Offline even below allowEventAtProgress.
        if(Application.internetReachability == NetworkReachability.NotReachable || !PlayFabManager.loggedIn)
        {
            Debug.Log("Player Not connected or logged in");
            State = SpecialEventStatus.Offline;
            if (SpecialEventAccessManager.Instance)
            {
                SpecialEventAccessManager.Instance.SetEventState();
            }
            return false;
        }

        if(PlayerDataManager.Instance.GetPlayerProgress() < GameSettings.allowEventAtProgress)
        {
            Debug.Log("Player Progress not eligible for event");
            State = SpecialEventStatus.Inactive;
            if (SpecialEventAccessManager.Instance)
            {
                SpecialEventAccessManager.Instance.SetEventState();
            }
            return false;
        }

        return true;
    }

    public void CheckEventState()
    {
        // When isPlayerEligible returns false, it has already set State and refreshed the button.
        if (!isPlayerEligible()) { return; }

        PlayFabClientAPI.GetTitleData(
            new GetTitleDataRequest()
            {
                Keys = new List<string>() { "SpecialEventData" }
            },
            result =>
            {
                string eventJson;
                // A missing key leaves eventJson null, which is treated as no event.
                result.Data.TryGetValue("SpecialEventData", out eventJson);
                Debug.Log("Checking EventKey Validity: " + eventJson);
                if (eventJson == null)
                {
                    State = SpecialEventStatus.Inactive;
                    if (SpecialEventAccessManager.Instance)
                    {
                        SpecialEventAccessManager.Instance.SetEventState();
                    }
                    return;
                }
                // JsonUtility fills fields by name; fields absent from the JSON keep their default
                // values.
                _eventData = JsonUtility.FromJson<SpecialEventData>(eventJson);
                bool forceEditorEvent = false;

                Debug.Log(String.Format("Overriding Special Event. ForceEditor: {0}. FeaturetteEnabled: {1}", GameSettings.forceEventOn, GameSettings.featuretteEnabled));
                //if using forceEventOn in game editor settings
                if (GameSettings.forceEventOn && GameSettings.featuretteEnabled)
                {
                    // This runs only when both flags are set; the event name is then replaced with
                    // the test name, which can trigger the progress reset below.
                    forceEditorEvent = GameSettings.forceEventOn;
                    _eventData.eventName = GameSettings.testEventName;
                }

                if (_eventData.eventActive || forceEditorEvent)
                {
                    //Save Event Progress
                    if (PlayerDataManager.Instance.GetLastEventName() != _eventData.eventName)
                    {
                        // A new event name resets event progress to 0, clears purchased items and
                        // refills special stamina to the maximum. This happens before the outdated
                        // check, so it also applies when the app is outdated.
                        PlayerDataManager.Instance.SaveEventProgress(0, Operation.Overwrite);
                        PlayerDataManager.Instance.SaveLastEventName(_eventData.eventName);
                        PlayerDataManager.Instance.ResetEventItemsPurchased();
                        PlayerDataManager.Instance.SaveSpecialStamina(GameSettings.maxSpecialStamina, Operation.Overwrite);
                    }

                    //check if outdated
                    if (isAppOutDated(_eventData.minAppVersion))
                    {
                        State = SpecialEventStatus.Outdated;
                        if (SpecialEventAccessManager.Instance)
                        {
                            SpecialEventAccessManager.Instance.SetEventState();
                        }
                    }
                    else
                    {
                        // State is set inside the server-time callback, so the log after this
                        // block may still show the previous State.
                        HasEventEnded(_eventData.endDate, (endResult) =>
                        {
                            if (endResult)
                            {
                                State = SpecialEventStatus.PostGame;
                                if (SpecialEventAccessManager.Instance)
                                {
                                    SpecialEventAccessManager.Instance.SetEventState();
                                }
                                return;
                            }

                            State = SpecialEventStatus.Active;
                            if (SpecialEventAccessManager.Instance)
                            {
                                SpecialEventAccessManager.Instance.SetEventState();
                            }
                        });
                    }

                    Debug.Log(String.Format("Special Event:{0}\nActive:{1}\nOverride:{2} ", State, _eventData.eventActive, forceEditorEvent));
                }
                else
                {
                    State = SpecialEventStatus.Inactive;
                    if (SpecialEventAccessManager.Instance)
                    {
                        SpecialEventAccessManager.Instance.SetEventState();
                    }
                    Debug.Log(String.Format("Special Event:{0}\nActive:{1}\nOverride:{2} ", State, _eventData.eventActive, forceEditorEvent));
                }
            },
            errorCallback =>
            {
                // A failed request only logs; State and the button keep their previous values.
                Debug.Log(errorCallback.ErrorMessage);
            }
        );
    }

    /// <summary>
    /// Compares only the major and minor parts of dotted versions; both strings need a dot and
    /// numeric parts. For example, current 2.3.1 against minimum 2.4 gives equal majors and 3 &lt;
    /// 4, so the method returns true.
    /// </summary>
    private bool isAppOutDated(string minAppVersion)
    {
        string curVersion = Application.version;
        string curNumber1 = curVersion.Substring(0, curVersion.IndexOf("."));
        curVersion = curVersion.Substring(curVersion.IndexOf(".") + 1);
        string curNumber2 = curVersion.IndexOf(".") < 0 ? curVersion : curVersion.Substring(0, curVersion.IndexOf("."));
        curVersion = curVersion.Substring(curVersion.IndexOf(".") + 1);

        string minVersion = minAppVersion;
        string minNumber1 = minVersion.Substring(0, minVersion.IndexOf("."));
        minVersion = minVersion.Substring(minVersion.IndexOf(".") + 1);
        string minNumber2 = minVersion.IndexOf(".") < 0 ? minVersion : minVersion.Substring(0, minVersion.IndexOf("."));
        minVersion = minVersion.Substring(minVersion.IndexOf(".") + 1);

        // A higher major passes outright, and an equal major passes when the minor is at least the
        // minimum; anything else counts as outdated.
        if(int.Parse(curNumber1) > int.Parse(minNumber1))
        {
            return false;
        }

        if(int.Parse(curNumber1) == int.Parse(minNumber1))
        {
            if(int.Parse(curNumber2) >= int.Parse(minNumber2))
            {
                return false;
            }
        }

        return true;
    }

    private void HasEventEnded(string endDateString, Action<bool> result)
    {
        ServerTime.Instance.RequestServerTime((serverDate) =>
        {
            // A server time equal to default(DateTime) is treated as the event having ended.
            if (serverDate == new DateTime())
            {
                result.Invoke(true);
                return;
            }

            // For example, an end one hour after the server time gives 3600 seconds and false,
            // while an end equal to the server time gives 0 and true.
            TimeSpan remainingTime = TimeTools.ConvertStringToDateTime(endDateString) - serverDate;
            Debug.Log("Total Seconds: " + remainingTime.TotalSeconds);

            if (remainingTime.TotalSeconds <= 0)
            {
                result.Invoke(true);
            }
            else
            {
                result.Invoke(false);
            }
        });
    }

    /// <summary>
    /// Keys are EventLevel0..N-1, EndlessLevel, EventItemsList, Paradigm and EventDialog0..N-1,
    /// with N = levelCount; for example, levelCount 2 requests seven keys.
    /// </summary>
    public void GetAllEventContent(Action<bool> OnRetrievedContent)
    {
        //populate keys list
        List<string> keysList = new List<string>();
        for (int i = 0; i < _eventData.levelCount; i++)
        {
            keysList.Add(String.Format("EventLevel{0}", i));
        }
        keysList.Add("EndlessLevel");
        keysList.Add("EventItemsList");
        keysList.Add("Paradigm");
        for (int i = 0; i < _eventData.levelCount; i++)
        {
            keysList.Add(String.Format("EventDialog{0}", i));
        }

        PlayFabClientAPI.GetTitleData(
            new GetTitleDataRequest()
            {
                Keys = keysList
            },
            resultCallback =>
            {
                //level data
                Debug.Log("Retrieving level data");
                // Each call replaces the level list with new LevelData instances rather than
                // refilling the old list.
                _eventLevelDatas = new List<LevelData>();
                for (int i = 0; i < _eventData.levelCount; i++)
                {
                    string keyPrefix = String.Format("EventLevel{0}", i);
                    Debug.Log("Getting " + keyPrefix);
                    LevelData levelData = ScriptableObject.CreateInstance<LevelData>();
                    // Every requested key must be present in the result, since Data is indexed
                    // directly.
                    JsonUtility.FromJsonOverwrite(resultCallback.Data[keyPrefix], levelData);
                    _eventLevelDatas.Add(levelData);
                }
                Debug.Log("Retrieving Endless level data");
                _endlessLevelData = ScriptableObject.CreateInstance<LevelData>();
                JsonUtility.FromJsonOverwrite(resultCallback.Data["EndlessLevel"], _endlessLevelData);
                Debug.Log("Retrieved all level data. Now retrieving item data.");

                //purchasable data
                _eventItemsList = JsonUtility.FromJson<PurchasableDataContainer>(resultCallback.Data["EventItemsList"]);
                Debug.Log("Retrieved all item data.");

                //paradigm
                Paradigm paradigmData = JsonUtility.FromJson<Paradigm>(resultCallback.Data["Paradigm"]);
                GameParadigmManager.Instance.SetParadigm(paradigmData);
                Debug.Log("Retrieved Paradigm.");

                //dialogs
                _eventDialogDatas = new List<string>();
                for (int i = 0; i < _eventData.levelCount; i++)
                {
                    string keyPrefix = String.Format("EventDialog{0}", i);
                    Debug.Log("Getting " + keyPrefix);
                    // Dialogs are stored as raw strings, one per level, in level order.
                    _eventDialogDatas.Add(resultCallback.Data[keyPrefix]);
                }

                // The button is redrawn before the caller's callback runs.
                if (SpecialEventAccessManager.Instance)
                {
                    SpecialEventAccessManager.Instance.SetEventState();
                }
                Debug.Log("<color=green>Retrieved all data from server. Event Enabled.</color>");
                OnRetrievedContent(true);
            },
            errorCallback =>
            {
                Debug.LogWarning(errorCallback.ErrorMessage);
                // On failure the previously stored content is left unchanged.
                OnRetrievedContent(false);
            }
        );
    }
}
