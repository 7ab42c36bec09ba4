/*
 * Serializable daily task save record. Parallel lists, indexed by task slot, hold each task, its
 * requirement, its claim state and whether its completion was notified.
 */
using System.Collections.Generic;

[System.Serializable]
public class DailyTaskData {

    public int transactions;

    public string lastDailyTaskEvent;

    public string lastViewedCommunity;

    public List<DailyTask> dailyTaskList = new List<DailyTask>();
    public List<int> dailyTaskRequirements = new List<int>();
    public List<bool> dailyTaskClaimStates = new List<bool>();
    public List<bool> dailyTaskCompleteNotified = new List<bool>();
}
