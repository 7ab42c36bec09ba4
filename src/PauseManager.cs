/*
 * Pauses the game by setting Time.timeScale to 0 and resumes it at 1. Pause and Unpause also
 * report the change to PlayerActionTracker; TogglePause does not.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    static PauseManager _instance;

    public static PauseManager Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if(_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Flips only between exactly 0 and 1; any other timeScale, such as 0.5, is left unchanged.
    /// </summary>
    public void TogglePause()
    {
        if(Time.timeScale == 0)
        { 
            Time.timeScale = 1;
        }
        else if(Time.timeScale == 1)
        { 
            Time.timeScale = 0;
        }
    }

    public void Pause()
    {
        Time.timeScale = 0;
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPauseGame);
    }

    public void Unpause()
    {
        Time.timeScale = 1;
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUnPauseGame);
    }
}
