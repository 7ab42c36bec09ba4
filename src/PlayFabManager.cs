/*
 * Logs the player into PlayFab and moves per-key player data between the device and PlayFab user
 * data. Start schedules HandleLogin, which picks Google Play Games, KTPlay or the device ID as
 * credentials; each login request ends in HandleLoginResult or HandleLoginError, which update
 * cloudDataState, the static login flag and any caller's callback. A first login runs
 * ResolvePlayerDataFromCloud, which starts seven data loaders; ReportResolution counts reports and
 * marks the cloud state Done and raises OnAllDataResolved at the seventh. After login the display
 * name is set and other sign-ins are linked to the account.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using Firebase.Messaging;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PlayFabManager : MonoBehaviour
{
    public delegate void PlayerLoggedIn();
    /// <summary>
    /// Raised from HandleLoginResult after each successful login, before push registration and the
    /// caller's callback.
    /// </summary>
    public static event PlayerLoggedIn OnPlayerLoggedIn;

    public delegate void DataSaved();
    /// <summary>
    /// Raised after each successful SaveDataToPlayFab write.
    /// </summary>
    public static event DataSaved OnDataSaved;

    public delegate void DataResolved();
    /// <summary>
    /// Raised on every ReportResolution call, while OnAllDataResolved waits for the count to reach
    /// seven.
    /// </summary>
    public static event DataResolved OnDataResolved;

    public delegate void AllDataResolved();
    public static event AllDataResolved OnAllDataResolved;

    /// <summary>
    /// Callback type for LoadDataFromPlayFab; it receives an empty string when the key is missing
    /// or the request fails.
    /// </summary>
    public delegate void DataLoaded(string data);

    /// <summary>
    /// PlayFab ID of the current session; empty until the first login succeeds.
    /// </summary>
    string _playerID = "";
    public string playerID 
    {
        get
        {
            return _playerID;
        }
    }
    public string displayName { get; set;}

    /// <summary>
    /// Static so other code can check login without the instance; set true on login success and
    /// false on login failure or no connectivity.
    /// </summary>
    static bool _loggedIn = false;
    public static bool loggedIn
    {
        get
        {
            return _loggedIn;
        }
    }

    public CloudDataState cloudDataState;

    static LoginState _loggedInState = LoginState.NotLoggedIn;
    public static LoginState loggedInState
    {
        get
        {
            return _loggedInState;
        }
    }

    /// <summary>
    /// Counts ReportResolution calls since ResolvePlayerDataFromCloud last reset it to zero.
    /// </summary>
    int dataResolved = 0;

    bool isEditor = false;

    private static PlayFabManager _instance;

    public static PlayFabManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance becomes the singleton; any later copy destroys its GameObject.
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
	// Use this for initialization
	void Start () 
	{
        // Invoke calls a method by name and cannot pass arguments, so the parameterless wrapper is
        // used; renaming QueueHandleLogin breaks this string.
        Invoke("QueueHandleLogin", 0.2f);
    }

    private void QueueHandleLogin()
    {
        HandleLogin();
    }

    /// <summary>
    /// Chooses credentials in order: Google Play Games when the player prefers it and
    /// bypassGameService is false, then KTPlay if its account is logged in, else the PlayFab device
    /// identifier. Every path logs in with initLogin true, so cloud data is resolved afterwards.
    /// </summary>
    void HandleLogin(bool bypassGameService = false)
    {                
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Authentication is asynchronous, so this branch returns at once; on failure the
            // callback calls HandleLogin(true) to fall through to KTPlay or device login.
            if (isUsingGameService && !bypassGameService)
            {
                Debug.Log("Authenticating Game Service");

                GameServicesManager.Instance.AuthenticateGameService((result, message) =>
                {
                    if (result)
                    {
                        LoginPlayFab(true, Social.localUser.id, LoginType.GameService);
                    }
                    else
                    {
                        HandleLogin(true);
                    }
                });

                return;
            }

            if (KTAccountManager.isLoggedIn())
            {
                //If there is already KTID saved on device, but is different from KT Account,
                //Clear current device data to get new Cloud data from KT Account

                Debug.Log("KTPlay logged in. Logging into PlayFab now");

                // The stored ID is replaced right after the wipe, so a later launch with the same
                // KTPlay account skips this branch and keeps its local data.
                if (KTPlayManager.Instance.hasKTPlayIDOnDevice && 
                KTPlayManager.Instance.GetKTPlayIdOnDevice() != KTPlayManager.Instance.userId)
                {
                    Debug.Log("Different KT Account. Delete data before logging in for cloud data");
                    GameManager.Instance.DeleteAllData();
                    KTPlayManager.Instance.SaveKTPlayIdOnDevice(KTPlayManager.Instance.userId);
                }

                LoginPlayFab(true, KTPlayManager.Instance.userId, LoginType.KTPlay);
            }
            else
            {
                Debug.Log("Logging into PlayFab without KT Play");
                LoginPlayFab(true, PlayFabSettings.DeviceUniqueIdentifier, LoginType.Device);
            }
        }
        else
        {
            Debug.Log("Setting cloud state offline");
            SetCloudState(CloudDataState.Offline);
        }
    }

    /// <summary>
    /// Sends one of three PlayFab login requests, each with CreateAccount true so an unknown ID
    /// creates a new PlayFab account; results go to HandleLoginResult or HandleLoginError with the
    /// same callback. userID is not used for game service logins, which send a fresh server auth
    /// code instead.
    /// </summary>
    public void LoginPlayFab(bool initLogin, string userID, LoginType loginType = LoginType.Device, System.Action<bool> LoginCallback = null)
    {               
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (loginType == LoginType.GameService)
            {
                string authCode = GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode();
                Debug.Log("Server Auth Code received");

                var loginRequest = new LoginWithGoogleAccountRequest
                {
                    CreateAccount = true,
                    ServerAuthCode = authCode,
                    TitleId = "YOUR_TITLE_ID"
                };

                PlayFabClientAPI.LoginWithGoogleAccount(loginRequest, result =>
                {
                    HandleLoginResult(initLogin, result.PlayFabId, LoginCallback);
                },
                errorCallback =>
                {
                    HandleLoginError(errorCallback.ErrorMessage, LoginCallback);
                });
            }
            else if (loginType == LoginType.KTPlay)
            {
                var loginRequest = new LoginWithCustomIDRequest
                {
                    CreateAccount = true,
                    CustomId = userID,
                    TitleId = "YOUR_TITLE_ID"
                };

                PlayFabClientAPI.LoginWithCustomID(loginRequest, result =>
                {
                    HandleLoginResult(initLogin, result.PlayFabId, LoginCallback);
                },
                errorCallback =>
                {
                    HandleLoginError(errorCallback.ErrorMessage, LoginCallback);
                });
            }
            else if (loginType == LoginType.Device)
            {                    
                var loginRequest = new LoginWithAndroidDeviceIDRequest
                {
                    CreateAccount = true,
                    AndroidDeviceId = userID,
                    TitleId = "YOUR_TITLE_ID"
                };

                PlayFabClientAPI.LoginWithAndroidDeviceID(loginRequest, result =>
                {                        
                    HandleLoginResult(initLogin, result.PlayFabId, LoginCallback);
                },
                errorCallback =>
                {                        
                    HandleLoginError(errorCallback.ErrorMessage, LoginCallback);
                });
            }
        }
        else
        {
            // Offline: no request is sent, but LoginCallback still receives false so the caller
            // gets an answer.
            _loggedIn = false;
            Debug.LogWarning("Unable to login to PlayFab. No Internet connectivity");
            SetCloudState(CloudDataState.Offline);

            if (LoginCallback != null)
            {
                LoginCallback(false);
            }
        }
    }

    /// <summary>
    /// Order matters here: TransferDominanceData receives _playerID before it is overwritten, so it
    /// gets the previous session's ID, which is empty on the first login.
    /// </summary>
    void HandleLoginResult(bool initLogin, string playFabId, System.Action<bool> LoginCallback = null)
    {
        BusyScreen.Instance.Hide();
        if (LeaderboardManager.Instance)
        {
            LeaderboardManager.Instance.TransferDominanceData(_playerID);
        }

        _playerID = playFabId;
        // Downloading is set here; when initLogin is true ResolvePlayerDataFromCloud immediately
        // moves the state on to Resolving.
        SetCloudState(CloudDataState.Downloading);

        Debug.Log("<color=green>Logged In : </color>" + playFabId);
        _loggedIn = true;                

        if (initLogin)
        {
            ResolvePlayerDataFromCloud();
        }

        if (OnPlayerLoggedIn != null)
        {
            OnPlayerLoggedIn();
        }

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPlayerLoggedInToPlayFab);

        AndroidPushNotificationsManager.Instance.RegisterPushNotifications();

        if (LoginCallback != null)
        {
            LoginCallback(true);
        }

        // An empty name makes UpdatePlayFabDisplayName use the KTPlay nickname; RequestDisplayName
        // reads the profile name back, but the two requests run independently and can complete in
        // either order.
        UpdatePlayFabDisplayName("");
        RequestDisplayName();

        // Linking runs only when a KTPlay or game service sign-in exists, making the device ID and
        // Google account further ways into this PlayFab account.
        if (KTAccountManager.isLoggedIn() || Social.localUser.authenticated)
        {
            BindDeviceToAccount();
            BindGameServiceToAccount();
        }
    }

    /// <summary>
    /// Marks the cloud state Failed and shows the raw PlayFab error text in a red single-button
    /// prompt.
    /// </summary>
    void HandleLoginError(string message, System.Action<bool> LoginCallback = null)
    {
        BusyScreen.Instance.Hide();
        SetCloudState(CloudDataState.Failed);

        string error = message;

        Debug.Log(string.Format("<color=red>ERROR</color> {0}", error));
        _loggedIn = false;

        if (LoginCallback != null)
        {
            LoginCallback(false);
        }

        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData("", message, "", PopUpColor.RED,null, ButtonOption.SINGLE,null));
    }


    /// <summary>
    /// Falls back to the PlayFab ID as the display name if the profile request fails.
    /// </summary>
    void RequestDisplayName()
    {
        PlayFab.PlayFabClientAPI.GetPlayerProfile(new PlayFab.ClientModels.GetPlayerProfileRequest 
        {
            PlayFabId = playerID
        }, (obj) =>
        {
            displayName = obj.PlayerProfile.DisplayName;
        }, (obj) =>
        {
            displayName = playerID;
        });
    }

    /// <summary>
    /// Only a logged-in KTPlay account, or isEditor, sends a name update. In every other case the
    /// callback gets false, and if no KTPlay ID was ever stored on the device the name becomes
    /// "PLAYER " plus the PlayFab ID.
    /// </summary>
    public void UpdatePlayFabDisplayName(string _newNickname, System.Action<bool> Callback = null)
    {        
        if (isEditor || KTPlay.IsEnabled())
        {
            if (isEditor || KTAccountManager.isLoggedIn())
            {
                string newNickname = _newNickname;

                // Empty input means use the KTPlay nickname, as when HandleLoginResult passes "".
                if (newNickname == "")
                {
                    newNickname = KTPlayManager.Instance.nickname;
                }

                Debug.Log("Updating PlayFab display Name");

                PlayFab.PlayFabClientAPI.UpdateUserTitleDisplayName(new PlayFab.ClientModels.UpdateUserTitleDisplayNameRequest
                {
                    DisplayName = newNickname
                },

                //Success
                resultCallback =>
                {
                    Debug.Log("Updated PlayFab Nickname");
                    // displayName changes only after PlayFab accepts the new name.
                    displayName = newNickname;

                    if (Callback != null)
                    {
                        Callback(true);
                    }
                },

                //Fail
                errorCallback =>
                {
                    Debug.Log(errorCallback.ErrorMessage);

                    if (Callback != null)
                    {
                        Callback(false);
                    }
                });
            }
            else
            {
                Debug.Log("UpdateName: KTPlay Not Logged In");

                if (!KTPlayManager.Instance.hasKTPlayIDOnDevice)
                {
                    UpdatePlayFabDisplayNameWithUniqueID();
                }

                if (Callback != null)
                {
                    Callback(false);
                }
            }
        }
        else
        {
            Debug.Log("UpdateName: KTPlay Not Enabled");

            if (!KTPlayManager.Instance.hasKTPlayIDOnDevice)
            {
                UpdatePlayFabDisplayNameWithUniqueID();
            }

            if (Callback != null)
            {
                Callback(false);
            }
        }
    }

    /// <summary>
    /// Failures are only logged, and displayName is not updated by this call.
    /// </summary>
    void UpdatePlayFabDisplayNameWithUniqueID()
    {
        PlayFab.PlayFabClientAPI.UpdateUserTitleDisplayName(new PlayFab.ClientModels.UpdateUserTitleDisplayNameRequest
        {
            //Uses PlayFabID instead of KTPlay Unique ID.                        
            DisplayName = "PLAYER " + playerID
        },

        //Success
        resultCallback =>
        {
            Debug.Log("Updated PlayFab Nickname");
        },

        //Fail
        errorCallback =>
        {
            Debug.Log(errorCallback.ErrorMessage);
        });
    }

    /// <summary>
    /// Resets the counter before the loaders start, so ReportResolution counts from zero for this
    /// login.
    /// </summary>
    void ResolvePlayerDataFromCloud()
    {
        SetCloudState(CloudDataState.Resolving);

        dataResolved = 0;

        Debug.Log("Resolving player data");

        PlayerDataManager.Instance.LoadPlayerData();
        PartyDataManager.Instance.LoadPartyData();
        CharacterDataManager.Instance.LoadEntityData();
        TechDataManager.Instance.LoadTechData();
        LootDataManager.Instance.LoadLootData();
        ArtifactDataManager.Instance.LoadArtifactData();
        DailyTaskManager.Instance.LoadDailyTaskData();
    }

    public void ReportResolution()
    {
        dataResolved++;
        Debug.Log(string.Format("Data Resolved: {0}",dataResolved));

        if (OnDataResolved != null)
        {
            OnDataResolved();
        }

        // Seven matches the seven loaders started in ResolvePlayerDataFromCloud; any report beyond
        // the seventh sets Done and raises OnAllDataResolved again.
        if (dataResolved >= 7)
        {
            SetCloudState(CloudDataState.Done);

            if(OnAllDataResolved != null)
            {
                OnAllDataResolved();
            }
        }
    }

    /// <summary>
    /// Writes one key per request; when not logged in nothing is sent and no event or error is
    /// raised.
    /// </summary>
    public void SaveDataToPlayFab(string key, string value)
    {
        if (loggedIn)
        {
            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string>
                {
                    {key, value}
                }
            };

            PlayFabClientAPI.UpdateUserData(request, 
            (UpdateUserDataResult result) => 
            {
                Debug.Log(key + " saved to cloud");

                if(OnDataSaved != null)
                {
                    OnDataSaved();
                }
            }, (PlayFabError error) => 
            {
                Debug.LogWarning(key + " Error: " + error.ErrorMessage);
            });
        }
    }

    /// <summary>
    /// The callback gets an empty string when the key is absent or the request fails; if the
    /// result's Data is null it is not called at all.
    /// </summary>
    public void LoadDataFromPlayFab(string key, DataLoaded Callback)
    {
        string gameData = string.Empty;

        var request = new GetUserDataRequest
        {
            Keys = new List<string>
            {
                key,
            }
        };

        PlayFabClientAPI.GetUserData(request, (result) =>
        {

            Debug.Log(key + " loaded from cloud");

            if (result.Data != null)
            {
                if (result.Data.ContainsKey(key))
                {
                    gameData = result.Data[key].Value;
                }

                if(Callback != null)
                {
                    Callback(gameData);
                }
            }
        },
        (error) =>
        {
            Debug.LogWarning(key + " Error: " + error.ErrorMessage);

            if(Callback != null)
            {
                Callback(gameData);
            }
        });        
    }

    /// <summary>
    /// Only stores and logs the state; no event is raised, so other code has to read
    /// cloudDataState.
    /// </summary>
    void SetCloudState(CloudDataState c)
    {
        cloudDataState = c;

        Debug.Log("Current CloudState: " + c);
    }

    /// <summary>
    /// ForceLink moves the device ID link from any other PlayFab account to this one.
    /// </summary>
    void BindDeviceToAccount()
    {
        PlayFabClientAPI.LinkAndroidDeviceID(new LinkAndroidDeviceIDRequest
        {
            AndroidDeviceId = PlayFabSettings.DeviceUniqueIdentifier,
            ForceLink = true

        }, (LinkAndroidDeviceIDResult obj) => 
        {
            Debug.Log(PlayFabSettings.DeviceUniqueIdentifier + " linked to " + KTPlayManager.Instance.userId);
        },
        (PlayFabError obj) => 
        {
            Debug.Log("Could not link Device to Account");
        });
    }

    /// <summary>
    /// If not signed in, it authenticates first and calls itself again only on success, so a failed
    /// sign-in ends the attempt with a log line.
    /// </summary>
    void BindGameServiceToAccount()
    {
        if(Social.localUser.authenticated)
        {            
            string authCode = GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode();
            Debug.Log("Server Auth Code received");

            PlayFabClientAPI.LinkGoogleAccount(new LinkGoogleAccountRequest
            {                
                ServerAuthCode = authCode,                
                ForceLink  =true
            },
            
            (LinkGoogleAccountResult obj) => 
            {
                Debug.Log(Social.localUser.id + " linked to " + KTPlayManager.Instance.userId);
            },
            (PlayFabError obj) => 
            {
                Debug.Log("Could not link Device to Account");
            });
        }
        else
        {
            GameServicesManager.Instance.AuthenticateGameService((result, message) =>
            {
                if(result)
                {
                    BindGameServiceToAccount();
                }
                else
                {
                    Debug.Log("Service Bind Error: " + message);
                }
            });
        }
    }

    /// <summary>
    /// True only when the UseGameService PlayerPrefs key exists and equals 1; SetPreferGameService
    /// writes that value, and nothing here clears it.
    /// </summary>
    public bool isUsingGameService
    {
        get
        {
            if(!PlayerPrefs.HasKey("UseGameService"))
            {    
                return false;
            }

            if(PlayerPrefs.GetInt("UseGameService") == 1)
            {
                return true;
            }

            return false;
        }
    }

    public void SetPreferGameService()
    {
        PlayerPrefs.SetInt("UseGameService", 1);
    }
}
