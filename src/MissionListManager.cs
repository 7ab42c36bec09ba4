using System.Collections.Generic;
using UnityEngine;
using Google2u;
using UnityEngine.UI;

/// <summary>
/// Manager of the mission entries list window
/// </summary>
public class MissionListManager : MonoBehaviour
{
    #region Members

    private List<MissionEntry> entries = new List<MissionEntry>();

    [Header("Mission Data")]
    /// <summary>
    /// Root of the scroll rect content object.
    /// </summary>
    public Transform contentRoot;
    /// <summary>
    /// Mission entry template to instatiate for each mission.
    /// </summary>
    public GameObject entryTemplate;
    public Transform missionBar;
    public Transform missionHost;
    public Transform dragArea;

    #endregion

    #region Values
    bool isInitialized = false;
    #endregion

    #region Instance
    // private
    private static MissionListManager _instance;
    // exposed
    public static MissionListManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region Methods

    // Unity
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
        if (!isInitialized)
        {
            isInitialized = true;
            PopulateMissionList();
        }
        else
        {
            RefreshAll();
        }
        SortList();
    }


    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    private void OnDestroy()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    /// <summary>
    /// Handle any mission-related action.
    /// </summary>
    private void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnClaimRewards:
                RefreshAll();
                break;
        }
    }

    /// <summary>
    /// Render mission list if it does not exist. Otherwise, refresh entries.
    /// </summary>
    private void PopulateMissionList()
    {
        ClearList();
        RenderMissionList();
    }

    /// <summary>
    /// Destroy all the cached references of the entries and replace with a new List<MissionEntry>
    /// </summary>
    private void ClearList()
    {
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i])
            {
                Destroy(entries[i].gameObject);
            }
        }
        entries = new List<MissionEntry>();
    }

    #region SORTING_CONCRETE

    /// <summary>
    /// Sort list based on state or mission ID
    /// </summary>
    private void SortList()
    {
        print("Sorting mission");
        entries.Sort();

        // I know this is expensive but it works and I'm being efficient with my time
        for (int i = 0; i < entries.Count; i++)
        {
            entries[i].transform.SetAsLastSibling();
        }

        missionBar.SetAsFirstSibling();
        missionHost.SetAsFirstSibling();
        dragArea.SetAsFirstSibling();
    }

    /// <summary>
    /// Render mission list
    /// </summary>
    private void RenderMissionList()
    {
        for (int i = 0; i < MissionManager.Instance.missionDataList.list.Count; i++)
        {
            GameObject clone = Instantiate(entryTemplate, contentRoot);
            MissionEntry missionEntry = clone.GetComponent<MissionEntry>();
            missionEntry.RenderEntry(MissionManager.Instance.missionDataList.list[i]);
            clone.name = string.Format("MissionEntry{0}", i);
            entries.Add(missionEntry);
            clone.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Refresh entries and sort again.
    /// </summary>
    private void RefreshAll()
    {
        for (int i = 0; i < entries.Count; i++)
        {
            RefreshEntryInList(entries[i]);
        }
    }

    /// <summary>
    /// Refresh values a rendered mission entry and sort them.
    /// </summary>
    /// <param name="entryReference">Reference mission entry to refresh.</param>
    public void RefreshEntryInList(MissionEntry entryReference)
    {
        int index = entries.IndexOf(entryReference);
        entries[index].RefreshEntry();
    }
    #endregion
}
