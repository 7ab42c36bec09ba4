/*
 * Fetches the player's PlayFab inventory and treats it as mail, reporting OnMailboxFilled or
 * OnMailboxEmpty through PlayerActionTracker. A silent check runs when the main hub loads without
 * events, or when the Menu scene regains focus after 15 minutes away, and it only reports. The
 * visible path runs RequestMail, then a KTPlay login check, then a fetch. RenderMailbox then
 * consumes bundle-class items and builds one row per remaining item. The inventory and row lists
 * stay parallel by index, which RefreshMailbox relies on when an item is taken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;

public class MailboxManager : MonoBehaviour
{
    /// <summary>
    /// Replaced whole on every fetch; after RenderMailbox, inventory[i] is the item shown by
    /// itemsInstanceList[i].
    /// </summary>
    List<ItemInstance> inventory = new List<ItemInstance>();
    List<GameObject> itemsInstanceList = new List<GameObject>();

    [SerializeField] Transform contentPanel = null;
    [SerializeField] GameObject mailboxItemTemplate = null;

    /// <summary>
    /// Left at its default DateTime until focus is first lost, so the first focus gain always
    /// counts as more than 15 minutes away.
    /// </summary>
    DateTime lastSessionTime;
    [SerializeField] GameObject emptyLabel = null;
    private static MailboxManager _instance;
    public static MailboxManager Instance { get { return _instance; } }

    /// <summary>
    /// The first instance becomes the singleton; any later copy destroys its own GameObject.
    /// </summary>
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

    private void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnLoadedMainHubWithoutEvents)
        {
            CheckMail();
        }
    }

    /// <summary>
    /// Example: focus lost at 10:00 and regained at 10:20 gives 20 minutes, so mail is checked;
    /// regaining it at 10:10 does nothing.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                if ((UnbiasedTime.Instance.Now() - lastSessionTime).TotalMinutes >= 15)
                {
                    CheckMail();
                }
            }
        }
        else
        {
            lastSessionTime = UnbiasedTime.Instance.Now();
        }
    }

    /// <summary>
    /// Skipped when the "MailboxButtonNotice" pref is nonzero (a missing key reads 0), offline, or
    /// logged out. Fetch errors are ignored, and the count includes bundle-class items because
    /// filtering happens only in RenderMailbox.
    /// </summary>
    void CheckMail()
    {
        if (PlayerPrefs.GetInt("MailboxButtonNotice") == 0 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (PlayFabClientAPI.IsClientLoggedIn())
            {
                PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(),
                (obj) =>
                {
                    ReportMailboxContent(obj.Inventory);
                },
                null);
            }
        }
    }

    /// <summary>
    /// The busy screen shown here is hidden again by RenderMailbox on success or by
    /// ShowErrorAndQuit on any failure.
    /// </summary>
    [ContextMenu("Request Mail")]
    public void RequestMail()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (CheckLogin())
            {
                BusyScreen.Instance.Show();
                KTPlayManager.Instance.VerifyLogin(RequestAccountMail);
            }
        }
        else
        {
            ShowErrorAndQuit(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoInternet).GetStringDataByIndex(GameManager.language));
        }
    }

    /// <summary>
    /// Called back by KTPlay with the login result; a failed fetch or login closes the mailbox with
    /// an error prompt.
    /// </summary>
    private void RequestAccountMail(bool result)
    {
        if (result)
        {
            PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(),
            (obj) =>
            {
                inventory = obj.Inventory;
                ReportMailboxContent(inventory);
                RenderMailbox();
            }, 
            (obj) => 
            {
                ShowErrorAndQuit(obj.ErrorMessage);
            },null);
        }
        else
        {
            ShowErrorAndQuit("PFAB-Mail: Login failed");
        }
    }

    [ContextMenu("Render Mailbox")]
    void RenderMailbox()
    {
        ClearItemInstanceList();

        // Walks backward so RemoveAt(i) never shifts an entry not yet visited; going forward over
        // two adjacent bundles would skip the second.
        for (int i = inventory.Count - 1; i >= 0; i--)
        {
            if (inventory[i].ItemClass == "StarterPack" || inventory[i].ItemClass == "PodBank" || inventory[i].ItemClass == "Bundle")
            {
                // The local entry is removed right away without waiting for the server; both
                // outcomes are only logged.
                PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest()
                {
                    ItemInstanceId = inventory[i].ItemInstanceId,
                    ConsumeCount = 1
                }, (obj) => { Debug.Log("Removed StarterPack"); }, (obj) => { Debug.Log("Removed StarterPack"); });
                inventory.RemoveAt(i);
            }
        }

        // Rows are added in inventory order, keeping the two lists aligned by index.
        for (int i = 0; i < inventory.Count; i++)
        {
            GameObject gb = Instantiate(mailboxItemTemplate, contentPanel);
            gb.GetComponent<MailboxItem>().RenderItem(inventory[i]);
            itemsInstanceList.Add(gb);
        }

        if (inventory.Count > 0)
        {
            emptyLabel.SetActive(false);
        }
        else
        {
            emptyLabel.SetActive(true);
        }

        MenuEventManager.Instance.ShowMenu("MailboxMenu");
        BusyScreen.Instance.Hide();
    }

    /// <summary>
    /// Finds the consumed item by reference and removes the same index from both lists; for
    /// example, taking the third item deletes inventory[2] and row 2.
    /// </summary>
    public void RefreshMailbox(ItemInstance lastConsumedItem)
    {
        int index = inventory.IndexOf(lastConsumedItem);
        inventory.RemoveAt(index);

        GameObject toBeRemoved = itemsInstanceList[index];
        itemsInstanceList.RemoveAt(index);
        Destroy(toBeRemoved);

        if (inventory.Count > 0)
        {
            emptyLabel.SetActive(false);
        }
        else
        {
            emptyLabel.SetActive(true);
        }

        ReportMailboxContent(inventory);
    }

    private void ClearItemInstanceList()
    {
        foreach (GameObject gb in itemsInstanceList)
        {
            Destroy(gb);
        }
        itemsInstanceList = new List<GameObject>();
    }

    /// <summary>
    /// Indexes the filtered list built by RenderMailbox; an out-of-range index throws.
    /// </summary>
    public ItemInstance GetItemAtIndex(int index)
    {
        return inventory[index];
    }

    public void CloseMailbox()
    {
        ReportMailboxContent(inventory);
        MenuEventManager.Instance.HideMenu("MailboxMenu");
    }

    void ReportMailboxContent(List<ItemInstance> items)
    {
        Debug.Log("Reporting mailbox content: " + items.Count);
        if (items.Count > 0)
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnMailboxFilled);            
        }
        else
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnMailboxEmpty);
        }
    }

    /// <summary>
    /// Uses PlayFabManager.loggedIn rather than the SDK check used by CheckMail, and shows the
    /// not-logged-in prompt itself before returning false.
    /// </summary>
    bool CheckLogin()
    {
        if (PlayFabManager.loggedIn)
        {
            return true;
        }

        ShowErrorAndQuit(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NotLoggedIn).GetStringDataByIndex(GameManager.language));
        return false;
    }

    public void GetNews()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        BulletinManager.Instance.RequestNews(true);
    }

    /// <summary>
    /// Closes only the mailbox menu, not the app, then shows a red one-button prompt with a
    /// localized title, the given message, and no callback.
    /// </summary>
    public void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();
        MenuEventManager.Instance.HideMenu("MailboxMenu");
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData
           (Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
            message, null, null, PopUpColor.RED, ButtonOption.SINGLE, null), false);
    }
}
