/*
 * The battle's pause menu, opened by the back key (AndroidBackButtonManager) or its button.
 * TogglePauseMenu pauses by setting Time.timeScale to 0 and shows the pause canvas, or hides the
 * canvas and restores the speed the battle had (light speed runs at 3). Pausing and resuming are
 * reported as OnPauseGame and OnUnPauseGame, which hide and restore the aiming cursor. QuitCombat
 * is the menu's quit button: back to the menu, except during the tutorial levels, where the
 * battle cannot be left.
 */
using UnityEngine;

public class CombatPauseMenu : MonoBehaviour
{
    private static CombatPauseMenu _instance;
    public static CombatPauseMenu Instance { get { return _instance; } }

    [SerializeField]
    private GameObject pauseCanvas;

    public bool isPaused { get; private set; }
    private float resumeTimeScale = 1f;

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

    public void TogglePauseMenu()
    {
        if (!isPaused)
        {
            isPaused = true;
            resumeTimeScale = Time.timeScale > 0f ? Time.timeScale : 1f;
            Time.timeScale = 0f;
            pauseCanvas.SetActive(true);
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPauseGame);
        }
        else
        {
            isPaused = false;
            pauseCanvas.SetActive(false);
            Time.timeScale = resumeTimeScale;
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUnPauseGame);
        }
    }

    public void QuitCombat()
    {
        if (PlayerDataManager.Instance.GetPlayerProgress() < GameSettings.preventReturningToMenuBeforeProgress)
        {
            AudioManager.Instance.Play(AUDIO.SFX.Error);
            return;
        }

        isPaused = false;
        pauseCanvas.SetActive(false);
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnQuitCombatScene);
        TransitionManager.Instance.TransitionOut("Menu");
    }
}
