/*
 * Decides from remote title data whether the mob boss event is Inactive, Active, Outdated or
 * PostGame, and announces changes through the static OnEnableEvent and OnDisableEvent events. A
 * check runs after login and, once the menu scene loads, every ten minutes; it parses the event
 * JSON, applies the force flags and the app version test, then asks server time whether the end
 * date has passed. During MobBossEndless combat it logs a session under a random match ID and
 * submits the final score with that ID through CloudScript. It also fetches the global leaderboard
 * total for the menus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Google2u;

public class MobBossManager : MonoBehaviour 
{
    public static MobBossManager Instance { get; private set; }
    /// <summary>
    /// Keeps the first instance as the shared one; any later copy destroys its own game object.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        if (Instance != this)
        {
            Destroy(gameObject);
        }

        levelData = new LevelData();
    }

    void OnEnable()
    {
        // Both subscriptions are undone in OnDisable so a disabled manager receives no login or
        // action callbacks.
        PlayFabManager.OnPlayerLoggedIn += CheckEventState;    
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }
    void OnDisable()
    {
        PlayFabManager.OnPlayerLoggedIn -= CheckEventState;
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    #region Event Actions
    void HandlePlayerAction(PlayerAction action, string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnLoadedMenuScene:
                {
                    // Cancelling first keeps repeated menu loads from stacking several timers; the
                    // first check runs after 0.1 seconds, then every 600.
                    CancelInvoke("CheckEventState");
                    InvokeRepeating("CheckEventState", 0.1f, 600f);//10 minutes
                    break;
                } 
            case PlayerAction.OnCombatStart:
                {
                    if (SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
                    {
                        LogMatchSession();
                    }
                }
            break;

            case PlayerAction.OnFinishEndlessMode:
                {
                    if (SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
                    {
                        // The first parameter carries the final score as text; int.Parse throws if
                        // it isn't a whole number.
                        SubmitScore(int.Parse(param[0]));
                    }
                    break;
                }

        }
    }
    #endregion

    #region CHECK EVENT STATUS
    bool isPlayerEligible()
    {
        // Both a network connection and a PlayFab login are required; otherwise CheckEventState
        // does nothing and the current state stays.
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabManager.loggedIn)
        {
            return true;
        }
        return false;
    }
    [SerializeField] MobBossEventStatus _state = MobBossEventStatus.Inactive;
    public MobBossEventStatus state { get { return _state; } }

    public delegate void EventStateDelegate();
    public static event EventStateDelegate OnEnableEvent;
    public static event EventStateDelegate OnDisableEvent;

    [field: SerializeField]
    public MobBossData eventData { get; private set; }
    [field: SerializeField]
    public LevelData levelData { get; set; }

    [field: SerializeField]
    public int mobTotalScore { get; set; }

    public void CheckEventState()
    {
        if (isPlayerEligible())
        {
            GetTitleDataRequest request = new GetTitleDataRequest();
            request.Keys = new List<string>(1) { "MobBossEventData" };
            // Request errors are only logged, so a failed check leaves the previous state and
            // raises no event.
            PlayFabClientAPI.GetTitleData(request,
                result =>
                {
                    string eventJson;
                    result.Data.TryGetValue("MobBossEventData", out eventJson);
                    Debug.Log("Checking EventKey Validity: " + eventJson);

                    //If no event data, return to normal game / event is not active
                    if (eventJson == null)
                    {
                        _state = MobBossEventStatus.Inactive;
                        DisableEvent();
                        return;
                    }
                    else
                    {
                        eventData = JsonUtility.FromJson<MobBossData>(eventJson);
                        bool forceOn = false;
                        // The force flags switch the event on even when the data says inactive,
                        // unless dontAllowMobBoss is also set, which forces Inactive instead.
                        if (GameSettings.forceEventOn && GameSettings.mobBossEnabled)
                        {
                            forceOn = true;

                            if (GameSettings.dontAllowMobBoss)
                            {
                                _state = MobBossEventStatus.Inactive;
                                DisableEvent();
                                return;
                            }
                        }

                        if (eventData.eventActive || forceOn)
                        {
                            // An outdated app still enables the event so the access button
                            // appears, but in the Outdated state the access manager shows an
                            // update prompt instead of loading.
                            if (isAppOutDated(eventData.minAppVersion))
                            {
                                _state = MobBossEventStatus.Outdated;
                                EnableEvent();
                                return;
                            }

                            _state = MobBossEventStatus.Active;

                            // The end-date check is asynchronous: EnableEvent fires right away
                            // with the state Active, and PostGame is set later when server time
                            // answers, without raising another event.
                            HasEventEnded((ended) =>
                            {
                                if (ended)
                                {
                                    _state = MobBossEventStatus.PostGame;
                                }
                            });

                            EnableEvent();
                            return;
                        }
                        else
                        {
                            _state = MobBossEventStatus.Inactive;
                            DisableEvent();
                            return;
                        }
                    }


                }, errorCallback =>
                {
                    Debug.Log(errorCallback.ErrorMessage);
                });
        }
    }

    /// <summary>
    /// Compares only the major and minor numbers, and both strings need at least one dot and
    /// numeric parts. App 1.4.2 against minimum 1.5.0 has equal majors and minor 4 below 5, so it
    /// is outdated. Against 1.9.9, app 2.0 is not outdated, and neither is 1.5.0 against 1.5.3,
    /// because the patch number is ignored.
    /// </summary>
    bool isAppOutDated(string minAppVersion)
    {
        string appVersion = Application.version;
        string appMajorRevision = appVersion.Substring(0, appVersion.IndexOf("."));
        appVersion = appVersion.Substring(appVersion.IndexOf(".") + 1);
        // With only one dot there is no second dot, so the whole remainder is taken as the minor
        // number.
        string appMinorRevision = appVersion.IndexOf(".") < 0 ? appVersion : appVersion.Substring(0, appVersion.IndexOf("."));
        appVersion = appVersion.Substring(appVersion.IndexOf(".") + 1);

        string minMajorRevision;
        string minMinorRevision;
        string min;
        min = minAppVersion;
        minMajorRevision = min.Substring(0, min.IndexOf("."));
        min = min.Substring(min.IndexOf(".") + 1);
        minMinorRevision = min.IndexOf(".") < 0 ? min : min.Substring(0, min.IndexOf("."));
        min = min.Substring(min.IndexOf(".") + 1);

        if (int.Parse(appMajorRevision) > int.Parse(minMajorRevision))
            return false;

        if (int.Parse(appMajorRevision) == int.Parse(minMajorRevision))
        {
            if (int.Parse(appMinorRevision) >= int.Parse(minMinorRevision))
                return false;
        }

        return true;
    }

    void EnableEvent()
    {
        //Delete and reset player data
        if (eventData.bossName != PlayerDataManager.Instance.GetLastMobBossName())
        {
            List<bool> claimedTiers = new List<bool>();
            for (int i = 0; i < eventData.rewardList.Count; i++)
            {
                claimedTiers.Add(false);
            }

            PlayerDataManager.Instance.SaveClaimedPrizeTier(claimedTiers);
            PlayerDataManager.Instance.SaveMobBossName(eventData.bossName);
        }

        if (OnEnableEvent != null)
            OnEnableEvent();
    }
    void DisableEvent()
    {
        _state = MobBossEventStatus.Inactive;
        if (OnDisableEvent != null)
            OnDisableEvent ();
    }
    #endregion

    #region NETWORK & SCORE CODE
    string gameMatchID = "NasiLemak";
    /// <summary>
    /// This will attempt to Log the new session, and store the matchID.  MatchID is used on submitting scores
    /// </summary>
    [ContextMenu("Log Match Session")]
    public void LogMatchSession()
    {
        // A fresh eight-character ID is made at each MobBossEndless combat start; SubmitScore
        // sends whichever ID is current, which is this one until a score is submitted.
        gameMatchID = RandomizeMatchID();
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "LogTime",
            FunctionParameter = new { MatchID = gameMatchID },
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request,
        result =>
        {
            Debug.Log("Time Logged");
        },
        error =>
        {
            ShowErrorAndQuit(error.ErrorMessage);
        });
    }

    [ContextMenu("Test SubmitMobScore")]
    public void TestSubmitScore()
    {
        SubmitScore(testScore);
    }

    public void SubmitScore(int newScore)
    {
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "SubmitMobScore",
            FunctionParameter = new { NewScore = newScore, MatchID = gameMatchID },
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request,
        result =>
        {
            Debug.Log("Score Submitted");
        },
        error =>
        {
            ShowErrorAndQuit(error.ErrorMessage);
        });

        //Need to log a new session in case of more score submissions after
        gameMatchID = RandomizeMatchID();
    }

    GetLeaderboardResult globalLeaderboard;

    [ContextMenu("Get Leaderboard Total Score")]
    public void RequestGlobalLeaderboardData(Action<bool,int> mobScoreCallback)
    {
        // Cleared before each request, so the cache holds only the latest successful answer.
        globalLeaderboard = null;

        //Get Official Mob Leaderboard Data
        GetLeaderboardRequest leaderboardRequest = new GetLeaderboardRequest();
        // The statistic name is set only when the cheater flag is 0; otherwise the request goes
        // out without one.
        if (GameConfig.Instance.cheater == 0)
        {
            leaderboardRequest.StatisticName = "MobTotalScore";
        }

        PlayFabClientAPI.GetLeaderboard(leaderboardRequest,
        result =>
        {
                //Save Local Official Server Copy
                globalLeaderboard = result;
                // The total is the stat value of the first leaderboard entry, or 0 when the board
                // is empty; it is also broadcast as a string through the action tracker.
                int totalScore = globalLeaderboard.Leaderboard.Count > 0 ? globalLeaderboard.Leaderboard[0].StatValue : 0;
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRetrievedMobBossScore, totalScore.ToString());

            mobScoreCallback(true, totalScore);
        },
        error =>
        {
            // The caller's callback runs with a score of 0 before the error prompt is shown.
            mobScoreCallback(false, 0);
            ShowErrorAndQuit(error.ErrorMessage);
        });
    }

    const string alphanum = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz1234567890";
    string RandomizeMatchID()
    {
        string randomID = string.Empty;
        for (int i = 0; i < 8; i++)
        {
            // Random.Range with integers excludes the upper bound, so each character is picked
            // from the 62 letters and digits.
            randomID += alphanum[UnityEngine.Random.Range(0, alphanum.Length)].ToString();
        }
        return randomID;
    }
    #endregion

    #region Other Actions
    /// <summary>
    /// Besides the red prompt, this closes the mob boss menu and hides the busy screen, so callers
    /// need no further cleanup after a network error.
    /// </summary>
    public void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();
        MenuEventManager.Instance.HideMenu("MobBossMenu");

        GenericPromptData genericPromptData = new GenericPromptData(
        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
        message,
        null,
        null,
        PopUpColor.RED,
        ButtonOption.SINGLE);

        GenericPromptManager.Instance.ShowGenericPromptMenu(genericPromptData);
    }

    public void HasEventEnded(Action<bool> result)
    {
        ServerTime.Instance.RequestServerTime((serverTime) =>
        {
            //If time is null or default, means no server to connect to
            if(serverTime == default(DateTime))
            {
                result(true);
                return;
            }

            // Time left is the parsed end date minus server time: an end 90 seconds after server
            // time gives 90, so the event has not ended; zero or less reports ended.
            TimeSpan timeLeft = TimeTools.ConvertStringToDateTime(eventData.endDate) - serverTime;
            Debug.Log("Total Seconds: " + timeLeft.TotalSeconds);

            if (timeLeft.TotalSeconds <= 0)
            {
                result(true);
                return;
            }
            if (timeLeft.TotalSeconds >= 0)
            {
                result(false);
                return;
            }

        });
    }
    #endregion

    #region DEBUGGING
    public bool useTestRevision = false;
    /// <summary>
    /// Score sent by the Test SubmitMobScore context menu entry.
    /// </summary>
    public int testScore = 0;
    public int testRevision = 0;
    #endregion
}
