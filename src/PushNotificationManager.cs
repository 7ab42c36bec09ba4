/*
 * Keeps the push registration state in a static field so any script can read it. Listeners on the
 * static OnRegistrationEvent are told each time a platform manager reports a state.
 */
using PlayFab;
using UnityEngine;

public class PushNotificationManager : MonoBehaviour
{
    public delegate void RegistrationDelegate();
    public static event RegistrationDelegate OnRegistrationEvent;
    private static PushNotificationState _state;
    public static PushNotificationState state { get { return _state; } }

    private static PushNotificationManager instance;
    public static PushNotificationManager Instance { get { return instance; } }
    void Awake()
    {                                                   //Create Singleton
        if (instance == null)
        {
            instance = this;
        }
        if (instance != this)
        {
            Destroy(this);
        }
    }

    public void ReportState(PushNotificationState newState)
    {
        _state = newState;
        // The event fires even when the state is unchanged; the null check skips it when nobody is
        // subscribed.
        if (OnRegistrationEvent != null)
        {
            OnRegistrationEvent();
        }
    }

}
