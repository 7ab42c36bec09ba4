/*
 * Watches for Escape, the Android back key, every frame. Enabled handlers push themselves onto
 * handlerList, and the most recently added one is invoked. Destroyed handlers are dropped and the
 * pause flag resets on every scene load unless an inhibitor is enabled. With no handler, Menu returns to panel 2, then offers to quit; Game toggles
 * the pause menu; other scenes play an error sound. Quitting goes through an exit prompt, then a
 * save notice, then a save before Application.Quit.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AndroidBackButtonManager : MonoBehaviour
{
    /// <summary>
    /// Used as a stack whose top is the last element, in the order handlers were enabled.
    /// </summary>
    public List<AndroidBackButtonHandler> handlerList = new List<AndroidBackButtonHandler>();
    private static AndroidBackButtonManager _instance; 
    public static AndroidBackButtonManager Instance { get { return _instance; } }

    [SerializeField] bool pausedByInhibitor = false;
    private void Awake()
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

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Drops destroyed handlers whenever a scene loads, and the inhibitor pause unless an inhibitor is still enabled.
    /// </summary>
    void OnSceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        pausedByInhibitor = FindObjectOfType<AndroidBackButtonInhibitor>();
        handlerList.RemoveAll(h => h == null);
    }

    public void PauseBackButton()
    {
        pausedByInhibitor = true;
    }

    public void UnpauseBackButton()
    {
        pausedByInhibitor = false;
    }

    public void AddHandlerToStack(AndroidBackButtonHandler h)
    {
        Debug.Log("Adding to Android Stack: " + h.gameObject.name);
        handlerList.Add(h);
    }

    public void RemoveHandlerFromStack(AndroidBackButtonHandler h)
    {
        handlerList.Remove(h);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // This branch bypasses the stack entirely; for example, in Menu with dialogState 0 a
            // registered handler is ignored and the "cannot go back" prompt appears instead.
            if (pausedByInhibitor || DialogMenu.Instance.dialogState == 0)
            {
                if (SceneManager.GetActiveScene().name == "Game" && EndGameManager.Instance.endGameMenuActive == false)
                {
                    CombatPauseMenu.Instance.TogglePauseMenu();
                    return;
                }

                if (SceneManager.GetActiveScene().name == "Menu" && DialogMenu.Instance.dialogState == 0)
                {
                    AudioManager.Instance.Play("event:/UI/Error");
                    QuickPrompter.Instance.ShowQuickPrompt(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.CannotGoBackTutorial).GetStringDataByIndex(GameManager.language).ToUpper());
                    return;
                }

                AudioManager.Instance.Play("event:/UI/Error");
                return;
            }

            if (handlerList.Count > 0)
            {
                // If the invoked button disables the handler's object, its OnDisable pops it,
                // exposing the next handler for the following press.
                handlerList[handlerList.Count - 1].InvokeBackCommand();
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "Menu")
                {
                    // The first press elsewhere slides back to panel 2; a press while already on
                    // panel 2 opens the quit prompt.
                    if (ScrollSwipeManager.Instance.GetCurrentPanel() != 2)
                    {
                        AudioManager.Instance.Play("event:/UI/Back");
                        ScrollSwipeManager.Instance.FocusPanel(2);
                    }
                    else
                    {
                        ShowQuitPrompt();
                    }
                }
                else if (SceneManager.GetActiveScene().name == "Game" && EndGameManager.Instance.endGameMenuActive == false)
                {
                    CombatPauseMenu.Instance.TogglePauseMenu();
                }
                else if(SceneManager.GetActiveScene().name == "Intro")
                {
                    AudioManager.Instance.Play("event:/UI/Error");
                }
                else
                {
                    AudioManager.Instance.Play("event:/UI/Error");
                }
            }
        }
    }

    /// <summary>
    /// Shows a violet two-button prompt that passes its answer to ShowSaveNotice.
    /// </summary>
    void ShowQuitPrompt()
    {
        AudioManager.Instance.Play("event:/UI/Back");

        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData
            (Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ExitGame).GetStringDataByIndex(GameManager.language),
             Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ExitGameDescription).GetStringDataByIndex(GameManager.language), 
             null, null,PopUpColor.VIOLET, ButtonOption.DOUBLE,ShowSaveNotice),false);
    }

    /// <summary>
    /// Acts only on a true answer, then chains a one-button notice whose callback is
    /// ShowSavingGame.
    /// </summary>
    void ShowSaveNotice(bool result)
    {
        if (result)
        {
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData
            (Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.WaitAMoment).GetStringDataByIndex(GameManager.language),
                Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.SavingGame).GetStringDataByIndex(GameManager.language),
                null, null, PopUpColor.VIOLET, ButtonOption.SINGLE, ShowSavingGame), false);
        }
    }

    /// <summary>
    /// Ignores result. When online and logged in, it waits for PlayFabManager.OnDataSaved to quit;
    /// otherwise, it quits after 2 seconds through Invoke, whose string must match QuitGame's
    /// name.
    /// </summary>
    void ShowSavingGame(bool result)
    {
        BusyScreen.Instance.Show();
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (PlayFabManager.loggedIn)
            {
                PlayerDataManager.Instance.ManualSave();
				PlayFabManager.OnDataSaved += QuitGame;
            }
            else
            {
                Invoke("QuitGame",2);
            }
        }
		else
		{
			Invoke("QuitGame",2);
		}
    }

    void QuitGame()
    {
        Application.Quit();
    }
}
