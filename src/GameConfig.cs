/*
 * Holds per-player config values and refreshes them from PlayFab read-only user data. When the
 * menu scene reports it has loaded, and the device has network access and a logged-in PlayFab
 * client, GetGameConfig requests five keys and copies any that come back into the public fields.
 * Listeners to OnGameConfigUpdate are told only after a successful response; a failed request just
 * logs.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System;

public class GameConfig : MonoBehaviour
{
    private static GameConfig _instance;

    public delegate void GameConfigUpdate();

    public static event GameConfigUpdate OnGameConfigUpdate;

    public static GameConfig Instance
    {
        get { return _instance; }
    }

    //The actual state of config data
    public int levelBalancing = 0;
    public int specialOffer = 0;
    public int specialOfferPurchased = 0;
    public string specialOfferStartDate = "";
    public int cheater = 0;

    /// <summary>
    /// The first instance to wake is kept; duplicates destroy their GameObject.
    /// </summary>
    private void Awake()
    {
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
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    /// <summary>
    /// Removing a handler that is not subscribed has no effect, so this also running after
    /// OnDisable does no harm.
    /// </summary>
    private void OnDestroy()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    /// <summary>
    /// Only OnLoadedMenuScene triggers a fetch, and only with network reachability and a logged-in
    /// client; otherwise the fields keep their current values.
    /// </summary>
    private void HandlePlayerAction(PlayerAction action, string[] param)
    {
        if (action == PlayerAction.OnLoadedMenuScene)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (PlayFabClientAPI.IsClientLoggedIn())
                {
                    GetGameConfig();
                }
            }
        }
    }

    public void GetGameConfig()
    {
        PlayFab.ClientModels.GetUserDataRequest getDataRequest = new PlayFab.ClientModels.GetUserDataRequest();
        getDataRequest.Keys = new List<string>()
        {
            "LevelBalancing",
            "SpecialOffer",
            "SpecialOfferPurchased",
            "SpecialOfferStartDate",
            "Cheater"
        };

        // Each key is applied only if present, so missing keys keep prior values. Integer keys go
        // through Int32.Parse, which throws FormatException on text that is not a whole number;
        // the start date is kept as the raw string.
        PlayFabClientAPI.GetUserReadOnlyData(getDataRequest, obj =>
        {
            if (obj.Data.ContainsKey("LevelBalancing"))
            {
                levelBalancing = Int32.Parse(obj.Data["LevelBalancing"].Value);
            }

            if (obj.Data.ContainsKey("SpecialOffer"))
            {
                specialOffer = Int32.Parse(obj.Data["SpecialOffer"].Value);
            }
            if (obj.Data.ContainsKey("SpecialOfferPurchased"))
            {
                specialOfferPurchased = Int32.Parse(obj.Data["SpecialOfferPurchased"].Value);
            }

            if (obj.Data.ContainsKey("SpecialOfferStartDate"))
            {
                specialOfferStartDate = obj.Data["SpecialOfferStartDate"].Value;
            }

            if (obj.Data.ContainsKey("Cheater"))
            {
                cheater = Int32.Parse(obj.Data["Cheater"].Value);
            }

            Debug.Log("<color=yellow>Game Config Updated</color>");

            // The null check skips raising the event when nothing has subscribed.
            if (OnGameConfigUpdate != null)
            {
                OnGameConfigUpdate();
            }
        }, obj =>
        {
            Debug.Log("Game Config retrieval failed");
        });

    }
}
