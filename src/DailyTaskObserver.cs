/*
 * Turns player actions into daily task progress. It subscribes to
 * PlayerActionTracker.OnPlayerAction one second after being enabled and unsubscribes on disable.
 * Each handled action looks up where the matching task sits in DailyTaskManager.taskList, if it is
 * there at all, and passes an amount to SaveDailyTaskProgress. That method stores the progress and
 * shows a notification once the task's requirement is reached.
 */
using UnityEngine;

public class DailyTaskObserver : MonoBehaviour
{
    private void OnEnable()
    {
        // The subscription is deferred by one second, so actions raised in that first second are
        // not counted.
        Invoke("SubscribeToEvents", 1f);
    }

    private void OnDisable()
    {
        // Cancels a pending delayed subscription, so a disable within the first second cannot
        // leave a handler attached after the object is off. Removing a handler that was never
        // added does nothing.
        CancelInvoke("SubscribeToEvents");
        UnsubscribeToEvents();
    }

    void SubscribeToEvents()
    {
        PlayerActionTracker.OnPlayerAction += PlayerEvent;
    }
    
    void UnsubscribeToEvents()
    {
        PlayerActionTracker.OnPlayerAction -= PlayerEvent;
    }

    /// <summary>
    /// param carries the action's numeric payload as text. The int.Parse calls throw
    /// FormatException when param[0] is not an integer.
    /// </summary>
    void PlayerEvent(PlayerAction action, params string[] param) 
    {
        switch (action)
        {
            case PlayerAction.OnCompleteTask:
                // No list lookup is needed here because GenerateNewTasks always puts CompleteAll
                // at index 3. Each completed task adds 1 toward its requirement of 3.
                DailyTaskManager.Instance.SaveDailyTaskProgress(3, 1, Operation.Addition);
                break;
            case PlayerAction.OnViewCommunity:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.CheckCommunity))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.CheckCommunity), 1, Operation.Overwrite);
                break;
            case PlayerAction.OnReportTotalDamage:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.GetTotalDamage))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.GetTotalDamage), int.Parse(param[0]), Operation.Addition);

                // Only the largest single damage report is kept. With stored progress 300, a
                // report of 250 is ignored and a report of 400 overwrites it to 400.
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.GetTotalDamageInOneTurn))
                    if (int.Parse(param[0]) > DailyTaskManager.Instance.GetDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.GetTotalDamageInOneTurn)))
                        DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.GetTotalDamageInOneTurn), int.Parse(param[0]), Operation.Overwrite);
                break;
            case PlayerAction.OnSuperUsed:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.UseSuper))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.UseSuper), 1, Operation.Addition);
                break;
            case PlayerAction.OnViewVictoryPage:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.PlayLevel))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.PlayLevel), 1, Operation.Addition);
                break;
            case PlayerAction.OnUseStamina:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.UseStamina))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.UseStamina), int.Parse(param[0]), Operation.Addition);
                break;
            case PlayerAction.OnEnemyDestroyed:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.KillEnemies))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.KillEnemies), 1, Operation.Addition);
                break;
            case PlayerAction.OnViewMissionResults:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.CompleteMission))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.CompleteMission), 1, Operation.Addition);
                break;
            case PlayerAction.OnRewardedAds:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.WatchAd))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.WatchAd), 1, Operation.Addition);
                break;
            case PlayerAction.OnBlockDestroyed:
                if (DailyTaskManager.Instance.taskList.Contains(DailyTask.BreakBlocks))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.BreakBlocks), 1, Operation.Addition);
                break;
            case PlayerAction.OnSpendCoin:
                if(DailyTaskManager.Instance.taskList.Contains(DailyTask.SpendCoin))
                    DailyTaskManager.Instance.SaveDailyTaskProgress(DailyTaskManager.Instance.taskList.IndexOf(DailyTask.SpendCoin), int.Parse(param[0]), Operation.Addition);
                break;
        }
    }


}
