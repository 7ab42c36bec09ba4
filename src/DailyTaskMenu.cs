/*
 * Shows the daily task screen as a scene singleton. ShowDailyTaskMenu fills four task cards, sets
 * the localized refresh text, starts a once-per-second countdown and opens the menu through
 * MenuEventManager. CloseDailyTaskMenu stops that countdown, hides the menu and reports a return
 * to the main hub.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskMenu : MonoBehaviour
{
    private static DailyTaskMenu _instance;
    public static DailyTaskMenu Instance { get { return _instance; } }

    [SerializeField] private List<DailyTaskCard> taskCards;

    [SerializeField] private Text refreshDescriptionLabel;
    [SerializeField] private Text refreshLabel;
    
    private void Awake()
    {
        #region Singleton
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        #endregion
    }

    public void ShowDailyTaskMenu()
    {
        // Four cards match the four tasks that DailyTaskManager generates: three random tasks plus
        // CompleteAll at index 3.
        for (int i = 0; i < 4; i++)
            taskCards[i].InitializeCard(i);

        refreshDescriptionLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.TaskRefresh).GetStringDataByIndex(GameManager.language);

        StartCoroutine(TimerRoutine());
        MenuEventManager.Instance.ShowMenu("DailyTaskMenu");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewDailyTasksMenu);
    }

    public void CloseDailyTaskMenu()
    {
        // Stops the countdown that ShowDailyTaskMenu started, so it does not keep writing to the
        // label while the menu is hidden.
        StopAllCoroutines();
        AudioManager.Instance.Play("event:/UI/Back", 0f);
        MenuEventManager.Instance.HideMenu("DailyTaskMenu", false);
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);
    }

    readonly WaitForSeconds delay = new WaitForSeconds(1);
    IEnumerator TimerRoutine()
    {
        //Loop the countdown
        while (true)
        {
            // 86400 seconds is 24 hours. DailyTaskManager refreshes timeSpan every second,
            // measured from the stored task event. For example, 20 hours elapsed leaves 86400 -
            // 72000 = 14400 seconds on the label.
            refreshLabel.text = TimeTools.ConvertSecondsToStringFormat(86400 - DailyTaskManager.Instance.timeSpan.TotalSeconds, "{0}:{1}:{2}", "00");

            yield return delay;
        }
    }
}
