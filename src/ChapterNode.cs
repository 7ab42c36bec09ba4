/*
 * Renders one chapter tile in the chapter list and decides whether it is playable, locked with a
 * star requirement, locked outright, or teased as undiscovered. InitializeNode stores the Chapter
 * and its index, fills the boss image and localized labels, then picks one of three visual states
 * from player progress and total stars. Selecting the tile saves the chapter list scroll position
 * through LevelSelectManager and hands this node to EpisodeSelectManager to build the episode
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterNode : MonoBehaviour
{
    //data
    private Chapter _chapter;
    public Chapter chapter { get => _chapter; }
    public int chapterIndex;
    //labels
    public Text chapterCountLabel;
    public Text chapterNameLabel;
    //bttons
    public Button button;
    //images
    public Image bossImage;
    public Image backgroundImage;
    public Sprite activeBG;
    public Sprite inactiveBG;
    public Color lockedColor;
    //root objects
    public GameObject chapterNameRoot;
    public GameObject requirementRoot;
    public GameObject lockedRoot;
    public Text lockedLabel;

    //for locked chapters
    public Text minStarsCountLabel;

    //ref
    public EpisodeSelectManager episodeSelectManager;
    public LevelSelectManager levelSelectManager;

    public void InitializeNode(Chapter chapterRef, int index)
    {
        _chapter = chapterRef;
        chapterIndex = index;

        bossImage.sprite = _chapter.bossSprite;

        // The displayed number is one-based, so index 0 reads as the localized word for chapter
        // followed by 1.
        chapterCountLabel.text = string.Format("{0} {1}", Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Chapter).GetStringDataByIndex(GameManager.language), (chapterIndex + 1));
        chapterNameLabel.text = Google2u.ChapterDB.Instance.GetRow(_chapter.chapterName).GetStringDataByIndex(GameManager.language).ToUpper();

        // Progress is compared against the chapter's first minProgress entry, meaning the chapter
        // opens when its first episode does.
        if (PlayerDataManager.Instance.GetPlayerProgress() >= _chapter.minProgress[0])
        {
            //player unlocked this chapter
            //star check
            if (PlayerDataManager.Instance.totalPlayerStars >= _chapter.starsRequired)
            {
                //allow for interaction
                EnableNode();
            }
            else
            {
                //cannot interact and show req
                if (_chapter.starsRequired == 123456789)
                {
                    TeaseNode();
                }
                else
                {
                    DisableNode(true);
                }
            }
        }
        else
        {
            //player has did not unlocked this chapter
            if (_chapter.starsRequired == 123456789)
            {
                TeaseNode();
            }
            else
            {                
                DisableNode(false);
            }
        }
    }

    /// <summary>
    /// Resets every visual that DisableNode and TeaseNode change, which matters because the same
    /// node is re-initialized when seasons switch or the menu refreshes.
    /// </summary>
    private void EnableNode()
    {
        backgroundImage.sprite = activeBG;
        backgroundImage.color = Color.white;
        bossImage.color = Color.white;
        button.interactable = true;
        chapterNameRoot.SetActive(true);
        requirementRoot.SetActive(false);
        lockedRoot.SetActive(false);
    }

    /// <summary>
    /// With showStarsRequired true the requirement row shows current over needed stars using rich
    /// text, for example "&lt;color=red&gt;12&lt;/color&gt;/30".
    /// </summary>
    private void DisableNode(bool showStarsRequired)
    {
        backgroundImage.sprite = inactiveBG;
        backgroundImage.color = lockedColor;
        bossImage.color = Color.black;
        button.interactable = false;
        chapterNameRoot.SetActive(false);
        lockedLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Locked).GetStringDataByIndex(GameManager.language);
        if (showStarsRequired)
        {
            lockedRoot.SetActive(true);
            requirementRoot.SetActive(true);
            minStarsCountLabel.text = $"<color=red>{PlayerDataManager.Instance.totalPlayerStars}</color>/{_chapter.starsRequired}";
        }
        else
        {
            lockedRoot.SetActive(true);
            requirementRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Looks like DisableNode(false) except for the lockedLabel text, which is the localized
    /// Undiscovered string instead of Locked.
    /// </summary>
    private void TeaseNode()
    {
        lockedLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Undiscovered).GetStringDataByIndex(GameManager.language);
        backgroundImage.sprite = inactiveBG;
        backgroundImage.color = lockedColor;
        bossImage.color = Color.black;
        button.interactable = false;
        chapterNameRoot.SetActive(false);
        lockedRoot.SetActive(true);
        requirementRoot.SetActive(false);
    }

    /// <summary>
    /// The scroll position is saved before RenderList runs, since RenderList hides the chapter menu
    /// and the position is restored later from PlayerPrefs.
    /// </summary>
    public void OnSelectChapter()
    {
        levelSelectManager.SaveScrollMemory();
        // The label texts are passed already localized and formatted, so the episode screen shows
        // exactly what this tile shows.
        episodeSelectManager.RenderList(this, chapterNameLabel.text, chapterCountLabel.text);
    }
}
