/*
 * Builds the probability menu once, the first time it is enabled, by cloning a hidden template row
 * for every card in the four GameSettings rarity lists. It then rebuilds the layout so the scroll
 * content fits the new rows.
 */
using Google2u;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Lists the chance of each card within its rarity.
public class ProbabilityMenuManager : MonoBehaviour {

    [SerializeField]
    GameObject entryTemplate;
    [SerializeField]
    RectTransform contentPanel;

    /// <summary>
    /// OnEnable runs each time the menu is shown, so this flag keeps later openings from adding a
    /// second set of rows.
    /// </summary>
    bool isInitialized = false;

    private void OnEnable()
    {
        SetupProbabilityMenu();
    }

    void SetupProbabilityMenu()
    {
        if (!isInitialized)
        {
            // The template stays hidden so it never appears as a row itself; each clone is
            // switched on after it is initialized.
            entryTemplate.SetActive(false);

            CreateProbabilityEntriesFromList(Rarity.COMMON);
            CreateProbabilityEntriesFromList(Rarity.RARE);
            CreateProbabilityEntriesFromList(Rarity.EPIC);
            CreateProbabilityEntriesFromList(Rarity.LEGENDARY);

            // Forces the content panel to resize for the new children now instead of on a later
            // layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentPanel);

            isInitialized = true;
        }
    }

    void CreateProbabilityEntriesFromList(Rarity rarity)
    {
        // The switch replaces this list, so it stays empty only for a rarity outside the four
        // cases, and no rows are made.
        List<CharacterNameDB.rowIds> cardList = new List<CharacterNameDB.rowIds>();
        switch (rarity)
        {
            case Rarity.COMMON:
                cardList = GameSettings.commonCards;
                break;

            case Rarity.RARE:
                cardList = GameSettings.rareCards;
                break;

            case Rarity.EPIC:
                cardList = GameSettings.epicCards;
                break;

            case Rarity.LEGENDARY:
                cardList = GameSettings.legendaryCards;
                break;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            GameObject entry = Instantiate(entryTemplate, contentPanel.transform);
            // Each card gets an equal share within its rarity, e.g. four rare cards show 25 each;
            // an empty list skips the loop, so no division by zero is shown.
            entry.GetComponent<ProbabilityEntry>().Initialize(cardList[i], rarity, 100f / cardList.Count);
            entry.SetActive(true);
        }
    }
}
