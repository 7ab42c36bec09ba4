/*
 * Shows the chapter selection screen for the current season, ten chapters at a time. Start picks
 * the season from PlayerPrefs, resetting it to 0 while progress is below chapter 10's first
 * requirement, and invokes InitializeChapters half a second later. That delay means the chapter
 * nodes are built with the season Start settled on. Later refreshes reuse the same ten nodes,
 * driven by the chapter menu view action or by NextSeason.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour
{
    private int currentSeasonIndex;

    //data
    [Header("Level Data (For Ref)")]
    public ChapterData chapterData;

    //UI

    private List<ChapterNode> chapterNodes = new List<ChapterNode>();
    
    [Header("Chapter List")]

    public GameObject chapterNodeTemplate;
    public RectTransform contentRoot;
    public Text starCountLabel;
    public static bool init;

    [Header("Level Up")]
    public GameObject seasonToggler;

    private void Awake()
    {
        if (!init)
        {
            ResetScrollMemory();
            init = true;
        }
    }

    void Start()
    {
        Invoke("InitializeChapters", 0.5f);

        if (PlayerPrefs.HasKey("LastSelectedSeason"))
        {
            currentSeasonIndex = PlayerPrefs.GetInt("LastSelectedSeason");
        }
        else
        {
            PlayerPrefs.SetInt("LastSelectedSeason", 0);
        }

        // Chapter index 10 is the first chapter of the second season, so until it unlocks the
        // saved season is forced back to 0.
        if (PlayerDataManager.Instance.GetPlayerProgress() < chapterData.chapters[10].minProgress[0])
        {
            currentSeasonIndex = 0;
            PlayerPrefs.SetInt("LastSelectedSeason", 0);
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

    private void OnDestroy()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    /// <summary>
    /// Runs only while this object is enabled, since OnDisable removes the subscription.
    /// </summary>
    void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnViewChapterSelectMenu)
        {
            // Refreshes the tiles and then restores the saved scroll offset.
            RefreshChapterSelectMenu();
            contentRoot.anchoredPosition = new Vector2(0, PlayerPrefs.GetFloat("ChapterSelectScroller"));
        }
    }

    void InitializeChapters()
    {
        starCountLabel.text = PlayerDataManager.Instance.totalPlayerStars.ToString();
        for (int i = 0; i < 10; i++)
        {
            GameObject chapterNode = Instantiate(chapterNodeTemplate, contentRoot.transform);
            // Chapter index is season times ten plus position, so season 1, slot 3 gets chapter
            // 13.
            chapterNode.GetComponent<ChapterNode>().InitializeNode(chapterData.chapters[currentSeasonIndex * 10 + i], currentSeasonIndex * 10 + i);
            chapterNode.name = $"Chapter{i}";
            chapterNode.SetActive(true);
            // Each new tile goes to the top of the hierarchy, so the tile for Chapter9 ends up
            // first and Chapter0 last.
            chapterNode.transform.SetAsFirstSibling();

            chapterNodes.Add(chapterNode.GetComponent<ChapterNode>());
        }

        contentRoot.anchoredPosition = new Vector2(0, PlayerPrefs.GetFloat("ChapterSelectScroller"));

        // The season toggler appears only once the second season's first chapter is unlocked.
        if (PlayerDataManager.Instance.GetPlayerProgress() >= chapterData.chapters[10].minProgress[0])
        {
            SetSeasonTogglerActive(true);
        }
        else
        {
            SetSeasonTogglerActive(false);
        }
    }
    /// <summary>
    /// Expects chapterNodes to already hold ten nodes, which only InitializeChapters adds.
    /// </summary>
    public void RefreshChapterSelectMenu()
    {
        for (int i = 0; i < 10; i++)
        {
            var chapterIndex = currentSeasonIndex * 10 + i;
            chapterNodes[i].InitializeNode(chapterData.chapters[chapterIndex], chapterIndex);
        }
    }

    private void SetSeasonTogglerActive(bool state)
    {
        seasonToggler.SetActive(state);
    }

    public void NextSeason()
    {
        // Wraps around the total season count; with two seasons, season 1 advances to 0.
        currentSeasonIndex = (currentSeasonIndex + 1) % ChapterManager.Instance.totalSeasons;
        PlayerPrefs.SetInt("LastSelectedSeason", currentSeasonIndex);
        RefreshChapterSelectMenu();
    }
    public void SaveScrollMemory()
    {
        PlayerPrefs.SetFloat("ChapterSelectScroller", contentRoot.anchoredPosition.y);
    }
    public void ResetScrollMemory()
    {
        PlayerPrefs.SetFloat("ChapterSelectScroller", 0);
    }
}
