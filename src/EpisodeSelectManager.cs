/*
 * Builds the episode list screen for the chosen chapter and manages that chapter's star-completion
 * reward. RenderList is the entry point: it records the ChapterNode and labels, swaps the menus,
 * replaces all episode nodes with fresh instances and restores the saved scroll offset.
 * RefreshEpisodeList and ClaimStarProgressReward reuse the node stored by RenderList, so they need
 * a RenderList call first. The scroll offset lives in PlayerPrefs under "EpisodeSelectScroller"
 * and is reset once per run by the static init flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EpisodeSelectManager : MonoBehaviour
{
    /// <summary>
    /// Holds the instantiated episode objects so the next RenderList can destroy them and
    /// RefreshEpisodeList can reach them by index.
    /// </summary>
    private List<GameObject> activeNodes = new List<GameObject>();

    [Header("Episodes List")]
    //template to populate list episodes
    public GameObject episodeNodeTemplate;
    public RectTransform contentRoot;
    public Text chapterNameLabel;
    public Text chapterCountLabel;
    public Text starCountLabel;

    public static EpisodeSelectManager Instance { get => _instance; }

    ChapterNode node;
    string chapterName;
    string chapterCount;

    public static bool init;

    //variables
    [Header("Chapter Reward")]
    public Button claimStarRewardButton;
    public Text starRewardProgressCountLabel;
    public GameObject barGlow;
    public Sprite starRewardProgressSprite;
    public Sprite starRewardCompleteSprite;
    public Image starRewardProgressBar;
    public Image starRewardProgressBarFill;
    public Image heroIcon;
    /// <summary>
    /// Hero and amount for the chapter reward, refreshed by RenderStarRewardProgress and later
    /// granted by ClaimStarProgressReward.
    /// </summary>
    Google2u.CharacterNameDB.rowIds heroReward = Google2u.CharacterNameDB.rowIds.Buddy;
    private int heroRewardCount;

    private static EpisodeSelectManager _instance;

    /// <summary>
    /// A second instance destroys its GameObject but still runs the rest of Awake. Because init is
    /// static it survives scene reloads, so the scroll reset happens once per run.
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

        if (!init)
        {
            ResetScrollMemory();
            init = true;
        }
    }

    public void RenderList(ChapterNode _node, string _chapterName, string _chapterCount)
    {
        node = _node;
        chapterName = _chapterName;
        chapterCount = _chapterCount;
        MenuEventManager.Instance.ShowMenu("EpisodeSelectMenu");
        MenuEventManager.Instance.HideMenu("LevelSelectMenu", false);
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewEpisodeSelectMenu);
        chapterNameLabel.text = chapterName.ToUpper();
        chapterCountLabel.text = chapterCount;
        // Each episode is worth three stars, so a chapter with 8 episodes shows a total of 24.
        int totalStars = _node.chapter.levelDatas.Count * 3;
        starCountLabel.text = string.Format($"{PlayerDataManager.Instance.GetPlayerStarsForChapter(_node.chapterIndex)}/{totalStars}");

        for (int i = 0; i < activeNodes.Count; i++)
        {
            Destroy(activeNodes[i]);
        }

        activeNodes = new List<GameObject>();

        for (int i = 0; i < _node.chapter.levelDatas.Count; i++)
        {
            GameObject epIns = Instantiate(episodeNodeTemplate,contentRoot);
            epIns.name = $"Episode{i}";
            epIns.GetComponent<EpisodeNode>().InitializeNode(_node, i);
            activeNodes.Add(epIns);
            epIns.SetActive(true);
            // Every new node moves to the top of the hierarchy, so the last episode ends up first;
            // after three passes the order is Episode2, Episode1, Episode0.
            epIns.transform.SetAsFirstSibling();
        }

        // The layout is rebuilt immediately so the content size matches the new nodes before the
        // saved scroll offset is applied.
        LayoutRebuilder.ForceRebuildLayoutImmediate(contentRoot);
        contentRoot.anchoredPosition = new Vector2(0, PlayerPrefs.GetFloat("EpisodeSelectScroller"));

        RenderStarRewardProgress();
    }

    /// <summary>
    /// Re-initializes the existing nodes in place instead of recreating them. This relies on
    /// activeNodes holding one node per level of the stored chapter.
    /// </summary>
    public void RefreshEpisodeList()
    {
        for (int i = 0; i < node.chapter.levelDatas.Count; i++)
        {
            activeNodes[i].GetComponent<EpisodeNode>().InitializeNode(node, i);
        }
        contentRoot.anchoredPosition = new Vector2(0, PlayerPrefs.GetFloat("EpisodeSelectScroller"));
    }
    public void SaveScrollMemory()
    {
        PlayerPrefs.SetFloat("EpisodeSelectScroller", contentRoot.anchoredPosition.y);
    }
    public void ResetScrollMemory()
    {
        PlayerPrefs.SetFloat("EpisodeSelectScroller", 0);
    }

    /// <summary>
    /// Three states are shown: already claimed; still in progress, with the fill as a fraction, for
    /// example 18 of 24 gives 0.75; and all stars earned with the claim button enabled and the glow
    /// on.
    /// </summary>
    public void RenderStarRewardProgress()
    {
        claimStarRewardButton.interactable = false;
        heroReward = ChapterManager.Instance.GetHeroReward(node.chapterIndex, out heroRewardCount);
        heroIcon.sprite = CharacterDataUtility.Instance.GetCard(heroReward);

        if (PlayerDataManager.Instance.GetStarRewardClaimState(node.chapterIndex))
        {
            //player has claimed reward
            claimStarRewardButton.interactable = false;
            starRewardProgressBar.sprite = starRewardCompleteSprite;
            starRewardProgressBarFill.fillAmount = 1;
            starRewardProgressCountLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Completed).GetStringDataByIndex(GameManager.language).ToUpper();
            barGlow.SetActive(false);
        }
        else
        {
            //player has not claimed reward
            //check if player has cleared all episodes for the chapter
            int totalStars = node.chapter.levelDatas.Count * 3;
            int playerScore = PlayerDataManager.Instance.GetPlayerStarsForChapter(node.chapterIndex);
            if(playerScore < totalStars)
            {
                //player has not cleared all levels
                claimStarRewardButton.interactable = false;
                starRewardProgressBar.sprite = starRewardProgressSprite;
                starRewardProgressBarFill.fillAmount = (float)playerScore / totalStars;
                starRewardProgressCountLabel.text = string.Format($"{playerScore}/{totalStars}");
                barGlow.SetActive(false);
            }
            else
            {
                //player has cleared all levels
                claimStarRewardButton.interactable = true;
                starRewardProgressBar.sprite = starRewardProgressSprite;
                starRewardProgressBarFill.fillAmount = 1;
                starRewardProgressCountLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();
                barGlow.SetActive(true);
            }
        }
    }
    public void ClaimStarProgressReward()
    {
        // The claim state is checked and saved before rewards are built, so a repeated tap after a
        // claim does nothing.
        if (!PlayerDataManager.Instance.GetStarRewardClaimState(node.chapterIndex))
        {
            AudioManager.Instance.Play("event:/UI/Confirm", 0f);

            PlayerDataManager.Instance.SaveStarRewardClaimed(node.chapterIndex);

            List<Reward> rewards = new List<Reward>();
            rewards.Add(new Reward(RewardType.CRYSTAL, ChapterManager.Instance.GetChapterCrystalRewardCount(node.chapterIndex)));
            rewards.Add(new Reward(Loot.Medal, ChapterManager.Instance.GetChapterMedalRewardCount(node.chapterIndex), false));

            // The hero reward uses the hero and count cached by the last RenderStarRewardProgress
            // call. Its final argument is true only when the player does not already own that
            // character.
            rewards.Add(new Reward(heroReward, heroRewardCount, !CharacterDataManager.Instance.HasCharacter(heroReward.ToString())));
            RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.EPIC, false);
            RewardManager.Instance.ShowRewardMenu(true, false, false);
            // Redrawn after saving, so the bar switches to the completed state.
            RenderStarRewardProgress();
        }
    }
}
