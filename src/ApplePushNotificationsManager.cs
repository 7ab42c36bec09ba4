using UnityEngine;
#if UNITY_IOS 
using UnityEngine.iOS;
#endif
using PlayFab;
using PlayFab.ClientModels;

public class ApplePushNotificationsManager : MonoBehaviour {
    private static ApplePushNotificationsManager _instance;
    public static ApplePushNotificationsManager Instance { get { return _instance; } }

    [SerializeField]
    PushNotificationRenderer notificationRenderer;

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

    }

    void OnDisable()
    {
    }
    void Start()
    {
        if(PlayerPrefs.GetInt("RegisteredForNotifications") == 1)
        {
            Invoke("RegisterPushNotifications", 1.0f);
        }
    }


    public void RegisterPushNotifications()
    {
    }

    void RegisterPlayFabPushNotifications()
    {
        
    }

    void HandlePlayerAction(PlayerAction action, string[] param) {
        if(action == PlayerAction.OnLoadedMainHubWithoutEvents || action == PlayerAction.OnLoadedMenuScene)
        {
            GetAppleNotifications();
        }
    }

    public void GetAppleNotifications()
    {
    }
}
