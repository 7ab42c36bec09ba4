/*
 * Shows a new-task badge when the NewDailyTaskLabel preference is 1, and on click sets it to 0 and
 * hides the badge before opening the daily task menu.
 */
using UnityEngine;

public class DailyTaskButton : ButtonBehaviour
{
    [SerializeField]
    private GameObject newTaskPanel = null;

    private void Start()
    {
        if (PlayerPrefs.GetInt("NewDailyTaskLabel") == 1)
        {
            newTaskPanel.SetActive(true);
        }
        else
        {
            newTaskPanel.SetActive(false);
        }
    }

    public void ShowDailyTaskMenu()
    {
        PlayerPrefs.SetInt("NewDailyTaskLabel", 0);
        newTaskPanel.SetActive(false);
        DailyTaskMenu.Instance.ShowDailyTaskMenu();
    }
}
