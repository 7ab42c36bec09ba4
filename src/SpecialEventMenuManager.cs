/*
 * The live event's menu: one SpecialEventEpisodeNode per event level that SpecialEventManager
 * fetched from the server, under the event's name. InitializeMenu rebuilds the list and shows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each call rebuilds the list from what SpecialEventManager holds at that moment, so its eventData
/// and eventLevelDatas must already be filled; it then lays out the content root, shows the
/// "EventMenu" menu and reports the view to PlayerActionTracker.
/// </summary>
public class SpecialEventMenuManager : MonoBehaviour
{
    /// <summary>
    /// Holds only the clones made by InitializeMenu, so the next call can remove them while the
    /// template itself is kept.
    /// </summary>
    private List<GameObject> activeNodes = new List<GameObject>();

    [Header("Episodes List")]
    //template to populate list episodes
    public GameObject episodeNodeTemplate;
    public RectTransform contentRoot;
    public Text eventNameLabel;

    public static SpecialEventMenuManager Instance { get => _instance; }
    private static SpecialEventMenuManager _instance;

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

    public void InitializeMenu()
    {
        for (int i = 0; i < activeNodes.Count; i++)
        {
            Destroy(activeNodes[i]);
        }

        activeNodes = new List<GameObject>();

        string eventName = SpecialEventManager.Instance.eventData.eventName;
        // A null or empty event name gives an empty label rather than calling ToUpper on null.
        eventNameLabel.text = string.IsNullOrEmpty(eventName) ? string.Empty : eventName.ToUpper();

        List<LevelData> eventLevels = SpecialEventManager.Instance.eventLevelDatas;

        for (int i = 0; i < eventLevels.Count; i++)
        {
            GameObject epIns = Instantiate(episodeNodeTemplate, contentRoot);
            // Clones are named by their index, so a two-level event gives EventEpisode0 and
            // EventEpisode1.
            epIns.name = $"EventEpisode{i}";
            epIns.GetComponent<SpecialEventEpisodeNode>().InitializeNode(eventLevels[i]);
            activeNodes.Add(epIns);
            epIns.SetActive(true);
        }

        // Forces the layout now, so the content root is sized to the new nodes before the menu
        // appears.
        LayoutRebuilder.ForceRebuildLayoutImmediate(contentRoot);

        MenuEventManager.Instance.ShowMenu("EventMenu");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewSpecialEventMenu);
    }
}
