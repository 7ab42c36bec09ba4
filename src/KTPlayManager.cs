/*
 * The game's side of the KTPlay account and community SDK. userId and nickname are those of the
 * KTPlay account signed in (empty when none). The id of the KTPlay account whose data is on this
 * device is kept in PlayerPrefs "KTPlayID": it is saved when a PlayFab login happens with a KTPlay
 * account and none is stored yet, and PlayFabManager compares it with the account signing in to
 * know when the local data belongs to someone else. VerifyLogin checks, before an account action
 * (mail, purchase), that the player may act: with a KTPlay account signed in it must be the
 * device's account; without one the device's own PlayFab login must be up. Interstitials are the
 * community's notification pages, preloaded and shown by identifier.
 */
using System;
using UnityEngine;

public class KTPlayManager : MonoBehaviour
{
    private static KTPlayManager _instance;
    public static KTPlayManager Instance { get { return _instance; } }

    private const string DeviceIdKey = "KTPlayID";

    public string userId
    {
        get
        {
            KTUser user = KTAccountManager.isLoggedIn() ? KTAccountManager.CurrentAccount() : null;
            return user != null ? user.userId : "";
        }
    }

    public string nickname
    {
        get
        {
            KTUser user = KTAccountManager.isLoggedIn() ? KTAccountManager.CurrentAccount() : null;
            return user != null ? user.nickname : "";
        }
    }

    public bool hasKTPlayIDOnDevice { get { return PlayerPrefs.HasKey(DeviceIdKey); } }

    void Awake()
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

    void OnEnable()
    {
        PlayFabManager.OnPlayerLoggedIn += OnPlayFabLoggedIn;
    }

    void OnDisable()
    {
        PlayFabManager.OnPlayerLoggedIn -= OnPlayFabLoggedIn;
    }

    private void OnPlayFabLoggedIn()
    {
        if (KTAccountManager.isLoggedIn() && !hasKTPlayIDOnDevice && userId != "")
        {
            SaveKTPlayIdOnDevice(userId);
        }
    }

    public string GetKTPlayIdOnDevice()
    {
        return PlayerPrefs.GetString(DeviceIdKey);
    }

    public void SaveKTPlayIdOnDevice(string id)
    {
        PlayerPrefs.SetString(DeviceIdKey, id);
        PlayerPrefs.Save();
    }

    public void VerifyLogin(Action<bool> onVerified)
    {
        if (KTAccountManager.isLoggedIn())
        {
            onVerified(!hasKTPlayIDOnDevice || GetKTPlayIdOnDevice() == userId);
        }
        else
        {
            onVerified(PlayFabManager.loggedIn);
        }
    }

    public void PreloadInterstitial(string identifier)
    {
        if (KTPlay.IsEnabled())
        {
            KTPlayCommon.RequestInterstitialNotification(identifier);
        }
    }

    /// <summary>
    /// Shows the interstitial if it has arrived since PreloadInterstitial; otherwise nothing shows.
    /// </summary>
    public void ShowInterstitial(string identifier)
    {
        if (KTPlay.IsEnabled() && KTPlayCommon.HasInterstitialNotification(identifier))
        {
            KTPlayCommon.ShowInterstitialNotification(this, result => Debug.Log("KTPlay interstitial " + identifier + ": " + result), identifier);
        }
    }
}
