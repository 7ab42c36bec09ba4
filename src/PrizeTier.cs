/*
 * Shows one reward tier of a boss-score milestone list: its icon, quantity, milestone and a
 * progress bar for the score between the previous milestone and this one. Init fills the view from
 * MobBossData and the player's claimed-tier flags. The claim button, enabled only when the bar is
 * full, hands the reward to RewardManager, saves this tier as claimed and asks MobBossMenu to
 * rebuild the tiers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrizeTier : MonoBehaviour
{
    public UnityEngine.U2D.SpriteAtlas chests;
    public UnityEngine.U2D.SpriteAtlas cards;
    public GameObject singleItemRoot;
    public GameObject chestRoot;

    public Image chestIcon;
    public Image singleItemIcon;
    public Text quantityLabel;
    public Text milestoneLabel;
    public Image fill;
    public Button claimButton;
    public Text claimLabel;
    public GameObject flasher;

    int index;
    Reward reward;

    /// <summary>
    /// The listener is added on enable and removed on disable, so reactivating the object never
    /// registers ClaimItem twice.
    /// </summary>
    void OnEnable() 
    {
        claimButton.onClick.AddListener(ClaimItem);
    }

    void OnDisable() 
    {
        claimButton.onClick.RemoveListener(ClaimItem);   
    }

    /// <summary>
    /// index must be valid for rewardList, rewardMilestones and the claimed-tier list.
    /// </summary>
    public void Init(int i, MobBossData data, int mobBossScore)
    {
        index = i;
        reward = data.rewardList[index];
        // The "#,#" format groups thousands, so 12500 shows as 12,500 in en-US; a milestone of 0
        // prints as an empty string.
        milestoneLabel.text = data.rewardMilestones[index].ToString("#,#");

        bool isChest = false;
        if (data.rewardList[index].rewardType == RewardType.CHEST)
        {
            isChest = true;
        }

        chestRoot.SetActive(isChest);
        singleItemRoot.SetActive(!isChest);

        // Defaults to the common chest sprite for non-chest rewards or any other rarity; the key
        // is only used in the CHEST case below.
        string cKey = "CommonChest";
        if(reward.rewardType == RewardType.CHEST)
        {
            if(reward.chestRarity == Rarity.COMMON)
            {
                cKey = "CommonChest";
            }
            else if(reward.chestRarity == Rarity.RARE)
            {
                cKey = "RareChest";
            }
            else if(reward.chestRarity == Rarity.EPIC)
            {
                cKey = "EpicChest";
            }
            else if(reward.chestRarity == Rarity.LEGENDARY)
            {
                cKey = "LegendaryChest";
            }
        }

        switch (data.rewardList[index].rewardType)
        {
            case RewardType.CHEST:
                chestIcon.sprite = chests.GetSprite(cKey);
                break;

            case RewardType.COIN:
                singleItemIcon.sprite = LootDataUtility.Instance.GetCoinIcon();
                break;

            case RewardType.CRYSTAL:
                singleItemIcon.sprite = LootDataUtility.Instance.GetCrystalIcon();
                break;

            case RewardType.LOOT:
                singleItemIcon.sprite = LootDataUtility.Instance.GetIcon(data.rewardList[index].loot);
                break;

            case RewardType.HERO:
                singleItemIcon.sprite = cards.GetSprite(data.rewardList[index].heroName.ToString());
                break;
        }

        quantityLabel.text = string.Format("x{0:#,#}", data.rewardList[index].quantity);

        // Progress is measured within this tier only. With milestones 1000 and 2500, index 1 and
        // score 2000, prevTotal is 1500 and currTotal is 1000, so the fill is about 0.67 and the
        // tier shows Locked; at score 3000 the ratio of 1.33 is clamped by Image to 1 and the tier
        // becomes claimable.
        int lastTierMilestone = 0;
        if(index > 0)
        {
            lastTierMilestone = data.rewardMilestones[index - 1];
        }
        int prevTotal = data.rewardMilestones[index]  - lastTierMilestone; 
        int currTotal = mobBossScore - lastTierMilestone;

        fill.fillAmount = (float)currTotal / prevTotal;
        // A claimed tier hides the button and shows a full bar whatever the score.
        if (PlayerDataManager.Instance.GetClaimedPrizeTiers()[index])
        {
            claimButton.gameObject.SetActive(false);
            fill.fillAmount = 1;
        }
        else
        {
            if (fill.fillAmount == 1.0f)
            {
                claimButton.gameObject.SetActive(true);
                claimLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.ClaimNow).GetStringDataByIndex(GameManager.language).ToUpper();
                claimButton.interactable = true;
                flasher.SetActive(true);
            }
            else
            {
                claimButton.gameObject.SetActive(true);
                claimLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Locked).GetStringDataByIndex(GameManager.language).ToUpper();
                claimButton.interactable = false;
                flasher.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A chest reward is expanded into its generated contents, and other rewards are granted as
    /// they are; chestRarity is passed in both cases.
    /// </summary>
    void ClaimItem()
    {
        List<Reward> rewards = new List<Reward>();
        if (reward.rewardType == RewardType.CHEST)
        {
            rewards = RewardManager.Instance.GenerateChestReward(reward.chestRarity);
        }
        else
        {
            rewards.Add(reward);
        }

        RewardManager.Instance.InitializeAndSaveRewards(rewards, reward.chestRarity);
        RewardManager.Instance.ShowRewardMenu(false);

        // The whole claimed list is read, changed at this index and saved back; the menu refresh
        // then rebuilds the tiers so this one shows as claimed.
        List<bool> claimedTiers = PlayerDataManager.Instance.GetClaimedPrizeTiers();
        claimedTiers[index] = true;
        PlayerDataManager.Instance.SaveClaimedPrizeTier(claimedTiers);

        MobBossMenu.Instance.RefreshPrizeTiers();
    }
}
