/*
 * Sets up the rank-up button on a hero card and forwards presses to LevelUpRankUpManager, which
 * opens the rank-up dialog. Setup enables the button only in the Menu scene for unlocked,
 * non-max-rank heroes, and lights the flasher when the hero's level is a multiple of 20.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Google2u;

public class RankUpButton : ButtonBehaviour
{
    private HeroCard heroCard;
    [SerializeField] private GameObject flasher;
    [SerializeField] private LevelUpRankUpManager levelUpRankUpManager;

    public void SetupRankUpButton(HeroCard _heroCard)
    {
        if(!button)
        {
            button = GetComponent<Button>();
        }

        this.heroCard = _heroCard;  
        flasher.SetActive(false);
        
        if(SceneManager.GetActiveScene().name == "Menu")
        {
            if (CharacterDataManager.Instance.IsUnlocked(heroCard.characterData.name))
                button.interactable = true;
            else
                button.interactable = false;
        }
        else
        {
            button.interactable = false;
        }

        // The max-rank check comes after the scene check, so a maxed hero is always disabled.
        if (heroCard.characterData.isMaxedRank)
            button.interactable = false;
        else if (heroCard.characterData.level % 20 == 0 && button.interactable)
            flasher.SetActive(true);
    }

    public void OnButtonPress()
    {
        // Passing true makes the manager open the rank-up dialog instead of levelling directly.
        levelUpRankUpManager.LevelUpRankUp(heroCard, true);
    }
}
