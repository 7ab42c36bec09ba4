/*
 * Decides which state the domination event is in and fetches its content from PlayFab title data.
 * CheckEventState runs on login and, once the menu scene has loaded, every ten minutes. It checks
 * connectivity and player level, reads the DominationData key, compares app versions and asks the
 * server clock whether the end date has passed. Each outcome is stored in state and pushed to the
 * access manager so the menu button redraws. GetAllEventContent runs separately when the player
 * opens the event, loading the endless level and paradigm before reporting success or failure.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.DataModels;

/// <summary>
/// Event settings are filled from the DominationData JSON by JsonUtility, so field names must match
/// the JSON keys.
/// </summary>
[SerializeField]
public struct DominationData
{
    public bool eventActive;
    public string minAppVersion;
    public int leaderboardVersion;
    public int enemyStartLevel;
    public int blockStartLevel;
    public int enemyLevelScaling;
    public int blockLevelScaling;
    public int dominationBossEveryXWave;
    public int dominationBossCount;
    public LevelRule dominationRule;
    public string endDate;

    /// <summary>
    /// Builds editor test data from GameEditorSettings with the NoRed rule and the running app's
    /// version. As a side effect, it also sets the active paradigm.
    /// </summary>
    public DominationData (bool _eventActive)
    {
        eventActive = _eventActive;
        minAppVersion = Application.version;
        leaderboardVersion = GameEditorSettings.testLeaderboardId;
        enemyStartLevel = GameEditorSettings.testEnemyStartLevel;
        blockStartLevel = GameEditorSettings.testBlockStartLevel;
        enemyLevelScaling = GameEditorSettings.testEnemyLevelScaling;
        blockLevelScaling = GameEditorSettings.testBlockLevelScaling;
        dominationBossEveryXWave = GameEditorSettings.testDominationBossEveryXWave;
        dominationBossCount = GameEditorSettings.testDominationBossCount;
        endDate = GameEditorSettings.endDate;
        dominationRule = LevelRule.NoRed;
        GameParadigmManager.Instance.SetParadigm(new Paradigm(GameEditorSettings.testColorBonus, GameEditorSettings.testRaceBonus));
    }
}

public class DominationEventManager : MonoBehaviour
{
    /// <summary>
    /// Starts as Inactive until the first check finishes, and only this class sets it.
    /// </summary>
    public DominationStatus state { get; private set; } = DominationStatus.Inactive;

    [SerializeField]
    private DominationData _eventData;
    public DominationData eventData
    {
        get
        {
            // In the editor with fake data enabled, each read builds fresh test data, which also
            // resets the paradigm. Otherwise, the values last parsed by CheckEventState are
            // returned.
            if(Application.isEditor && GameEditorSettings.useFakeEventData)
            {
                return new DominationData(true);
            }
            else
            {
                return _eventData;
            }
            
        }
    }

    /// <summary>
    /// Set only by GetAllEventContent, and null until that succeeds.
    /// </summary>
    private LevelData _endlessLevelData;
    public LevelData endlessLevelData
    {
        get
        {
            return _endlessLevelData;
        }
    }

    #region Singleton
    private static DominationEventManager _instance;
    public static DominationEventManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
            _instance = this;

        //if object is a different instance, destroy this object
        if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }
    #endregion
    private void OnEnable()
    {
        // Subscribed while enabled so a login triggers a state check, then unsubscribed in
        // OnDisable so a disabled manager gets no callbacks.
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
        if (action == PlayerAction.OnLoadedMenuScene)
        {
            // Cancelling before scheduling keeps repeated menu loads from stacking several
            // ten-minute timers.
            CancelInvoke("CheckEventState");
            InvokeRepeating("CheckEventState", 0.1f, 600.0f);
        }
    }

    #region Play Event Condition

    /// <summary>
    /// Besides returning the answer, a failing check sets state and redraws the button. No network
    /// or no login gives NoInternet, and a level below GameSettings.allowDominationAtLevel gives
    /// NotEligible, so callers only need to act on true.
    /// </summary>
    private bool isPlayerEligible()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabManager.loggedIn)
        {
            if (PlayerDataManager.Instance.GetPlayerLevel() >= GameSettings.allowDominationAtLevel)
            {
                return true;
            }
            else
            {
                Debug.Log("Player Level not eligible for domination");
                Instance.state = DominationStatus.NotEligible;
                // The access manager may not exist in every scene, hence the check before each
                // redraw.
                if (DominationAccessManager.Instance)
                    DominationAccessManager.Instance.SetEventState();
                return false;
            }
        }
        else
        {
            Debug.Log("Player Not connected or logged in");
            Instance.state = DominationStatus.NoInternet;
            if (DominationAccessManager.Instance)
                DominationAccessManager.Instance.SetEventState();
            return false;
        }
    }

    public void CheckEventState()
    {
        if (isPlayerEligible())
        {
            GetTitleDataRequest request = new GetTitleDataRequest();
            // Only the DominationData key is requested. A missing key leaves the string null and
            // marks the event Inactive.
            request.Keys = new List<string>(1) { "DominationData" };

            PlayFabClientAPI.GetTitleData(request, (PlayFab.ClientModels.GetTitleDataResult result) =>
            {
                string dominationJson;
                result.Data.TryGetValue("DominationData", out dominationJson);
                Debug.Log("Checking EventKey Validity: " + dominationJson);
                if (dominationJson == null)
                {
                    state = DominationStatus.Inactive;
                    if (DominationAccessManager.Instance)
                        DominationAccessManager.Instance.SetEventState();
                }
                else
                {
                    _eventData = JsonUtility.FromJson<DominationData>(dominationJson);

                    //Event Switch for Testing
                    bool forceEventOn = false;
                    if (GameSettings.forceEventOn)
                    {
                        forceEventOn = GameSettings.forceEventOn;
                    }

                    // An active event goes through two checks: an app older than minAppVersion
                    // gives Outdated, and otherwise the server clock decides between PostGame and
                    // Active inside the HasEventEnded callback.
                    if (_eventData.eventActive || forceEventOn)
                    {
                        //Event is Active. Validate data
                        if (isAppOutDated(_eventData.minAppVersion))
                        {
                            state = DominationStatus.Outdated;
                            if (DominationAccessManager.Instance)
                                DominationAccessManager.Instance.SetEventState();
                        }
                        else
                        {
                            HasEventEnded((obj) =>
                            {
                                if (obj)
                                {
                                    state = DominationStatus.PostGame;
                                    if (DominationAccessManager.Instance)
                                        DominationAccessManager.Instance.SetEventState();
                                }
                                else
                                {
                                    state = DominationStatus.Active;
                                    if (DominationAccessManager.Instance)
                                        DominationAccessManager.Instance.SetEventState();
                                }
                            });
                        }
                    }
                    else
                    {
                        state = DominationStatus.Inactive;
                        if (DominationAccessManager.Instance)
                            DominationAccessManager.Instance.SetEventState();
                    }
                }
            }, (PlayFab.PlayFabError errorCallback) =>
            {
                // A failed request is only logged, so state and the button keep their previous
                // values.
                Debug.Log(errorCallback.ErrorMessage);
            });
        }
    }

    /// <summary>
    /// Compares only the major and minor parts, split at the first and second dots and parsed as
    /// integers. For example, app 1.4.2 against minimum 1.5 gives 1 = 1 and 4 &lt; 5, so the app is
    /// outdated, while app 2.0 against 1.9 passes on the major part. Both strings need at least one
    /// dot and numeric parts for the parse to succeed.
    /// </summary>
    private bool isAppOutDated(string minAppVersion)
    {
        string appVersion = Application.version;
        string strA = appVersion.Substring(0, appVersion.IndexOf("."));
        appVersion = appVersion.Substring(appVersion.IndexOf(".") + 1);
        string strB = appVersion.IndexOf(".") < 0 ? appVersion : appVersion.Substring(0, appVersion.IndexOf("."));
        appVersion = appVersion.Substring(appVersion.IndexOf(".") + 1);

        string requiredVersion = minAppVersion;
        string strC = requiredVersion.Substring(0, requiredVersion.IndexOf("."));
        requiredVersion = requiredVersion.Substring(requiredVersion.IndexOf(".") + 1);
        string strD = requiredVersion.IndexOf(".") < 0 ? requiredVersion : requiredVersion.Substring(0, requiredVersion.IndexOf("."));
        requiredVersion = requiredVersion.Substring(requiredVersion.IndexOf(".") + 1);

        if (int.Parse(strA) > int.Parse(strC) || (int.Parse(strA) == int.Parse(strC) && int.Parse(strB) >= int.Parse(strD)))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void HasEventEnded(Action<bool> result)
    {
        // The answer arrives later through result, once the server time request completes.
        ServerTime.Instance.RequestServerTime((obj) =>
        {
            //Server time
            //if region blocked. Cannot connect to time clock
            if (obj == default(DateTime))
            {
                // Without a usable server time the event counts as ended, so the state becomes
                // PostGame rather than Active.
                result.Invoke(true);
            }
            else
            {
                // For example, an end date of 10:00:00 and a server time of 09:59:30 leave 30
                // seconds, so the result is false. At or past the end date, the result is true.
                TimeSpan timeRemaining = TimeTools.ConvertStringToDateTime(_eventData.endDate) - obj;
                Debug.Log("Total Seconds: " + timeRemaining.TotalSeconds);

                //Checking final day.
                if (timeRemaining.TotalSeconds <= 0)
                {
                    result.Invoke(true);
                }
                else
                {
                    result.Invoke(false);
                }
            }
        });
    }

    public void GetAllEventContent(Action<bool> OnRetrievedContent)
    {
        // Both keys must be present in the response, because each is read straight from the result
        // dictionary.
        List<string> requestedContent = new List<string>();
        requestedContent.Add("EndlessLevel");
        requestedContent.Add("Paradigm");

        GetTitleDataRequest request = new GetTitleDataRequest();
        request.Keys = requestedContent;
        PlayFabClientAPI.GetTitleData(request, (PlayFab.ClientModels.GetTitleDataResult resultCallback) =>
        {
            //Populate LevelData
            Debug.Log("Retrieving Endless level data");
            // Each call creates a new LevelData instance and fills it from the EndlessLevel JSON.
            _endlessLevelData = ScriptableObject.CreateInstance<LevelData>();
            JsonUtility.FromJsonOverwrite(resultCallback.Data["EndlessLevel"], _endlessLevelData);
            Paradigm paradigm = JsonUtility.FromJson<Paradigm>(resultCallback.Data["Paradigm"]);
            // The server paradigm replaces whatever was set before, including the editor test
            // paradigm.
            GameParadigmManager.Instance.SetParadigm(paradigm);
            Debug.Log("Retrieved Paradigm.");

            // Redraws the button after loading, then reports success to the caller.
            if (DominationAccessManager.Instance)
                DominationAccessManager.Instance.SetEventState();

            Debug.Log("<color=green>Retrieved all data from server. Event Enabled.</color>");
            OnRetrievedContent.Invoke(true);

        }, (PlayFab.PlayFabError errorCallback) =>
        {
            // On a failed request the cached level data stays as it was, and the caller receives
            // false.
            Debug.LogWarning(errorCallback.ErrorMessage);
            OnRetrievedContent.Invoke(false);
        });
    }

    #endregion
}
