/*
 * Fills one wheel slot from a reward by picking the icon from the reward type, writing the
 * quantity as "x" followed by the number, and showing either the hero card image or the item
 * image. GlowItem highlights the slot and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheelItemRenderer : MonoBehaviour {

    [SerializeField]
    private Text itemQuantity;
    [SerializeField]
    private Text cardQuantity;
    [SerializeField]
    private Image itemImage;
    [SerializeField]
    private Image cardImage;
    [SerializeField]
    private Image glow;

    public void InitializeItem(Reward r) {
        // Clears any glow left over from an earlier use of this slot.
        glow.enabled = false;
        switch (r.rewardType) {
            case RewardType.COIN:
                itemImage.sprite = LootDataUtility.Instance.GetCoinIcon();
                break;
            case RewardType.CRYSTAL:
                itemImage.sprite = LootDataUtility.Instance.GetCrystalIcon();
                break;
            case RewardType.LOOT:
                itemImage.sprite = LootDataUtility.Instance.GetIcon(r.loot);
                break;
            case RewardType.HERO:
                cardImage.sprite = CharacterDataUtility.Instance.GetCard(r.heroName);
                break;
        }
        // Heroes use the card image and its own quantity label, while every other type uses the
        // item image; 50 coins, for example, shows "x50" on the item label.
        bool itemIsHero = r.rewardType == RewardType.HERO;
        if (itemIsHero) {
            cardQuantity.text = string.Format("x{0}", r.quantity);
        }
        else {
            itemQuantity.text = string.Format("x{0}", r.quantity);
        }
        cardImage.gameObject.SetActive(itemIsHero);
        itemImage.gameObject.SetActive(!itemIsHero);

        gameObject.SetActive(true);
    }

    public void GlowItem() {
        glow.enabled = true;
        AudioManager.Instance.Play("event:/UI/Notice");
    }

}
