/*
 * The endless mode's leaderboard on PlayFab: the "Dominance" statistic (or "DominanceCheater"
 * for players flagged by the game config), of the domination event while it runs, else of the
 * competitive special event. StartRequestLeaderboard fetches the top entries and then shows the
 * leaderboard menu; every outcome hides the busy screen the callers showed, and a failure shows
 * the error instead. ShowLeaderboard shows the entries fetched last. The menu's play button
 * (PlayEndlessLevel) opens the event combat setup with the event's endless level.
 * TransferDominanceData carries the score of the player signed in before over to the player who
 * has just signed in.
 */
using System.Collections.Generic;
using System.Text;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour
{
    private static LeaderboardManager _instance;
    public static LeaderboardManager Instance { get { return _instance; } }

    public Text leaderboardLabel;
    public Text playerScoreLabel;
    public int maxResultsCount = 100;

    public List<PlayerLeaderboardEntry> leaderboard = new List<PlayerLeaderboardEntry>();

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

    private string statisticName
    {
        get { return GameConfig.Instance && GameConfig.Instance.cheater != 0 ? "DominanceCheater" : "Dominance"; }
    }

    private bool isDominationEvent
    {
        get { return DominationEventManager.Instance && DominationEventManager.Instance.state != DominationStatus.Inactive; }
    }

    private int leaderboardVersion
    {
        get
        {
            if (isDominationEvent) return DominationEventManager.Instance.eventData.leaderboardVersion;
            if (SpecialEventManager.Instance) return SpecialEventManager.Instance.eventData.leaderboardVersion;
            return 0;
        }
    }

    public void StartRequestLeaderboard()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || !PlayFabClientAPI.IsClientLoggedIn())
        {
            BusyScreen.Instance.Hide();
            GenericPromptManager.Instance.ShowError(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoInternet).GetStringDataByIndex(GameManager.language));
            return;
        }

        BusyScreen.Instance.Show();
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
        {
            StatisticName = statisticName,
            MaxResultsCount = maxResultsCount,
            Version = leaderboardVersion
        },
        result =>
        {
            leaderboard = result.Leaderboard ?? new List<PlayerLeaderboardEntry>();
            ShowLeaderboard();
        },
        error =>
        {
            BusyScreen.Instance.Hide();
            GenericPromptManager.Instance.ShowError(error.ErrorMessage);
        });
    }

    public void ShowLeaderboard()
    {
        BusyScreen.Instance.Hide();
        RenderLeaderboard();
        MenuEventManager.Instance.ShowMenu("LeaderboardMenu");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewLeaderboardMenu);
    }

    /// <summary>
    /// Writes one line per entry, rank from 1, and the signed-in player's own rank and score.
    /// </summary>
    private void RenderLeaderboard()
    {
        StringBuilder lines = new StringBuilder();
        PlayerLeaderboardEntry own = null;
        for (int i = 0; i < leaderboard.Count; i++)
        {
            PlayerLeaderboardEntry entry = leaderboard[i];
            string name = string.IsNullOrEmpty(entry.DisplayName) ? entry.PlayFabId : entry.DisplayName;
            lines.AppendLine(string.Format("{0}. {1} {2}", entry.Position + 1, name, entry.StatValue));
            if (PlayFabManager.Instance && entry.PlayFabId == PlayFabManager.Instance.playerID)
            {
                own = entry;
            }
        }
        leaderboardLabel.text = lines.ToString();
        playerScoreLabel.text = own != null ? string.Format("{0}. {1}", own.Position + 1, own.StatValue) : "-";
    }

    /// <summary>
    /// The leaderboard menu's play button: the endless level of the running event, set up with
    /// the event combat setup (stamina, bans, team).
    /// </summary>
    public void PlayEndlessLevel()
    {
        LevelData endlessLevel = isDominationEvent ? DominationEventManager.Instance.endlessLevelData : SpecialEventManager.Instance.endlessLevelData;
        if (endlessLevel == null)
        {
            AudioManager.Instance.Play(AUDIO.SFX.Error);
            return;
        }

        AudioManager.Instance.Play(AUDIO.SFX.Confirm);
        MenuEventManager.Instance.HideMenu("LeaderboardMenu");
        EventCombatSetupManager.Instance.InitializeCombatSetup(endlessLevel);
    }

    /// <summary>
    /// Called as a new sign-in completes, with the id of the player signed in before (empty at the
    /// first sign-in of a session). That player's score is read from the leaderboard (the top
    /// maxResultsCount entries) and submitted for the new player through the UpdateStatistics
    /// cloud script.
    /// </summary>
    public void TransferDominanceData(string previousPlayerID)
    {
        if (string.IsNullOrEmpty(previousPlayerID) || Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        string statName = statisticName;
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
        {
            StatisticName = statName,
            MaxResultsCount = maxResultsCount,
            Version = leaderboardVersion
        },
        result =>
        {
            if (result.Leaderboard == null) return;
            foreach (PlayerLeaderboardEntry entry in result.Leaderboard)
            {
                if (entry.PlayFabId == previousPlayerID && entry.StatValue > 0
                    && PlayFabManager.Instance.playerID != previousPlayerID)
                {
                    AnalyticsManager.Instance.UpdateStatistics(statName, entry.StatValue);
                    Debug.Log(string.Format("Dominance score {0} moved from {1}", entry.StatValue, previousPlayerID));
                    return;
                }
            }
        },
        error =>
        {
            Debug.LogWarning("Dominance transfer failed: " + error.ErrorMessage);
        });
    }
}
