/*
 * Fills one daily task card from DailyTaskManager: localized description, reward icon and amount,
 * and one of three states (in progress, claimable, claimed). All lookups use the card's task index
 * into the manager's lists. InitializeCard must run before ClaimReward, which marks the task
 * claimed, saves a one-item coin or crystal reward, shows the reward menu and reopens the daily
 * task menu.
 */
using Google2u;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskCard : MonoBehaviour
{
    [SerializeField]
    private Text taskDescriptionLabel = null;

    [SerializeField]
    private GameObject taskProgressPanel = null;

    [SerializeField]
    private GameObject claimButtonRoot = null;

    [SerializeField]
    private GameObject completePanelRoot = null;

    [SerializeField]
    private GameObject rightGroupPanel = null;

    [SerializeField]
    private GameObject communityIcon = null;

    [SerializeField]
    private Text taskProgressLabel = null;

    [SerializeField]
    private Image taskProgressFill = null;

    [SerializeField]
    private Image rewardImage = null;

    [SerializeField]
    private Text rewardQuantityLabel = null;

    /// <summary>
    /// Position read in the manager's task, requirement, progress and claim-state lists.
    /// </summary>
    private int taskIndex = 0;

    public void InitializeCard(int _taskIndex)
    {
        taskIndex = _taskIndex;
        DailyTask task = DailyTaskManager.Instance.taskList[taskIndex];

        // Parse the description from 2u
        DailyTaskDB.rowIds taskRowId = (DailyTaskDB.rowIds)Enum.Parse(typeof(DailyTask), task.ToString());
        // GameManager.language selects the column of the task's row, so the text follows the
        // current language.
        string description = DailyTaskDB.Instance.GetRow(taskRowId).GetStringDataByIndex(GameManager.language);

        // Show the community hub icon for the CheckCommunity -task
        if (task == DailyTask.CheckCommunity)
        {
            communityIcon.SetActive(true);
        }
        else
        {
            communityIcon.SetActive(false);
        }

        // Fill the requirement amount into {0}
        if (description.Contains("{0}"))
        {
            taskDescriptionLabel.text = string.Format(description, DailyTaskManager.Instance.GetDailyTaskRequirements()[taskIndex]);
        }
        else
        {
            taskDescriptionLabel.text = description;
        }

        // Set the reward for each task
        if (task == DailyTask.CompleteAll)
        {
            rewardImage.sprite = LootDataUtility.Instance.GetCrystalIcon();
            rewardQuantityLabel.text = "x" + GameSettings.completeAllTaskCrystalReward;
        }
        else
        {
            rewardImage.sprite = LootDataUtility.Instance.GetCoinIcon();
            rewardQuantityLabel.text = "x" + GameSettings.normalTaskCoinReward;
        }

        // Slot 3 is completed automatically: if slots 0–2 are claimed and slot 3 is unclaimed with
        // progress below 3, its progress is overwritten with 3. This happens before the progress
        // read below, whichever card is being built.
        if (!DailyTaskManager.Instance.GetDailyTaskClaimStates()[3] &&
            DailyTaskManager.Instance.GetDailyTaskProgress(3) < 3 &&
            DailyTaskManager.Instance.GetDailyTaskClaimStates()[0] &&
            DailyTaskManager.Instance.GetDailyTaskClaimStates()[1] &&
            DailyTaskManager.Instance.GetDailyTaskClaimStates()[2])
        {
            DailyTaskManager.Instance.SaveDailyTaskProgress(3, 3, Operation.Overwrite);
        }

        // If it's claimed already, show the completed state
        if (DailyTaskManager.Instance.GetDailyTaskClaimStates()[taskIndex])
        {
            taskProgressPanel.SetActive(false);
            claimButtonRoot.SetActive(false);
            rightGroupPanel.SetActive(false);
            completePanelRoot.SetActive(true);
        }
        else
        {
            int progress = DailyTaskManager.Instance.GetDailyTaskProgress(taskIndex);
            int requirement = DailyTaskManager.Instance.GetDailyTaskRequirements()[taskIndex];

            // If progress isn't complete, show the progress
            if (progress < requirement)
            {
                taskProgressPanel.SetActive(true);
                claimButtonRoot.SetActive(false);
                completePanelRoot.SetActive(false);
                rightGroupPanel.SetActive(true);
                // For example, progress 2 of 5 gives a fill of 0.4 and the label "2/5". The float
                // casts stop integer division from giving 0.
                taskProgressFill.fillAmount = (float)progress / (float)requirement;
                taskProgressLabel.text = progress + "/" + requirement;
            }
            // If complete, show the claim button
            else
            {
                // Progress at or above the requirement shows the claim button. A requirement of 0
                // therefore goes straight to claimable.
                taskProgressPanel.SetActive(false);
                claimButtonRoot.SetActive(true);
                completePanelRoot.SetActive(false);
                rightGroupPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Progress is not checked again here. Only the visibility of the claim button controls when
    /// this runs.
    /// </summary>
    public void ClaimReward()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        // Claiming the CompleteAll task is not reported as a completed-task action.
        if (DailyTaskManager.Instance.taskList[taskIndex] != DailyTask.CompleteAll)
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnCompleteTask);
        }

        // Set the claim state to true and save
        List<bool> claimStates = DailyTaskManager.Instance.GetDailyTaskClaimStates();
        claimStates[taskIndex] = true;
        DailyTaskManager.Instance.SaveDailyTaskClaimStates(claimStates);

        // Init Reward
        Reward reward = new Reward();
        DailyTask task = DailyTaskManager.Instance.taskList[taskIndex];

        if(task == DailyTask.CompleteAll)
        {
            reward.rewardType = RewardType.CRYSTAL;
            reward.quantity = GameSettings.completeAllTaskCrystalReward;
        }
        else
        {
            reward.rewardType = RewardType.COIN;
            reward.quantity = GameSettings.normalTaskCoinReward;
        }

        // Save the reward
        List<Reward> rewards = new List<Reward>
        {
            reward
        };
        RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);

        // Show RewardMenu
        RewardManager.Instance.ShowRewardMenu(false, false, true);
        DailyTaskMenu.Instance.ShowDailyTaskMenu();
    }
}
