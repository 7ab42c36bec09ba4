/*
 * Gates and opens the mob boss event menu. On enable, it shows its root object only when the event
 * manager exists and reports an Active, PostGame or Outdated state. GetMobBossLevel either shows
 * an update prompt for an outdated app or sends two independent requests: one for level and
 * paradigm title data, one for the global leaderboard total. Each success marks its own flag and
 * calls OnRetrievedData, so whichever answer arrives second renders the menu. Failures hide the
 * busy screen and show a red error prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using PlayFab;
using PlayFab.ClientModels;
using Google2u;

public class MobBossAccessManager : MonoBehaviour
{
    public GameObject root;

    void OnEnable()
    {
        // Hidden first so the root never stays visible from a previous enable while the state is
        // checked again.
        root.SetActive(false);
        CheckEvent();
    }

    private void CheckEvent()
    {
        if (MobBossManager.Instance)
        {
            Debug.Log("CheckEvent");
            if (MobBossManager.Instance.state == MobBossEventStatus.Active || MobBossManager.Instance.state == MobBossEventStatus.PostGame || MobBossManager.Instance.state == MobBossEventStatus.Outdated)
                root.SetActive(true);
            else
                root.SetActive(false);
        }
        else
        {
            root.SetActive(false);
        }
    }

    /// <summary>
    /// Tracks each of the two parallel requests; both are reset to Null before a new load so Loaded
    /// flags left from an earlier call can't trigger rendering early.
    /// </summary>
    enum DataState { Null, Loaded, Error }
    DataState levelDataState;
    DataState scoreDataState;

    public void GetMobBossLevel()
    {
        if (MobBossManager.Instance.state == MobBossEventStatus.Outdated)
        {
            ShowUpdatePrompt();
            return;
        }

        BusyScreen.Instance.Show();

        levelDataState = DataState.Null;
        scoreDataState = DataState.Null;

        GetTitleDataRequest titleRequest = new GetTitleDataRequest();
        titleRequest.Keys = new List<string>()
        {
            "MobBossLevel",
            "Paradigm"
        };
        // Both keys must be present in the returned data, since the dictionary indexer throws if
        // either is missing. The level JSON is written into the manager's existing levelData
        // object rather than replacing it.
        PlayFabClientAPI.GetTitleData(titleRequest, (result) =>
        {
            levelDataState = DataState.Loaded;

            //Retrieve Level Data
            JsonUtility.FromJsonOverwrite(result.Data["MobBossLevel"], MobBossManager.Instance.levelData);

            //Retrieve Paradigm
            Paradigm paradigm = JsonUtility.FromJson<Paradigm>(result.Data["Paradigm"]);
            GameParadigmManager.Instance.SetParadigm(paradigm);

            OnRetrievedData();


        },
        error =>
        {
            levelDataState = DataState.Error;
            ShowErrorAndQuit(error.ErrorMessage);
        });

        // On failure the stored total becomes 0, and RequestGlobalLeaderboardData's own error path
        // also shows a prompt right after calling back here.
        MobBossManager.Instance.RequestGlobalLeaderboardData((success, leaderboardScore) =>
        {
            MobBossManager.Instance.mobTotalScore = leaderboardScore;
            if (success)
            {
                scoreDataState = DataState.Loaded;
                MobBossManager.Instance.mobTotalScore = leaderboardScore;
                OnRetrievedData();
            }
            else if (success == false)
            {
                scoreDataState = DataState.Error;
                ShowErrorAndQuit("No leaderboard");
                return;
            }
        });
    }

    void OnRetrievedData()
    {
        // Renders only once both flags are Loaded; when the active scene is "Game" the menu opens
        // in post-combat mode, which hides the play button.
        if (scoreDataState == DataState.Loaded && levelDataState == DataState.Loaded)
        {
            bool isPostCombat = SceneManager.GetActiveScene().name == "Game" ? true : false;
            MobBossMenu.Instance.RenderMobBossMenu(isPostCombat);
        }
    }

    public void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();

        GenericPromptData genericPromptData = new GenericPromptData(
        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
        message,
        null,
        null,
        PopUpColor.RED,
        ButtonOption.SINGLE);

        GenericPromptManager.Instance.ShowGenericPromptMenu(genericPromptData);
    }

    private void ShowUpdatePrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");

        string message = PromptsDB.Instance.GetRow(PromptsDB.rowIds.UpdateApp).GetStringDataByIndex(GameManager.language);
        // Localized text stores line breaks as the two characters backslash and n, so they are
        // turned into real newlines here.
        message = message.Replace("\\n", System.Environment.NewLine);

        GenericPromptData genericPromptData = new GenericPromptData(
        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
        message,
        null,
        null,
        PopUpColor.TEAL,
        ButtonOption.DOUBLE,
        OpenStorePage);

        GenericPromptManager.Instance.ShowGenericPromptMenu(genericPromptData);
    }

    /// <summary>
    /// Callback of the two-button prompt: the action is reported either way, and the store page
    /// opens only when result is true.
    /// </summary>
    void OpenStorePage(bool result)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);

        if (result == true)
        {
            Application.OpenURL(GameSettings.googleStorePage);
        }
    }
}
