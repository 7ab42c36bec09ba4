/*
 * Keeps a server-synced clock. After a PlayFab login, and each time the app regains focus, it
 * fetches PlayFab's time, stores it and restarts a coroutine that adds one second per scaled
 * second. A failed fetch resets the clock to default(DateTime) and stops the ticking. Callers pass
 * a callback that gets the fetched time, or default(DateTime) on any failure.
 */
using System;
using System.Collections;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class ServerTime : MonoBehaviour
{
    public DateTime now { get { return time; } }
    private DateTime time;
    
    /// <summary>
    /// One reused WaitForSeconds runs on scaled time, so the clock stops advancing while timeScale
    /// is 0.
    /// </summary>
    private WaitForSeconds delay = new WaitForSeconds(1);
    private TimeSpan seconds = new TimeSpan( 0,0,0,1);

    public Coroutine timeRoutine;

    private static ServerTime _instance;
    public static ServerTime Instance { get { return _instance; } }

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
        // Subscribes only if PlayFabManager already exists when this component is enabled.
        if (PlayFabManager.Instance)
        {
            PlayFabManager.OnPlayerLoggedIn += GetServerTimeOnLogin;
        }
    }

    void OnDisable()
    {
        PlayFabManager.OnPlayerLoggedIn -= GetServerTimeOnLogin;
    }
    
    private void GetServerTimeOnLogin()
    {
        RequestServerTime(dateTime =>
        {
            // default(DateTime) is the failure marker that RequestServerTime passes to its
            // callback.
            if (dateTime != default(DateTime))
            {
                time = dateTime;
                Debug.Log(time);
            }
            else
            {
                Debug.LogWarning("Server DateTime Retrieval Failed");
            }
        });
    }
    
    void OnApplicationFocus(bool focus)
    {
        // Refetching on focus replaces whatever the coroutine counted while the app was in the
        // background.
        if (focus)
        {
            RequestServerTime(dateTime =>
            {
                if (dateTime != default(DateTime))
                {
                    time = dateTime;
                    Debug.Log(time);
                }
                else
                {
                    Debug.LogWarning("Server DateTime Retrieval Failed");
                }
            });
        }
    }
    
    public void RequestServerTime(Action<DateTime> dateTime)
    {
        // Without login or network, the callback gets default(DateTime) at once and the stored
        // time is left unchanged.
        if (PlayFabManager.loggedIn && Application.internetReachability != NetworkReachability.NotReachable)
        {
            PlayFabClientAPI.GetTime(new GetTimeRequest(),
                obj =>
                {
                    Debug.Log("<color=cyan>Server Time: </color>" + obj.Time);
                    time = obj.Time;
                    // The time is stored and ticking is restarted before the callback runs, so the
                    // callback already sees the new value in now.
                    StartTimeRoutine();
                    dateTime(obj.Time);
                }, 
                obj =>
                {
                    Debug.LogWarning("<color=red>Could not get ServerTime</color>");
                    time = default(DateTime);
                    StopTimeRoutine();
                    dateTime(default(DateTime));
                });
        }
        else
        {
            dateTime(default(DateTime));
        }
    }
    
    public void StopTimeRoutine()
    {
        if(timeRoutine != null)
            StopCoroutine(timeRoutine);
    }
    
    public void StartTimeRoutine()
    {
        // Stopping the previous routine first keeps only one coroutine adding seconds.
        if(timeRoutine != null)
            StopCoroutine(timeRoutine);
        timeRoutine = StartCoroutine(TimeRoutine());
    }
    
    
    private IEnumerator TimeRoutine()
    {
        while (true)
        {
            yield return delay;
            // Example: a fetch returning T reads T plus 3 seconds after three waits at timeScale
            // 1.
            time = time.Add(seconds);
        }
    }
}
