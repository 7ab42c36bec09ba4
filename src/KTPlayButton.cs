/*
 * Button that opens the KTPlay community menu and shows a notification marker when KTPlay reports
 * activity. Start hides the marker, then registers a callback that turns it on or off whenever
 * KTPlay's activity status changes. Pressing the button checks network reachability, then whether
 * KTPlay is enabled. Failing either check shows a prompt with a localized title and a fixed
 * English message.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class KTPlayButton : ButtonBehaviour
{
    [SerializeField] private GameObject notification;
    [SerializeField] private GameObject buttonFlasher;

    // Start is called before the first frame update
    protected new void Start()
    {
        if (notification)
        {
            notification.SetActive(false);
        }
        HandleActivity();
    }

    void HandleActivity()
    {
        // The delegate runs whenever KTPlay reports a status change; the notification is toggled
        // only if one is assigned.
        KTPlay.SetActivityStatusChangedDelegate((bool hasActivityStatus) => 
        {
            if (hasActivityStatus)
            {
                if (notification)
                {
                    notification.SetActive(true);
                    return;
                }
            }
            else
            {
                if (notification)
                {
                    notification.SetActive(false);
                }
            }
        });
    }

    private void Update()
    {
        
    }

    public void ShowKTPlayCommunityMenu()
    {
        // Connectivity is checked before KTPlay support, so an offline player sees the no-internet
        // prompt even on an unsupported device.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (KTPlay.IsEnabled())
            {
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewCommunity);
                // Stores the view time from UnbiasedTime before the menu opens, for
                // DailyTaskManager's record of the last community visit.
                DailyTaskManager.Instance.SaveLastViewedCommunityEvent(UnbiasedTime.Instance.Now());
                KTPlay.Show();
            }
            else
            {
                ShowUnsupportedDevicePrompt();
            }
        }
        else
        {
            ShowNoInternetPrompt();
        }
    }
    private void ShowNoInternetPrompt()
    {
        GenericPromptManager.Instance.ShowGenericPromptMenu(
            new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                "No internet connection",
                null,
                null,
                PopUpColor.TEAL
            )
        );
    }

    private void ShowUnsupportedDevicePrompt()
    {
        GenericPromptManager.Instance.ShowGenericPromptMenu(
            new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                "Device or OS not supported",
                null,
                null,
                PopUpColor.TEAL
            )
        );
    }
}
