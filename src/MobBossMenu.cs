/*
 * Renders the mob boss event menu from data cached in MobBossManager: a countdown to the end date,
 * the global damage total, the boss portrait and one prize tier per reward, scrolled to the first
 * claimable tier. MobBossAccessManager calls RenderMobBossMenu once both level data and the
 * leaderboard total have loaded. A one-second coroutine updates the countdown and disables play
 * when time runs out. Buttons show the player's own MobScore statistic, start combat with the
 * cached level data, or close the menu; every leaving action stops the running coroutines first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using Google2u;
using System;

public class MobBossMenu : MonoBehaviour
{
    public Text timerLabel;

    public Image bossImage;
    public Text totalDamageLabel;

    public GameObject prizeTemplate;
    public RectTransform contentRoot;
    public List<PrizeTier> prizeTiers;

    public Button damageInfoButton;
    public Button prizeInfoButton;
    public Button playButton;
    public Button backButton;


    public static MobBossMenu Instance { get; private set; }
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so toggling the menu never
        // registers a handler twice.
        damageInfoButton.onClick.AddListener(ShowDamageInfo);
        prizeInfoButton.onClick.AddListener(ShowPrizeInfo);
        backButton.onClick.AddListener(CloseMenu);
        playButton.onClick.AddListener(PlayLevel);
    }
    void OnDisable()
    {
        damageInfoButton.onClick.RemoveListener(ShowDamageInfo);
        prizeInfoButton.onClick.RemoveListener(ShowPrizeInfo);
        backButton.onClick.RemoveListener(CloseMenu);
        playButton.onClick.RemoveListener(PlayLevel);
    }

    
    #region MENU RENDERING
    // Need this data to calculate prize tiers and actions.
    // As this mode is kinda like a store, we check for prize eligibility when player opens this menu
    MobBossData mobBossData;
    LevelData levelData;
    int mobBossScore;
    /// <summary>
    /// Passing null throws, since the flag is read through Value.
    /// </summary>
    public void RenderMobBossMenu(bool? _isPostCombat = false)
    {
        Debug.Log("Rendering Mob Boss Menu");

        // Restores normal time because the countdown waits with WaitForSeconds, which uses scaled
        // time and would stall at a time scale of 0.
        Time.timeScale = 1;

        mobBossData = MobBossManager.Instance.eventData;
        levelData = MobBossManager.Instance.levelData;
        mobBossScore = MobBossManager.Instance.mobTotalScore;
        // StartCountdown stops all coroutines, so it must run before RefreshPrizeTiers starts the
        // reposition coroutine, or that one would be cancelled.
        StartCountdown();
        totalDamageLabel.text = mobBossScore.ToString("#,#");
        // The "#,#" format prints nothing for 0, so an empty label means a zero total; 1234567
        // prints with group separators, as 1,234,567 in an English culture.
        if (totalDamageLabel.text == "")
        {
            totalDamageLabel.text = "0";
        }

        // Portraits are looked up by boss name under Resources/BossPortraits; a missing file
        // yields a null sprite.
        bossImage.sprite = Resources.Load<Sprite>("BossPortraits/" + mobBossData.bossName);

        CreatePrizeTiers();
        RefreshPrizeTiers();

        // Post-combat hides the play button's parent; the button is clickable only in the Active
        // state, so PostGame and Outdated show the menu without play.
        playButton.transform.parent.gameObject.SetActive(!_isPostCombat.Value);
        playButton.interactable = MobBossManager.Instance.state == MobBossEventStatus.Active ? true : false;

        BusyScreen.Instance.Hide();
        MenuEventManager.Instance.ShowMenu("MobBossMenu");
    }

    void CreatePrizeTiers()
    {
        //Create Prize Tiers
        if (prizeTiers.Count == 0)
        {
            for (int i = 0; i < mobBossData.rewardList.Count; i++)
            {
                GameObject newTierGO = Instantiate(prizeTemplate, contentRoot.transform);
                prizeTiers.Add(newTierGO.GetComponent<PrizeTier>());
                newTierGO.name = "PrizeTier" + i;

                newTierGO.SetActive(true);
            }

            prizeTemplate.SetActive(false);
        }
    }

    public void RefreshPrizeTiers()
    {
        for (int i = 0; i < prizeTiers.Count; i++)
        {
            prizeTiers[i].Init(i, mobBossData, mobBossScore);
        }

        StartCoroutine(RepositionContent());
    }

    IEnumerator RepositionContent()
    {
        // Waits one frame after the tiers are refreshed before reading their claim buttons.
        yield return null;

        int r = prizeTiers.Count - 1;
        //Find the first tier that player can claim
        for (int i = 0; i < prizeTiers.Count; i++)
        {
            if (prizeTiers[i].claimButton.gameObject.activeSelf)
            {
                r = i;
                break;
            }
        }

        Vector3 position = contentRoot.position;
        // x is minus one tier width times (r - 1): with 200-wide tiers and r = 3 it becomes -400,
        // and r = 0 gives +200; with no claimable tier r is the last index.
        position.x = -Mathf.Abs(prizeTemplate.GetComponent<RectTransform>().rect.width) * (r - 1);

        contentRoot.position = position;
    }    
    
    public void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();
        MenuEventManager.Instance.HideMenu("MobBossMenu");

        GenericPromptData genericPromptData = new GenericPromptData(
        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
        message,
        null,
        null,
        PopUpColor.RED,
        ButtonOption.SINGLE);

        GenericPromptManager.Instance.ShowGenericPromptMenu(genericPromptData);
    }
    #endregion

    #region SCORE & CLAIM MANAGEMENT
    void RetrieveNewMobTotalScore()
    {
        totalDamageLabel.text = "";

        // The label is blanked while waiting; on success the tiers are reinitialized with the new
        // total, and on failure the label shows a network error text.
        MobBossManager.Instance.RequestGlobalLeaderboardData((success, mobTotalScore) =>
        {
            if (success)
            {
                mobBossScore = mobTotalScore;
                totalDamageLabel.text = mobTotalScore.ToString("#,#");
                RefreshPrizeTiers();
            }
            else
            {
                totalDamageLabel.text = "NETWORK ERROR";
            }
        });
    }

    #endregion

    #region COUNTDOWN TIMER
    string localizedCountdownText;
    DateTime nextReset;
    WaitForSeconds delay = new WaitForSeconds(1);

    void StartCountdown()
    {
        localizedCountdownText = UIDB.Instance.GetRow(UIDB.rowIds.EventEnd).GetStringDataByIndex(GameManager.language);
        nextReset = TimeTools.ConvertStringToDateTime(mobBossData.endDate);
        StopAllCoroutines();
        StartCoroutine(CountdownRoutine());
    }

    IEnumerator CountdownRoutine()
    {
        bool count = true;
        while (count)
        {
            TimeSpan timeLeft = nextReset - ServerTime.Instance.now;

            if (timeLeft.TotalSeconds > 0)
            {
                // The localized text takes days, hours, minutes and seconds as placeholders 0 to
                // 3.
                timerLabel.text = string.Format(localizedCountdownText, timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
            }
            else
            {
                // Once time runs out the loop ends after one more one-second wait, leaving the
                // ended text and a disabled play button.
                count = false;

                timerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.EventEnded).GetStringDataByIndex(GameManager.language);
                playButton.interactable = false;
            }

            yield return delay;
        }

        // This also stops any other coroutine on this menu, such as a pending reposition.
        StopAllCoroutines();
    }
    #endregion

    #region UI ACTIONS
    void ShowDamageInfo()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        BusyScreen.Instance.Show();

        GetPlayerStatisticsRequest request = new GetPlayerStatisticsRequest();
        request.StatisticNames = new List<string>()
        {
            "MobScore"
        };

        // Only the MobScore entry is used; when the player has no such statistic a fixed message
        // is shown instead, and errors close the menu through ShowErrorAndQuit.
        PlayFabClientAPI.GetPlayerStatistics(request, (result) =>
        {
            bool found = false;
            foreach(StatisticValue stat in result.Statistics)
            {
                if (stat.StatisticName == "MobScore")
                {
                    BusyScreen.Instance.Hide();
                    found = true;

                    GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData("",
                    UIDB.Instance.GetRow(UIDB.rowIds.ContributionInfo).GetStringDataByIndex(GameManager.language),
                    stat.Value.ToString(),
                    PopUpColor.BLUE,
                    null,
                    ButtonOption.SINGLE));

                    break;
                }
            }

            if (!found)
            {
                BusyScreen.Instance.Hide();

                GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData("",
                    "No personal score yet.\n\nPlay to contribute!",
                    null,
                    PopUpColor.BLUE,
                    null,
                    ButtonOption.SINGLE));
            }

        },
        error =>
        {
            BusyScreen.Instance.Hide();
            ShowErrorAndQuit(error.ErrorMessage);
        });
    }

    void ShowPrizeInfo()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");
    }

    void PlayLevel()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        StopAllCoroutines();
        MenuEventManager.Instance.HideMenu("MobBossMenu");
        // Combat starts with the levelData stored at the last render.
        EventCombatSetupManager.Instance.InitializeCombatSetup(levelData);
    }

    void RetryLevel()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        StopAllCoroutines();
        MenuEventManager.Instance.HideMenu("MobBossMenu");
        // Reloads the current scene by build index, while ReturnToMenu loads the scene named
        // "Menu".
        TransitionManager.Instance.TransitionOut(SceneManager.GetActiveScene().buildIndex);
    }

    void ReturnToMenu()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        StopAllCoroutines();
        MenuEventManager.Instance.HideMenu("MobBossMenu");
        TransitionManager.Instance.TransitionOut("Menu");
    }

    void CloseMenu()
    {
        StopAllCoroutines();

        AudioManager.Instance.Play("event:/UI/Back");
        MenuEventManager.Instance.HideMenu("MobBossMenu");
    }
    #endregion
}
