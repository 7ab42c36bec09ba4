/*
 * Bridges Firebase Cloud Messaging to PlayFab. Each FCM token is stored and registered with
 * PlayFab as an Android push device, and the outcome is reported to PushNotificationManager.
 * Incoming messages are summarized into lastMsg, and any notification body is shown through the
 * serialized renderer.
 */
using UnityEngine;
using Firebase.Messaging;
using PlayFab.ClientModels;
using PlayFab;

public class AndroidPushNotificationsManager : MonoBehaviour
{	
	static AndroidPushNotificationsManager instance;
	public static AndroidPushNotificationsManager Instance { get { return instance; } }
    public string pushToken;
    public string playFabId;
    public string lastMsg;

	 [SerializeField]
    PushNotificationRenderer notificationRenderer;

    void Awake()                                            
    {                                                   //Create Singleton
        // Subscribes to the FCM events before the singleton check. The first instance becomes
        // Instance; a later one then removes only this component, not its GameObject.
        GetPushTokens();
        if (instance == null)
        {
            instance = this;
        }
        if (instance != this)
        {
            Destroy(this);
        }
    }

    public void GetPushTokens()
    {
        //Get FCM Token and Receive Notif Data
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    private void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
    {
        Debug.Log("PlayFab: Received Registration Token: " + token.Token);
        // The stored token is what RegisterPushNotifications sends, so it can also be called again
        // from outside.
        pushToken = token.Token;
        RegisterPushNotifications();
    }

    public void RegisterPushNotifications()         //SendPushNotificationConfirmation = true; fires a confirmation notification on phone upon success registration
    {
        // With no token, Unregistered is reported at once and PlayFab is not called.
        if (string.IsNullOrEmpty(pushToken))
        {
            PushNotificationManager.Instance.ReportState(PushNotificationState.Unregistered);
            return;
        }
        PlayFabClientAPI.AndroidDevicePushNotificationRegistration(new AndroidDevicePushNotificationRegistrationRequest
        {
            DeviceToken = pushToken,
            SendPushNotificationConfirmation = true,
            ConfirmationMessage = "Push notifications registered successfully"
        }, OnPfAndroidRegSuccess, OnPfAndroidRegFail);
    }

    /// <summary>
    /// This callback and OnPfAndroidRegFail both go through ReportState, which updates the shared
    /// state and raises OnRegistrationEvent.
    /// </summary>
    private void OnPfAndroidRegSuccess(AndroidDevicePushNotificationRegistrationResult result)
    {
        Debug.Log("PlayFab: Push Registration Successful");
        PushNotificationManager.Instance.ReportState(PushNotificationState.Registered);
    }

    private void OnPfAndroidRegFail(PlayFabError error)
    {
        Debug.Log("PlayFab: api error: " + error.GenerateErrorReport());
        PushNotificationManager.Instance.ReportState(PushNotificationState.Unregistered);
    }

	//Get notfication data
	private void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
    {
        Debug.Log("PlayFab: Received a new message from: " + e.Message.From);
        // Reset for each message, so lastMsg only ever holds the latest one: a JSON data line,
        // then title and body lines.
        lastMsg = "";
        if (e.Message.Data != null)
        {	
            lastMsg += "DATA: " + PlayFab.Json.JsonWrapper.SerializeObject(e.Message.Data) + "\n";
            Debug.Log("PlayFab: Received a message with data:");
            foreach (var pair in e.Message.Data)
            {
                Debug.Log("PlayFab data element: " + pair.Key + "," + pair.Value);
            }
        }
        if (e.Message.Notification != null)
        {	
            Debug.Log("PlayFab: Received a notification:");
            lastMsg += "TITLE: " + e.Message.Notification.Title + "\n";
            lastMsg += "BODY: " + e.Message.Notification.Body + "\n";
			// Only messages with a notification payload appear on screen; data-only messages are
			// just logged.
			notificationRenderer.ShowNotification(e.Message.Notification.Body);
        }
    }



}
