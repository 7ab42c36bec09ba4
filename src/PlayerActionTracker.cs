/*
 * Broadcasts player actions through the static OnPlayerAction event to its subscribers, ignoring
 * PlayerAction.None, and logs each reported action when debug is set.
 */
using UnityEngine;

public class PlayerActionTracker : MonoBehaviour
{
    static PlayerActionTracker _instance;

    public static PlayerActionTracker Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// Keeps the first instance as the singleton; duplicates destroy their GameObject.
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

    public delegate void PlayerActionDel(PlayerAction action, params string[] param);
    public static event PlayerActionDel OnPlayerAction;

    public bool debug;

    /// <summary>
    /// Extra string params pass through unchanged to every subscriber.
    /// </summary>
    public void ReportAction(PlayerAction action, params string[] param)
    {
        if(action == PlayerAction.None)
            return;

        if (OnPlayerAction != null)
        {
            OnPlayerAction(action, param);
        }

        if (debug)
        {
            Debug.Log(string.Format("<color=yellow>{0}</color>",action));
        }
    }
}
