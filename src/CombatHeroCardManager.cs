/*
 * The combat screen's hero cards: one card per war pod slot, built when the team is set up, and
 * handed to its war pod so tapping the pod opens the hero's stats. ShowHeroCard lights the card of
 * the hero whose turn it is and dims the others. heroCards is also the list the stats page pages
 * through in combat.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombatHeroCardManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static CombatHeroCardManager _instance;

    public static CombatHeroCardManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public GameObject heroCardTemplate;     // The template to use when instantiating the cards
    public Transform heroCardRoot;          // Parent of the instantiated cards

    public List<HeroCard> heroCards = new List<HeroCard>();

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Builds one card per war pod slot, in slot order. An empty slot (the dummy pod) gets an empty
    /// card.
    /// </summary>
    public void InitializeHeroCard()
    {
        heroCards = new List<HeroCard>();

        List<CombatCharacter> warPods = BattleTeamManager.Instance.warPods;

        for (int i = 0; i < warPods.Count; i++)
        {
            GameObject cardObject = Instantiate(heroCardTemplate, heroCardRoot);
            cardObject.name = string.Format("CombatHeroCard ({0})", i);
            cardObject.SetActive(true);

            HeroCard heroCard = cardObject.GetComponent<HeroCard>();
            heroCards.Add(heroCard);

            WarPod warPod = warPods[i] as WarPod;
            if (warPod == null)
            {
                heroCard.SetNull(i);
                continue;
            }

            // The hero's own data at the player's level, as the team cards in the menu show it.
            heroCard.SetCharacterData(CharacterDataManager.Instance.GetCharacterData(warPod.combatData.name, 0));
            heroCard.SetOwnership(true);
            heroCard.SetCardDisplay(false);
            heroCard.SetCardListType(CardListType.Combat);

            warPod.SetHeroCard(heroCard);
        }
    }

    /// <summary>
    /// Highlights the card of the given war pod slot.
    /// </summary>
    public void ShowHeroCard(int podIndex)
    {
        for (int i = 0; i < heroCards.Count; i++)
        {
            bool isActiveCard = i == podIndex;

            if (heroCards[i].glow)
            {
                heroCards[i].glow.SetActive(isActiveCard);
            }

            if (heroCards[i].dim)
            {
                heroCards[i].dim.SetActive(!isActiveCard);
            }
        }
    }
}
