/*
 * Talks to PlayFab for a clan event. LogMatchSession picks a random eight-character match ID and
 * runs the LogTime cloud script. SubmitScore sends a score and team under the current ID to
 * SubmitClanScore, then rerolls the ID. RequestGlobalLeaderboardData fetches up to 100 entries and
 * logs their summed value. Every failure hides the busy screen and MobBossMenu and shows an error
 * prompt.
 */
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using System;
using Random = UnityEngine.Random;
using Google2u;
using UnityEngine;
using UnityEngine.SceneManagement;
using PlayFab.SharedModels;

public class ClanManager : MonoBehaviour {


    
    /// <summary>
    /// Inputs for TestSubmitScore, which is run from the component's context menu.
    /// </summary>
    public int testScore;
    public int testTeam;
    public int testRevision;

    const string alphanum = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz1234567890";
    /// <summary>
    /// Match ID sent with each score. It is replaced by a random one when a session is logged and
    /// after every submission.
    /// </summary>
    string gameMatchID = "NasiLemak";

    private GetLeaderboardResult globalLeaderboard;

    [ContextMenu("Log Match Session")]
    public void LogMatchSession() //sent when match start
    {
        gameMatchID = RandomizeMatchID();

        PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "LogTime", //Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new
            {
                GameMatchID = gameMatchID,
            },
            GeneratePlayStreamEvent = true,
        }, OnLoginSuccess, OnLoginFailure);
    }

    private void OnLoginSuccess(ExecuteCloudScriptResult obj)
    {
        Debug.Log("Time Logged");
    }

    /// <summary>
    /// Shared failure handler for all three PlayFab calls, not only for login.
    /// </summary>
    private void OnLoginFailure(PlayFabError error)
    {
        ShowErrorAndQuit(error.ErrorMessage);
    }

    [ContextMenu("Test SubmitClanScore")]
    public void TestSubmitScore()
    {
        SubmitScore(testScore, testTeam);
    }

    public void SubmitScore(int newScore, int curTeam)
    {
        PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
        {
            FunctionName = "SubmitClanScore", 
            FunctionParameter = new
            {
                score = newScore,
                gameMatchID = gameMatchID,
                TeamID = curTeam,
            },
            GeneratePlayStreamEvent = true,
        }, OnSubmitClanScoreSuccess, OnLoginFailure);
        // The ID is rerolled after the request object is built, so this request carries the old
        // ID. The next submission gets a fresh ID even if LogMatchSession is not called again.
        gameMatchID = RandomizeMatchID(); //change gameMatchID every time submit
    }

    [ContextMenu("Get Leaderboard Total Score")]
    private void RequestGlobalLeaderboardData()
    {
        globalLeaderboard = null;
        GetLeaderboardRequest request = new GetLeaderboardRequest();
        // Flagged cheaters read a separate statistic, and no Version is set on that request.
        if (GameConfig.Instance.cheater == 0)
        {
            request.MaxResultsCount = 100;
            request.StatisticName = "MobScore"; //clan stat name
            request.Version = DominationEventManager.Instance.eventData.leaderboardVersion;
        }
        else
        {
            request.MaxResultsCount = 100;
            request.StatisticName = "MobScoreCheater"; //clan stat name
        }


        PlayFabClientAPI.GetLeaderboard(request, OnLeaderboardSuccess, OnLoginFailure);
    }

    /// <summary>
    /// Sums StatValue over the returned entries, so the total covers only the page of up to 100
    /// results.
    /// </summary>
    void OnLeaderboardSuccess(GetLeaderboardResult result)
    {
        globalLeaderboard = result;
        int totalScore = 0;
        foreach (PlayerLeaderboardEntry r in globalLeaderboard.Leaderboard)
        {
            totalScore += r.StatValue;
        }
        Debug.Log(totalScore);
    }

    void OnSubmitClanScoreSuccess(ExecuteCloudScriptResult res)
    {
        Debug.Log("Score Submitted");
    }

    #region RandomID
    private string RandomizeMatchID()
    {
        string _returnString = string.Empty;

        // Each of the eight characters is drawn from the 62-character alphanum set. The int
        // overload of Random.Range excludes its upper bound, so every index stays valid.
        for (int i = 0; i < 8; i++)
        {
            _returnString += alphanum[UnityEngine.Random.Range(0, alphanum.Length)].ToString();
        }
        return _returnString;
    }
    #endregion



    public void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();
        MenuEventManager.Instance.HideMenu("MobBossMenu");
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
            message, null,
            null, PopUpColor.RED, ButtonOption.SINGLE, null), false);
    }
}
