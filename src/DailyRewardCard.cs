/*
 * Draws one of the sixteen daily reward cards from the saved reward list at a given index.
 * RenderCard first styles the frame: the four milestone positions get a gold frame and a rarity
 * tag taken from the manager's manifest, and the others get a teal frame. It then compares the
 * index with the saved claimed count. Claimed days show a tick. Upcoming days show the reward's
 * icon, quantity and day text, and the next day to claim also gets a flash.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using UnityEngine.U2D;


public class DailyRewardCard : MonoBehaviour
{
    [Header("Data & Assets")]
    [SerializeField] private SpriteAtlas dailyRewardsAtlas;


    [Header("UI Elements")]
    [SerializeField] private Image frameImage;
    [SerializeField] private Text dayLabel;
    [SerializeField] private Text quantityLabel;
    [SerializeField] private GameObject deboss;
    [SerializeField] private Image heroImage;
    [SerializeField] private Image itemImage;
    [SerializeField] private Image tickImage;
    [SerializeField] private GameObject tealFlash;
    [SerializeField] private GameObject goldFlash;


    [Header("Rarity Elements")]
    [SerializeField] private GameObject rarityPanel;
    [SerializeField] private Image rarityImage;
    [SerializeField] private SpriteAtlas rarityAtlas;
    [SerializeField] private Text rarityLabel;
    [SerializeField] private GameObject epicGlow;

    /// <summary>
    /// Quantity label tints for coin and crystal rewards; every other reward type is drawn in
    /// white.
    /// </summary>
    [SerializeField] private Color coinLabelColor;
    [SerializeField] private Color crystalLabelColor;
    [SerializeField] private Color goldDayLabelColor;

    /// <summary>
    /// The manifest's rarity, not the saved reward, decides the tag on milestone cards; this
    /// reference is dereferenced on those cards, so it must be assigned.
    /// </summary>
    [SerializeField] private DailyRewardsManager dailyRewardsManager;


    // Special card positions are hardcoded: 3 (4th), 7 (8th), 11 (12th), 15 (16th)
    public void RenderCard(int index)
    {
        // The index must lie within the saved list, which holds sixteen entries after generation;
        // the reward is read up front but only drawn for unclaimed days.
        Reward reward = PlayerDataManager.Instance.GetDailyRewardsData()[index];

        // Special cards: 4th, 8th, 12th, 16th
        if (index == 3 || index == 7 || index == 11 || index == 15)
        {
            frameImage.sprite = dailyRewardsAtlas.GetSprite("GoldFrame");
            dayLabel.color = goldDayLabelColor;
            deboss.SetActive(true);
            rarityPanel.SetActive(true);
            dayLabel.gameObject.SetActive(false);

            // Common is the fallback tag when the manifest rarity matches no case.
            UIDB.rowIds rarityTag = UIDB.rowIds.Common;
            string sprite = string.Empty;

            // Render rarity tag
            switch(dailyRewardsManager.dailyRewardsManifest[index].rarity)
            {
                case Rarity.COMMON:
                    sprite = "CommonTag";
                    rarityTag = UIDB.rowIds.Common;
                    break;
                case Rarity.RARE:
                    sprite = "RareTag";
                    rarityTag = UIDB.rowIds.Rare;
                    break;
                case Rarity.EPIC:
                    sprite = "EpicTag";
                    rarityTag = UIDB.rowIds.Epic;
                    break;
                case Rarity.LEGENDARY:
                    sprite = "LegendaryTag";
                    rarityTag = UIDB.rowIds.Legendary;
                    break;
                default:
                    break;
            }
            
            // The tag sprite and the localized rarity name are both picked by the chosen rarity,
            // and the label is forced to upper case.
            rarityImage.sprite = rarityAtlas.GetSprite(sprite);
            rarityLabel.text = UIDB.Instance.GetRow(rarityTag).GetStringDataByIndex(GameManager.language).ToUpper();
        }
        else
        {
            frameImage.sprite = dailyRewardsAtlas.GetSprite("TealFrame");
            dayLabel.color = Color.white;
            deboss.SetActive(false);
        }

        // Check if claimed
        if (index < PlayerDataManager.Instance.GetDailyRewardsClaimed())
        {
            tickImage.gameObject.SetActive(true);
            heroImage.gameObject.SetActive(false);
            itemImage.gameObject.SetActive(false);
            quantityLabel.gameObject.SetActive(false);
            goldFlash.SetActive(false);
            tealFlash.SetActive(false);

            // The day text is a localized format string filled with the one-based day, so index 0
            // reads as day 1.
            dayLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.Day).GetStringDataByIndex(GameManager.language), index + 1);
        }
        else
        {
            // All reward visuals are hidden first, and only the one that matches the reward type
            // is switched back on.
            tickImage.gameObject.SetActive(false);
            heroImage.gameObject.SetActive(false);
            itemImage.gameObject.SetActive(false);
            quantityLabel.gameObject.SetActive(true);

            switch (reward.rewardType)
            {
                case RewardType.COIN:
                    itemImage.gameObject.SetActive(true);
                    itemImage.sprite = dailyRewardsAtlas.GetSprite("HexCoin");
                    quantityLabel.color = coinLabelColor;
                    break;
                case RewardType.CRYSTAL:
                    itemImage.gameObject.SetActive(true);
                    itemImage.sprite = dailyRewardsAtlas.GetSprite("HexCrystal");
                    quantityLabel.color = crystalLabelColor;
                    break;
                case RewardType.LOOT:
                    itemImage.gameObject.SetActive(true);
                    // Loot and hero rewards take their sprites from the shared data utilities
                    // rather than from this card's atlas.
                    itemImage.sprite = LootDataUtility.Instance.GetIcon(reward.loot);
                    quantityLabel.color = Color.white;
                    break;
                case RewardType.HERO:
                    heroImage.gameObject.SetActive(true);
                    heroImage.sprite = CharacterDataUtility.Instance.GetCard(reward.heroName);
                    quantityLabel.color = Color.white;
                    break;
                default:
                    break;
            }

            dayLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.Day).GetStringDataByIndex(GameManager.language), index + 1);
            // The quantity is shown as x followed by the number, for example x500.
            quantityLabel.text = $"x{reward.quantity}";

            // Only the first unclaimed card flashes, whether or not the 24-hour wait has passed.
            // With a count of 7, card 7 is a milestone and gets the gold flash, while a count of 5
            // gives card 5 the teal one.
            if (index == PlayerDataManager.Instance.GetDailyRewardsClaimed())
            {
                if (index == 3 || index == 7 || index == 11 || index == 15)
                {
                    goldFlash.SetActive(true);
                    tealFlash.SetActive(false);
                }
                else
                {
                    goldFlash.SetActive(false);
                    tealFlash.SetActive(true);
                }
            }
            else
            {
                // Later unclaimed days show no flash at all.
                goldFlash.SetActive(false);
                tealFlash.SetActive(false);
            }
        }

    }
}
