using UnityEngine;

// When a player action occurs in the game, this script will check whether
// Task / Sequence based dialog should be activated.
public class DialogTriggerManager : MonoBehaviour
{
    private bool showDebugs; 

    public int currentTaskProgress;
    public DialogMenu dialogMenu;

    public DialogTriggerData mainCampaignTriggerData;

    private int activeIndex;
    private static DialogTriggerManager _instance;

    private void OnEnable()
    {
        Invoke("SubscribeToPlayerActionTracker", 1);
    }

    private void SubscribeToPlayerActionTracker()
    {
        PlayerActionTracker.OnPlayerAction += InitTrigger;
    }

    private void OnDisable()
    {
        CancelInvoke("SubscribeToPlayerActionTracker");
        PlayerActionTracker.OnPlayerAction -= InitTrigger;
    }
    public static DialogTriggerManager Instance
    {
        get
        {
            return _instance;
        }
    }


    // This is how you initialize singletons in awake. Saves you lots of lines of setup for every single manager.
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

    public void InitTrigger(PlayerAction action, params string[] param)
    {
        CheckTrigger(action, PlayerDataManager.Instance.GetPlayerProgress());
    }

    private void CheckTrigger(PlayerAction action, int index)
    {

        if (DialogMenu.Instance.dialogState == DialogState.Active)
        {
            if (showDebugs)
            {
                Debug.Log("Dialog is already active. Skipping all event checks for dialog triggers.");
            }
            return;
        }

        int playerProgress = PlayerDataManager.Instance.GetPlayerProgress();

        if (index >= mainCampaignTriggerData.dialogTriggerEntries.Count)
        {
            if (showDebugs)
            {
                Debug.Log("Player Progress exceeded campaign triggers list");
            }
            return;
        }

        if (mainCampaignTriggerData.dialogTriggerEntries[index].playerProgress > playerProgress)
        {
            return;
        }
        // task progress is 0 by default. Increments when a task-based dialog has started but not finished.
        // Every new task must be initialized as an entry with zero, as it signals that the previous entry has ended. If the index
        // progression skips it, it will forever be stuck on the same entry.
        if (currentTaskProgress == mainCampaignTriggerData.dialogTriggerEntries[index].taskProgress)
        {
            if (!PlayerDataManager.Instance.GetMainTriggerProgress(index))
            {
                if (mainCampaignTriggerData.dialogTriggerEntries[index].levelData)
                {
                    if (GameManager.Instance.GetCurrentLevelData()
                        && mainCampaignTriggerData.dialogTriggerEntries[index].levelData.name != GameManager.Instance.GetCurrentLevelData().name)
                    {
                        CheckTrigger(action, index + 1);
                        return;
                    }
                }

                if (action == mainCampaignTriggerData.dialogTriggerEntries[index].playerAction)
                {
                    activeIndex = index;
                    string nextDialog = mainCampaignTriggerData.dialogTriggerEntries[index].dialogFileName;
                    if (nextDialog != string.Empty && nextDialog != "")
                    {
                        DialogInteractionMode dialogMode = mainCampaignTriggerData.dialogTriggerEntries[index].dialogInteractionMode;
                        dialogMenu.StartDialog(nextDialog,DialogLayout.Hidden, dialogMode);
                    }
                    else
                    {
                        // No dialog is triggered when this condition is met. We call the EndTrigger manually.
                        // This affects Save_Trigger_Progress, Start_Task, and Add_Task_Progress only.
                        Debug.Log("No dialog. Triggering End Action");
                        InitEndDialogTrigger();
                    }
                    return;
                }
            }
        }

        if (index + 1 >= mainCampaignTriggerData.dialogTriggerEntries.Count)
        {
            if (showDebugs)
            {
                Debug.Log("Index exceeded campaign triggers list");
            }
            return;
        }

        CheckTrigger(action, index + 1);
    }

    public void InitEndDialogTrigger()
    {
        // Driver for end trigger checking fn below.
        EndDialogTrigger(activeIndex);
    }
    private void EndDialogTrigger(int index)
    {

        // Some scripting magic right here. Basically, we want to check if the current trigger index
        // is a task dialog, and then once an end action is found, we run a backwards loop to save
        // the progress and unlock the next dialog. With this, only the final dialog of a task
        // is saved, therefore any incomplete progress of a task will replay once possible.
        
        if (currentTaskProgress == mainCampaignTriggerData.dialogTriggerEntries[index].taskProgress)
        {
            switch (mainCampaignTriggerData.dialogTriggerEntries[index].dialogEndAction)
            {
                case DialogEndAction.Save_Trigger_Progress:
                    Debug.Log("Saving Trigger at index :" + activeIndex);
                    PlayerDataManager.Instance.SaveMainTrigger(index);
                    break;
                case DialogEndAction.Start_New_Task:
                    currentTaskProgress++;
    
                    break;
                case DialogEndAction.Add_Task_Progress:
                    currentTaskProgress++;
    
                    break;
                case DialogEndAction.End_Task:
                    currentTaskProgress = 0;
                    ClearTaskSeries(index);
                    break;
                case DialogEndAction.End_Task_And_Save_Trigger_Progress:
                    PlayerDataManager.Instance.SaveMainTrigger(index);
                    currentTaskProgress = 0;
                    ClearTaskSeries(index);
                    break;
                default:
                    Debug.LogWarning("Dialog Trigger must have an EndTrigger");
                    break;
            }
        }
        else
        {
            if(index + 1 >= mainCampaignTriggerData.dialogTriggerEntries.Count)
            {
                return;
            }

            EndDialogTrigger(index + 1);
        }
    }

    private void ClearTaskSeries(int index)
    {
        for(int i = index - 1; i >= 0; i--)
        {
            DialogEndAction taskEndAction = mainCampaignTriggerData.dialogTriggerEntries[i].dialogEndAction;
            switch (taskEndAction)
            {

                case DialogEndAction.Add_Task_Progress:

                    PlayerDataManager.Instance.SaveMainTrigger(i);

                    break;
                case DialogEndAction.End_Task_And_Save_Trigger_Progress:

                    PlayerDataManager.Instance.SaveMainTrigger(i);     
                    break;
                case DialogEndAction.Start_New_Task:
                    PlayerDataManager.Instance.SaveMainTrigger(i);
                    return;  
                default:
                    return;
            }
        }
    }

    public void ResetTask()
    {
        currentTaskProgress = 0;
    }
}
