/*
 * Renders one starter pack reward as a card. RenderCard first hides every card variant and
 * quantity label, then turns on only the parts for the reward's type. Coin and crystal show a
 * plain count. Heroes show their atlas sprite, an "x" count and a localized rarity tag. Loot shows
 * its icon and an "x" count. The card object is activated last, so a cloned template can be filled
 * and shown in one call.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class StarterPackCard : MonoBehaviour
{
    [SerializeField]
    private SpriteAtlas rarityAtlas;
    [SerializeField]
    private SpriteAtlas heroAtlas;
    [SerializeField]
    private Image heroCardImage;

    [SerializeField]
    private GameObject coinCard;
    [SerializeField]
    private GameObject crystalCard;
    [SerializeField]
    private GameObject lootCard;

    [SerializeField]
    private Image lootCardIcon;

    [SerializeField]
    private GameObject rarityPanel;
    [SerializeField]
    private Image rarityTag;
    [SerializeField]
    private Text rarityLabel;
    [SerializeField]
    private Text heroQuantityLabel;
    [SerializeField]
    private Text coinQuantityLabel;
    [SerializeField]
    private Text crystalQuantityLabel;
    [SerializeField]
    private Text lootQuantityLabel;

    public void RenderCard(Reward r)
    {
        // Resetting everything first lets one card be re-rendered with a different reward type
        // without leftovers from the earlier one.
        heroCardImage.gameObject.SetActive(false);

        coinCard.SetActive(false);
        crystalCard.SetActive(false);
        lootCard.SetActive(false);

        rarityPanel.SetActive(false);
        heroQuantityLabel.gameObject.SetActive(false);
        coinQuantityLabel.gameObject.SetActive(false);
        crystalQuantityLabel.gameObject.SetActive(false);
        lootQuantityLabel.gameObject.SetActive(false);

        switch (r.rewardType)
        {
            case RewardType.COIN:
                coinCard.SetActive(true);
                coinQuantityLabel.gameObject.SetActive(true);
                coinQuantityLabel.text = string.Format("{0}", r.quantity);
                break;
            case RewardType.CRYSTAL:
                crystalCard.SetActive(true);
                crystalQuantityLabel.gameObject.SetActive(true);
                crystalQuantityLabel.text = string.Format("{0}", r.quantity);
                break;
            case RewardType.HERO:
                heroCardImage.gameObject.SetActive(true);

                // The hero enum name doubles as the sprite name in heroAtlas.
                heroCardImage.sprite = heroAtlas.GetSprite(r.heroName.ToString());
                heroQuantityLabel.gameObject.SetActive(true);
                heroQuantityLabel.text = string.Format("x{0}", r.quantity);

                rarityPanel.SetActive(true);

                // Common is the fallback, so an unsupported rarity still gets a Common tag and
                // label after the error is logged.
                Google2u.UIDB.rowIds rarityTranslationId = Google2u.UIDB.rowIds.Common;
                // Rarity indexes 0 to 3 map to Common, Rare, Epic and Legendary; for example, 2
                // selects the Epic row.
                switch (CharacterDataUtility.Instance.GetCharacterRarity(r.heroName.ToString()))
                {
                    case 0:
                        rarityTranslationId = Google2u.UIDB.rowIds.Common;
                        break;
                    case 1:
                        rarityTranslationId = Google2u.UIDB.rowIds.Rare;
                        break;
                    case 2:
                        rarityTranslationId = Google2u.UIDB.rowIds.Epic;
                        break;
                    case 3:
                        rarityTranslationId = Google2u.UIDB.rowIds.Legendary;
                        break;
                    default:
                        Debug.LogError("Rarity not supported");
                        break;
                }

                // The tag sprite name is the row id name plus "Tag"; for example, Legendary looks
                // up "LegendaryTag".
                rarityTag.sprite = rarityAtlas.GetSprite(string.Format("{0}Tag", rarityTranslationId.ToString()));
                rarityLabel.text = Google2u.UIDB.Instance.GetRow(rarityTranslationId).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case RewardType.LOOT:
                lootCard.gameObject.SetActive(true);
                lootCardIcon.sprite = LootDataUtility.Instance.GetIcon(r.loot);
                lootQuantityLabel.gameObject.SetActive(true);
                lootQuantityLabel.text = string.Format("x{0}", r.quantity);
                break;
            default:
                // An unknown type leaves every part hidden, but the card is still activated below.
                Debug.LogError(string.Format("Starter pack reward type: '{0}' not supported", r.rewardType));
                break;
        }
        gameObject.SetActive(true);
    }
}
