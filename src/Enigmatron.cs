/*
 * Runs the Enigmatron shop, a daily set of five reward cards that the player can pay gold to roll.
 * Once 24 hours of unbiased time have passed, the next opening resets the roll tier to 0 and
 * generates two loot cards, a released legendary hero, a crystal cache and a medal, stored through
 * PlayerDataManager in that fixed order. Each roll picks one card by its chance, awards it, raises
 * the tier up to maxRollTiers - 1 and rescales quantities from the EnigmatronData arrays. Cost,
 * chances and quantities therefore all depend on the saved tier. A coroutine updates the countdown
 * label and the button's new-items label once a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Google2u;
using UnityEngine.UI;

//This script is to be used as a singleton
public class Enigmatron : MonoBehaviour
{
    #region Singleton
    private static Enigmatron _instance;
    public static Enigmatron Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
            _instance = this;

        if (_instance != this)
            Destroy(this.gameObject);
    }

    #endregion

    /// <summary>
    /// Holds the five card components created once by InstantiateCards, and their indices match the
    /// stored item order.
    /// </summary>
    private List<EnigmaCard> cardList = new List<EnigmaCard>();

    /// <summary>
    /// False until the first InitializeEnigmatron, so the first opening always builds the cards.
    /// </summary>
    private bool initialized;

    [SerializeField]
    private EnigmatronData data;

    [SerializeField]
    private GameObject enigmaCardsTemplate;

    [SerializeField]
    private RectTransform contentRoot;

    [SerializeField]
    private Text refreshTimeLabel;

    private string timeString = "";
    private TimeSpan timeRemaining;

    private WaitForSeconds delay = new WaitForSeconds(1.0f);

    [SerializeField]
    private EnigmatronButton enigmatronButton;

    [SerializeField]
    private Button enigmaRollButton;

    [SerializeField]
    private Text costLabel;

    [SerializeField]
    private GameObject coinIcon;

    [SerializeField]
    private GameObject costGrid;
    [SerializeField]
    private GameObject claimText;

    //Shop Interface

    private void Start()
    {
        StopAllCoroutines();
        StartCoroutine(CountdownEnigmatron());
    }

    public void ShowEnigmatron()
    {
        //Check if no cards spawned in. Then Refresh items if 24hr passed.
        if (!initialized || hasNewItems)
        {
            InitializeEnigmatron();
        }
        else
        {
            //Refresh Enigma Button Status
            RefreshButton();

            //Otherwise just show shop
            MenuEventManager.Instance.ShowMenu("EnigmatronMenu");
        }
    }

    IEnumerator CountdownEnigmatron()
    {
       //Prevent refresh when first loaded in
        yield return new WaitForSecondsRealtime(1f);
        // Reports the renewal once at start-up if the 24-hour window has already passed.
        if(hasNewItems)
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEnigmatronRenewed);

        while (true)
        {
            // Gives the seconds left of the 24-hour window since the last generation. For example,
            // a last generation 20 h 15 m ago leaves 3 h 45 m, shown as 3h 45m 0s, while a
            // negative span means new items are waiting.
            timeRemaining = TimeSpan.FromSeconds((24 * 60 * 60) - (UnbiasedTime.Instance.Now() - PlayerDataManager.Instance.GetLastEnigmatronEvent()).TotalSeconds);
            if (timeRemaining.TotalSeconds >= 0)
            {
                timeString = string.Format("{0}h {1}m {2}s", timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds);
                refreshTimeLabel.text = string.Format(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.CardRefresh).GetStringDataByIndex(GameManager.language), timeString);
                // The button's timer label is cleared while counting down and shows the new-items
                // text once the window has passed.
                enigmatronButton.SetTimerLabel("");
            }
            else
            {
                refreshTimeLabel.text = "0h 0m 0s";
                enigmatronButton.SetTimerLabel(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.NewItems).GetStringDataByIndex(GameManager.language).ToUpper());
            }
            yield return delay;
        }
    }

    private void InitializeEnigmatron()
    {
        // A new day resets the roll tier to 0 before generating, so items start at tier 0
        // quantities.
        if (hasNewItems)
        {
            PlayerDataManager.Instance.SaveEnigmatronRolled(0);
            GenerateNewItems(0);
        }

        List<Reward> items = PlayerDataManager.Instance.GetEnigmatronData();
        // Card objects are created only on the first build and reused afterwards.
        if (cardList.Count == 0)
            InstantiateCards();

        RefreshCards(items);
        RefreshButton();

        initialized = true;
        MenuEventManager.Instance.ShowMenu("EnigmatronMenu");
    }

    public bool hasNewItems
    {
        get
        {
            bool newItems = false;

            // Compares unbiased time with the saved generation time. Nothing is cached, so each
            // read recomputes the answer.
            if ((UnbiasedTime.Instance.Now() - PlayerDataManager.Instance.GetLastEnigmatronEvent()).TotalHours > 24)
            {
                newItems = true;
            }

            return newItems;
        }
    }

    /// <summary>
    /// Builds the five items at the given tier and saves them with the current time, which starts
    /// the next 24-hour window. RefreshCards and RaiseRewardYield rely on the list order by index:
    /// loot, loot, legendary, crystal, medal.
    /// </summary>
    void GenerateNewItems(int rollTier)
    {
        //Get 2x random common card
        int commonCardA = 0, commonCardB = 0;
        commonCardA = GetRandomizeRareLoot();
        Reward loot1 = new Reward((Loot)commonCardA, data.lootQuantities[rollTier], false);

        // Redraws until the second loot differs from the first, so the pool needs at least two
        // different entries for this to finish.
        do
        {
            commonCardB = GetRandomizeRareLoot();
        } while (commonCardB == commonCardA);
        Reward loot2 = new Reward((Loot)commonCardB, data.lootQuantities[rollTier], false);

        //Get 1x random legendary card
        int randomLegendary = 0;
        CharacterNameDB.rowIds rowID = CharacterNameDB.rowIds.Kurt;
        // Picks from GameSettings.legendaryCards until it hits a released character, so at least
        // one must be released for the loop to end.
        do
        {
            randomLegendary = UnityEngine.Random.Range(0, GameSettings.legendaryCards.Count);
            rowID = GameSettings.legendaryCards[randomLegendary];
        } while (!CharacterDataUtility.Instance.isReleased(rowID.ToString()));
        Reward legendary = new Reward(rowID, data.legendaryHeroQuantities[rollTier], false);

        //Grab 1x Crystal Cache and 1x Medal Drop
        Reward crystalCache = new Reward(RewardType.CRYSTAL, data.crystalQuantities[rollTier]);
        Reward medal = new Reward(Loot.Medal, data.medalQuantities[rollTier], false);

        //construct the list
        List<Reward> items = new List<Reward>();
        items.Add(loot1);
        items.Add(loot2);
        items.Add(legendary);
        items.Add(crystalCache);
        items.Add(medal);

        PlayerDataManager.Instance.SaveEnigmatronData(items);
        PlayerDataManager.Instance.SaveEnigmatronEvent(UnbiasedTime.Instance.Now());

        Debug.Log("Generated New Items");
    }

    private int GetRandomizeRareLoot()
    {
        return (int)GameSettings.enigmatronLootPool[UnityEngine.Random.Range(0, GameSettings.enigmatronLootPool.Count)];
    }

    /// <summary>
    /// Keeps the same rewards but sets each quantity from the current tier, then saves and redraws
    /// the cards. The saved tier must already be raised, as RollEnigmatron does before calling
    /// this.
    /// </summary>
    private void RaiseRewardYield()
    {
        //Grab current enigma data
        List<Reward> items = PlayerDataManager.Instance.GetEnigmatronData();

        //Increase all item quantities
        Reward loot1 = items[0];
        Reward loot2 = items[1];
        Reward legendary = items[2];
        Reward crystalCache = items[3];
        Reward medal = items[4];

        int rollTier = PlayerDataManager.Instance.GetEnigmatronRolled();
        
        loot1.quantity = data.lootQuantities[rollTier];
        loot2.quantity = data.lootQuantities[rollTier];
        legendary.quantity = data.legendaryHeroQuantities[rollTier];
        crystalCache.quantity = data.crystalQuantities[rollTier];
        medal.quantity = data.medalQuantities[rollTier];

        List<Reward> newItems = new List<Reward>();
        newItems.Add(loot1);
        newItems.Add(loot2);
        newItems.Add(legendary);
        newItems.Add(crystalCache);
        newItems.Add(medal);

        //Repack Enigma Data and save it
        PlayerDataManager.Instance.SaveEnigmatronData(newItems);

        //Refresh Cards
        RefreshCards(newItems);
    }

    private void InstantiateCards()
    {
        // The template stays hidden, and the five copies made from it are parented under
        // contentRoot.
        enigmaCardsTemplate.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            GameObject cardObj = Instantiate(enigmaCardsTemplate, contentRoot);
            cardList.Add(cardObj.GetComponent<EnigmaCard>());
        }
    }

    private void RefreshCards(List<Reward> items)
    {
        float remainingChance = 100;

        // Walks backwards so cards 4, 3 and 2 (medal, crystal, legendary) take their tier chances
        // first and cards 0 and 1 split what is left. For example, medal 15, crystal 10 and
        // legendary 5 leave 70, so each loot card gets 35.
        for (int i = cardList.Count - 1; i >= 0; i--)
        {
            EnigmaCardType type = (i == 2) ? EnigmaCardType.SPECIAL : EnigmaCardType.BASIC;
            float rngChance = 0;
            if (i >= 2)
            {
                rngChance = GetItemChance(items[i].rewardType);
                remainingChance = remainingChance - rngChance;
            }
            else
            {
                rngChance = remainingChance / 2.0f;
            }

            //Initialize cards when player enters Enigmatron Interface
            cardList[i].InitializeCard(items[i], rngChance, type);
        }
    }

    private float GetItemChance(RewardType rewardType)
    {
        // Falls back to 100 for an unmatched reward type, after logging an error.
        float itemChance = 100;

        int rollTier = PlayerDataManager.Instance.GetEnigmatronRolled();

        switch (rewardType)
        {
            case RewardType.CRYSTAL:
                itemChance = data.crystalChances[rollTier];
                break;
            case RewardType.HERO:
                itemChance = data.legendaryHeroChances[rollTier];
                break;
            // The loot-type card at index 2 or above is the medal.
            case RewardType.LOOT:
                itemChance = data.medalChances[rollTier];
                break;
            default:
                Debug.LogError("Item Chance not valid");
                break;
        }

        return itemChance;
    }

    private void RefreshButton()
    {
        enigmaRollButton.interactable = isRollable;

        costLabel.text = data.enigmatronCost[PlayerDataManager.Instance.GetEnigmatronRolled()].ToString();
        // A zero cost at this tier shows the claim text instead of the gold cost.
        if (costLabel.text == "0")
        {
            costGrid.SetActive(false);
            claimText.SetActive(true);
        }
        else
        {
            costGrid.SetActive(true);
            claimText.SetActive(false);
        }
    }

    public void RollEnigmatron()
    {
        if (isRollable)
        {
            AudioManager.Instance.Play("event:/UI/Confirm");
            // Deducts the tier's cost before rolling by passing it negated.
            PlayerDataManager.Instance.SavePlayerGold(-data.enigmatronCost[PlayerDataManager.Instance.GetEnigmatronRolled()]);
            // The roll is compared against running sums of the card chances. For example, with
            // chances 35, 35, 5, 10 and 15, a roll of 72 is above 70 and at most 75, so card 2
            // wins, and anything above 85 falls to card 4.
            float rngRoll = UnityEngine.Random.Range(0.0f, 100.0f);
            Reward rngItem;
            if (rngRoll <= cardList[0].itemChance)
            {
                //Award that item
                rngItem = cardList[0].item;
            }
            else if(rngRoll <= cardList[0].itemChance + cardList[1].itemChance)
            {
                rngItem = cardList[1].item;
            }
            else if(rngRoll <= cardList[0].itemChance + cardList[1].itemChance + cardList[2].itemChance)
            {
                rngItem = cardList[2].item;
            }
            else if (rngRoll <= cardList[0].itemChance + cardList[1].itemChance + cardList[2].itemChance + cardList[3].itemChance)
            {
                rngItem = cardList[3].item;
            }
            else
            {
                rngItem = cardList[4].item;
            }
            //Award that item

            List<Reward> items = new List<Reward>() { rngItem };
            RewardManager.Instance.InitializeAndSaveRewards(items, Rarity.ENIGMA, false);
            RewardManager.Instance.ShowRewardMenu(true, false); 
            Debug.Log("Awarded " + items[0].rewardType + "x" + items[0].quantity);

            //Raise reward quantity and chance of other cards. Bump up item chances and quantities
            int rolled = Mathf.Clamp(PlayerDataManager.Instance.GetEnigmatronRolled() + 1, 0, data.maxRollTiers - 1);
            PlayerDataManager.Instance.SaveEnigmatronRolled(rolled);
            RaiseRewardYield();

            //Regen Cards
            InitializeEnigmatron();
        }
        else
        {
            Debug.LogWarning("Attempting to roll unrollable");
        }
    }

    public bool isRollable
    {
        get
        {
            bool rollable = false;
            // Rollable when gold covers the cost at the current tier, so a zero cost passes
            // whenever gold is not negative.
            if(PlayerDataManager.Instance.GetPlayerGold() >= data.enigmatronCost[PlayerDataManager.Instance.GetEnigmatronRolled()])
            {
                rollable = true;
            }
            return rollable;
        }
    }

    public void ShowInfo()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");
        GenericPromptData promptData = new GenericPromptData
        (
            null,
            UIDB.Instance.GetRow(UIDB.rowIds.MysteryBoxInfo).GetStringDataByIndex(GameManager.language),
            null,
            null,
            PopUpColor.BLUE,
            ButtonOption.SINGLE,
            null
        );

        GenericPromptManager.Instance.ShowGenericPromptMenu(promptData, false);
    }
}
