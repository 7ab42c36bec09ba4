/*
 * Renders one episode button inside a chapter and starts combat setup when it is pressed.
 * InitializeNode looks up the LevelData at the given index in the chapter's levelDatas, and
 * RenderNode then derives everything from player data. Unlocked episodes show earned stars,
 * stamina cost, a reward icon and a cooldown marker. Locked episodes are non-interactive with
 * three gray stars.
 */
using System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class EpisodeNode : MonoBehaviour
{
    private ChapterNode chapterNode;
    private LevelData levelData;
    private int index;

    public GameObject activeImage;
    public GameObject inactiveImage;
    public Button button;
    public Text episodeLabel;
    public Text staminaLabel;
    public GameObject[] stars;
    public GameObject[] grayStars;

    //rewards
    public Image lootIcon;
    public Image heroIcon;
    [Header("Icons")]
    public Sprite expIcon;
    public Sprite goldIcon;
    public SpriteAtlas heroAtlas;
    public SpriteAtlas lootAtlas;
    public GameObject cooldownIcon;

    //ref
    public EpisodeSelectManager episodeSelectManager;

    public void InitializeNode(ChapterNode _chapterNode, int _index)
    {
        chapterNode = _chapterNode;
        index = _index;
        // Index must be valid for both chapter.levelDatas and chapter.minProgress, which
        // RenderNode reads with the same index.
        levelData = chapterNode.chapter.levelDatas[index];
        RenderNode();
    }

    private void RenderNode()
    {
        episodeLabel.text = (index + 1).ToString();

        // Each episode unlocks at its own minProgress entry, so the episodes of a chapter can open
        // one at a time as progress grows.
        if (PlayerDataManager.Instance.GetPlayerProgress() >= chapterNode.chapter.minProgress[index])
        {
            //player has unlocked episode
            button.interactable = true;
            activeImage.SetActive(true);
            inactiveImage.SetActive(false);

            //render stars earned
            for (int i = 0; i < 3; i++)
            {
                stars[i].SetActive(false);
                grayStars[i].SetActive(false);
            }

            int starCount = PlayerDataManager.Instance.GetPlayerStarsForLevel(levelData.chapterIndex, levelData.levelIndex);

            // Each of the three slots shows either a gold or a gray star. For example, a starCount
            // of 2 turns on gold slots 0 and 1 and gray slot 2.
            for (int i = 0; i < 3; i++)
            {      
                if (i < starCount && starCount > 0)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    grayStars[i].SetActive(true);
                }
            }

            staminaLabel.text = levelData.staminaCost.ToString();

            Reward reward;

            // With no stars achieved, the icon shows the last entry in the level's own rewards.
            // Otherwise it shows the last quick-loot reward for the level. Either list must be
            // non-empty or indexing Count - 1 throws.
            if (levelData.starsAchieved == 0)
            {
                reward = levelData.rewards[levelData.rewards.Count - 1];
            }
            else
            {
                var rewards = QuickLootRewardDataManager.Instance.GetQuickLootRewardForLevel(levelData.chapterIndex, levelData.levelIndex);
                reward = rewards[rewards.Count - 1];
            }

            //render reward icons
            Sprite rewardSprite = null;
            // Reward types other than these four leave rewardSprite null, and the else branch
            // below then assigns null to lootIcon.
            switch (reward.rewardType)
            {
                case RewardType.COIN:
                    rewardSprite = goldIcon;
                    break;
                case RewardType.EXP:
                    rewardSprite = expIcon;
                    break;
                case RewardType.HERO:
                    rewardSprite = heroAtlas.GetSprite(reward.heroName.ToString());
                    break;
                case RewardType.LOOT:
                    rewardSprite = lootAtlas.GetSprite(reward.loot.ToString());
                    break;
            }

            if (reward.rewardType == RewardType.HERO)
            {
                lootIcon.gameObject.SetActive(false);
                heroIcon.gameObject.SetActive(true);
                heroIcon.sprite = rewardSprite;
            }
            else
            {
                lootIcon.gameObject.SetActive(true);
                heroIcon.gameObject.SetActive(false);               
                lootIcon.sprite = rewardSprite;
            }

            DateTime _cooldown = QuickLootTimeDataManager.Instance.GetQuickLootCooldownForLevel(levelData.chapterIndex, levelData.levelIndex);
            // The gap is the current unbiased time minus the stored timestamp. The marker is
            // hidden only once more than six hours have passed, so a timestamp two hours old keeps
            // the cooldown icon visible.
            var _gap = UnbiasedTime.Instance.Now() - _cooldown;

            if(_gap.TotalHours > 6)
            {
                cooldownIcon.SetActive(false);
            }
            else
            {
                cooldownIcon.SetActive(true);
            }
        }
        else
        {
            //player has NOT unlocked episode
            button.interactable = false;
            activeImage.SetActive(false);
            inactiveImage.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                stars[i].SetActive(false);
                grayStars[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Saves the episode list scroll before opening combat setup, so RenderList or
    /// RefreshEpisodeList can restore it on return.
    /// </summary>
    public void SelectLevel()
    {
        episodeSelectManager.SaveScrollMemory();
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEpisodeSelect);
        CombatSetupManager.Instance.InitializeCombatSetup(levelData);
    }
}
