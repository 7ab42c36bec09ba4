/*
 * Signs the player in to the platform's game service (Google Play Games on Android) through
 * Social.localUser. AuthenticateGameService calls back with true and no message when the player
 * is signed in, at once if already so, or with false and the service's message when sign-in
 * fails; after success Social.localUser.id names the player for the PlayFab login.
 */
using System;
using UnityEngine;

public class GameServicesManager : MonoBehaviour
{
    private static GameServicesManager _instance;
    public static GameServicesManager Instance { get { return _instance; } }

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

    public void AuthenticateGameService(Action<bool, string> onAuthenticated)
    {
        if (Social.localUser.authenticated)
        {
            onAuthenticated(true, null);
            return;
        }

        Social.localUser.Authenticate((bool success, string message) =>
        {
            Debug.Log("Game service sign-in: " + success + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
            onAuthenticated(success, message);
        });
    }
}
