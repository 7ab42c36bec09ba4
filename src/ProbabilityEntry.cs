/*
 * Fills one row of the probability list: the card image, the hero's localized name in upper case,
 * a rarity label with its tag sprite, and the chance as a percentage. ProbabilityMenuManager calls
 * Initialize once on each cloned row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Google2u;

public class ProbabilityEntry : MonoBehaviour {

    [SerializeField]
    SpriteAtlas tagAtlas;
    [SerializeField]
    Image heroImage;
    [SerializeField]
    Text heroNameLabel;
    [SerializeField]
    Image rarityTagImage;
    [SerializeField]
    Text rarityLabel;
    [SerializeField]
    Text percentageLabel;

    public void Initialize(CharacterNameDB.rowIds heroName, Rarity rarity, float probability)
    {
        heroImage.sprite = CharacterDataUtility.Instance.GetCard(heroName.ToString());
        heroNameLabel.text = CharacterNameDB.Instance.GetRow(heroName).GetStringDataByIndex(GameManager.language).ToUpper(); 

        // A rarity outside these four cases leaves the label and tag as the cloned template had
        // them.
        switch (rarity)
        {
            case Rarity.COMMON:
                rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Common).GetStringDataByIndex(GameManager.language).ToUpper();
                // Tag sprites are looked up by name, so these strings must match sprite names
                // inside the assigned atlas.
                rarityTagImage.sprite = tagAtlas.GetSprite("CommonTag");
                break;

            case Rarity.RARE:
                rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Rare).GetStringDataByIndex(GameManager.language).ToUpper();
                rarityTagImage.sprite = tagAtlas.GetSprite("RareTag");
                break;

            case Rarity.EPIC:
                rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Epic).GetStringDataByIndex(GameManager.language).ToUpper();
                rarityTagImage.sprite = tagAtlas.GetSprite("EpicTag");
                break;

            case Rarity.LEGENDARY:
                rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Legendary).GetStringDataByIndex(GameManager.language).ToUpper();
                rarityTagImage.sprite = tagAtlas.GetSprite("LegendaryTag");
                break;
        }

        // The value is already a percentage rather than a fraction, and the 00.00 pattern pads to
        // two integer digits, so 100/3 shows as 33.33%, 5 as 05.00% and 100 as 100.00%.
        percentageLabel.text = string.Format("{0:00.00}%", probability);
    }
}
