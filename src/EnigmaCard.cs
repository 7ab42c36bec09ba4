/*
 * Fills one reward card with the icon and quantity label matching the reward type, a basic or
 * special background, and the drop chance as a percentage. InitializeCard hides every icon and
 * quantity label first, so a reused card shows only the parts for its new reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnigmaCard : MonoBehaviour
{
    /// <summary>
    /// Both properties are set only by InitializeCard: item is the reward passed in and itemChance
    /// the raw chance value.
    /// </summary>
    public float itemChance { get; private set; }
    public Reward item { get; private set; }

    [SerializeField] Image hexCrystalImage;
    [SerializeField] Image lootImage;
    [SerializeField] GameObject lootCard;
    [SerializeField] Image heroImage;

    [SerializeField] Text hexCrystalQuantityLabel;
    [SerializeField] Text lootQuantityLabel;
    [SerializeField] Text heroQuantityLabel;
    
    [SerializeField] Text chanceLabel;

    [SerializeField] GameObject basicBG;
    [SerializeField] GameObject specialBG;

    public void InitializeCard(Reward reward, float chance, EnigmaCardType enigmaCardType)
    {
        item = reward;

        hexCrystalImage.gameObject.SetActive(false);
        lootCard.gameObject.SetActive(false);
        heroImage.gameObject.SetActive(false);
        hexCrystalQuantityLabel.gameObject.SetActive(false);
        lootQuantityLabel.gameObject.SetActive(false);
        heroQuantityLabel.gameObject.SetActive(false);

        // An unknown reward type logs an error and leaves every icon and quantity label hidden,
        // though the background, the chance label and the card itself still become visible.
        switch (reward.rewardType)
        {
            case RewardType.CRYSTAL:
                hexCrystalImage.gameObject.SetActive(true);
                break;
            case RewardType.LOOT:
                lootImage.sprite = LootDataUtility.Instance.GetIcon(reward.loot);
                lootCard.gameObject.SetActive(true);
                break;
            case RewardType.HERO:
                heroImage.sprite = CharacterDataUtility.Instance.GetCard(reward.heroName.ToString());
                heroImage.gameObject.SetActive(true);
                break;
            default:
                Debug.LogError("Enigma Card Type not valid");
                break;
        }

        switch (reward.rewardType)
        {
            case RewardType.CRYSTAL:
                hexCrystalQuantityLabel.text = string.Format("x{0}", reward.quantity);
                hexCrystalQuantityLabel.gameObject.SetActive(true);
                break;
            case RewardType.LOOT:
                lootQuantityLabel.text = string.Format("x{0}", reward.quantity);
                lootQuantityLabel.gameObject.SetActive(true);
                break;
            case RewardType.HERO:
                heroQuantityLabel.text = string.Format("x{0}", reward.quantity);
                heroQuantityLabel.gameObject.SetActive(true);
                break;
            default:
                Debug.LogError("Enigma Card Type not valid");
                break;
        }

        // Any type other than BASIC gets the special background.
        if (enigmaCardType == EnigmaCardType.BASIC)
        {
            basicBG.SetActive(true);
            specialBG.SetActive(false);
        }
        else
        {
            basicBG.SetActive(false);
            specialBG.SetActive(true);
        }

        itemChance = chance;
        // N1 keeps one decimal, so 12.345 shows as 12.3%, with separators following the current
        // culture. The card object is activated last, after all parts are set.
        chanceLabel.text = chance.ToString("N1") + "%";
        this.gameObject.SetActive(true);
    }
}
