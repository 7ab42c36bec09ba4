/*
 * Starts Facebook SDK setup 0.2 seconds after Start, then logs whether it initialized and whether
 * an access token exists.
 */
using UnityEngine;
using Facebook.Unity;


public class FacebookManager : MonoBehaviour
{
    void Start()
    {
        Invoke("Initialize", 0.2f);
    }

    private void Initialize()
    {
        FB.Init(OnInitComplete);
    }

    private void OnInitComplete()
    {
        Debug.Log("FBInit: " + FB.IsInitialized);
        if (AccessToken.CurrentAccessToken != null)
        {
            Debug.Log("FB TOKEN: present");
        }
    }
}
