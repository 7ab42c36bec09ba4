/*
 * Sets up and handles the level-up button on a hero card. SetupLevelUpButton must run before a
 * press, since it stores the hero card and computes costToLevel. It shows the cost, disables the
 * button at a level cap or max rank, and lights the flasher when the level-up is affordable.
 * OnButtonPress checks card progress and then gold, showing an error prompt for the first
 * shortfall. When both are met, it hands off to LevelUpRankUpManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Google2u;

public class LevelUpButton : ButtonBehaviour
{   
    private HeroCard heroCard;
    [SerializeField] private Text levelUpLabel;
    [SerializeField] private Text levelUpCostLabel; 
    [SerializeField] private GameObject hexCoinIcon;
    [SerializeField] private LevelUpRankUpManager levelUpRankUpManager;
    [SerializeField] private GameObject flasher;

    /// <summary>
    /// Gold cost of the next level, set in SetupLevelUpButton and checked again in OnButtonPress.
    /// </summary>
    private int costToLevel;
    private LevelUpButtonMode levelUpButtonMode;

    enum LevelUpButtonMode {Normal, Confirm};

    public void SetupLevelUpButton(HeroCard _heroCard)
    {
        if (!button)
        {
            button = GetComponent<Button>();
        }

        this.heroCard = _heroCard;
        flasher.SetActive(false);
        levelUpButtonMode = LevelUpButtonMode.Normal;

        levelUpLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.LevelUp).GetStringDataByIndex(GameManager.language).ToUpper();

        // The cost is for level + 1, so a level 7 hero shows the cost of reaching level 8.
        costToLevel = CharacterDataUtility.Instance.GetCostToLevel(heroCard.characterData.level + 1);
        levelUpCostLabel.text = costToLevel.ToString();

        // if hero is at a level cap or at max rank, disable button
        if (heroCard.characterData.level % 20 == 0 || heroCard.characterData.GetRank() == heroCard.characterData.GetMaxRank())
        {
            button.interactable = false;
            levelUpCostLabel.gameObject.SetActive(false);
            hexCoinIcon.SetActive(false);
            return;
        }

        // Levelling is only offered in the Menu scene and never for a hero currently on a mission.
        if (SceneManager.GetActiveScene().name == "Menu" && heroCard.heroStatus != HeroStatus.MISSION)
        {
            if (CharacterDataManager.Instance.IsUnlocked(heroCard.characterData.name))
                button.interactable = true;
            else
                button.interactable = false;
            
            // The flasher lights only when card progress is full and the player has enough gold.
            if (heroCard.GetLevelProgressFillAmount() >= 1f && PlayerDataManager.Instance.GetPlayerGold() >= costToLevel)
                flasher.SetActive(true);
            
        }
        else
        {
            button.interactable = false;
        }

        levelUpCostLabel.gameObject.SetActive(true);
        hexCoinIcon.SetActive(true);
    }

    // button's method for onButtonPress
    public void OnButtonPress()
    {
        // Card progress is checked before gold, so a player short on both sees only the
        // missing-cards prompt.
        if (heroCard.GetLevelProgressFillAmount() < 1f)
        {
            // Show Insufficient Cards
            AudioManager.Instance.Play("event:/UI/Error", volume: 0f);
            GenericPromptManager.Instance.ShowGenericPromptMenu(
                new GenericPromptData(
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCards).GetStringDataByIndex(GameManager.language), 
                    heroCard.characterData.displayName, null, PopUpColor.VIOLET
                )
            );
        }
        else if (PlayerDataManager.Instance.GetPlayerGold() < costToLevel)
        {
            AudioManager.Instance.Play("event:/UI/Error", volume: 0f);
            GenericPromptManager.Instance.ShowGenericPromptMenu(
                new GenericPromptData(
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                    PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCoin).GetStringDataByIndex(GameManager.language), 
                    string.Empty, 
                    null, PopUpColor.VIOLET
                ),
                suggestCoinAd: true
            );
        }
        // Complete Level Up
        else
        {
            // LevelUpRankUp re-checks gold and card count itself and does nothing if either falls
            // short.
            levelUpRankUpManager.LevelUpRankUp(heroCard, false);
        }
    }       
}
