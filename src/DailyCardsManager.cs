/*
 * Runs a daily shop of three cards (common, rare, epic) for heroes or loot, keeping picks,
 * purchase counts, refresh count and last reset time in PlayerDataManager. A coroutine compares
 * UnbiasedTime with the stored reset time, rolls a fresh set after 24 hours and updates the
 * countdown label. Players can reroll early: the first reroll of a cycle costs a rewarded ad,
 * later ones cost crystals from a cost list, and each reroll raises the refresh count that decides
 * which button shows. OnEnable and OnDisable pair up the event subscription, the coroutine and
 * both button listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class DailyCardsManager : MonoBehaviour
{
    
    /// <summary>
    /// Selects which GameSettings card and cost lists are used; any value other than Hero or Loot
    /// stores an empty card list.
    /// </summary>
    public DailyShopType shopType;

    [Header("UI Elements")]
    [SerializeField] private Text cardRefreshLabel;
    [SerializeField] private Purchasable commonDailyCard;
    [SerializeField] private Purchasable rareDailyCard;
    [SerializeField] private Purchasable epicDailyCard;
    [SerializeField] private Button adRefreshButton;
    [SerializeField] private AdsButton adsButton;
    [SerializeField] private Button crystalRefreshButton;
    [SerializeField] private Text cardRefreshCostLabel;

    [Header("Data")]
    [SerializeField] private DateTime lastEvent;
    private TimeSpan timeSpan;

    private void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += OnMenuFocus;
        StartCoroutine(TimerRoutine());

        adRefreshButton.onClick.AddListener(OnAdRefreshButtonClicked);
        crystalRefreshButton.onClick.AddListener(OnCrystalRefreshButtonClicked);
    }

    private void OnMenuFocus(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnViewShopMenu)
        {
            SetRefreshOption();
            SetCards();
        }
    }

    [ContextMenu("Initialize New Cards")]
    private void InitializeCards(bool? _manualRefresh = false)
    {
        PlayerDataManager.Instance.SaveDailyCardPurchased(Rarity.COMMON, 0, Operation.Overwrite, shopType);
        PlayerDataManager.Instance.SaveDailyCardPurchased(Rarity.RARE, 0, Operation.Overwrite, shopType);
        PlayerDataManager.Instance.SaveDailyCardPurchased(Rarity.EPIC, 0, Operation.Overwrite, shopType);

        List<string> tempCards = new List<string>();
        switch (shopType)
        {
            case DailyShopType.Hero:
                tempCards = GetRandomHeroes();
                break;
            case DailyShopType.Loot:
                tempCards = GetRandomLoots();
                break;
        }

        PlayerDataManager.Instance.SetDailyCards(tempCards, shopType);

        if (!_manualRefresh.Value)
        {
            PlayerDataManager.Instance.SaveDailyShopEvent(UnbiasedTime.Instance.Now(), shopType);
            lastEvent = PlayerDataManager.Instance.GetLastDailyCardsEvent(shopType);
            PlayerDataManager.Instance.SetDailyCardRefreshes(0, Operation.Overwrite, shopType);
        }
        else
        {
            PlayerDataManager.Instance.SetDailyCardRefreshes(1, Operation.Addition, shopType);
        }
        
        SetCards();
        SetRefreshOption();
    }

    /// <summary>
    /// Index 0 is common, 1 rare, 2 epic, the order SetCards reads back. Each pick is rerolled
    /// until CharacterDataUtility reports it released, so each list needs at least one released
    /// entry for its loop to end.
    /// </summary>
    private List<string> GetRandomHeroes()
    {
        List<string> tempCards = new List<string>();
        string tempCardName = "";

        //Common Card Generation
        for (int i = 0; i < 3; i++)
        {
            switch (i)
            {
                case 0:
                    do
                    {
                        tempCardName = GameSettings.commonCards[UnityEngine.Random.Range(0, GameSettings.commonCards.Count)].ToString();
                    } while (!CharacterDataUtility.Instance.isReleased((tempCardName)));
                    break;
                case 1:
                    do
                    {
                        tempCardName = GameSettings.rareCards[UnityEngine.Random.Range(0, GameSettings.rareCards.Count)].ToString();
                    } while (!CharacterDataUtility.Instance.isReleased((tempCardName)));
                    break;
                case 2:
                    do
                    {
                        tempCardName = GameSettings.epicCards[UnityEngine.Random.Range(0, GameSettings.epicCards.Count)].ToString();
                    } while (!CharacterDataUtility.Instance.isReleased((tempCardName)));
                    break;
            }

            tempCards.Add(tempCardName);
        }

        return tempCards;
    }

    private List<string> GetRandomLoots()
    {

        return new List<string>
        {
            GameSettings.commonLoot[UnityEngine.Random.Range(0, GameSettings.commonLoot.Count)].ToString(),
            GameSettings.rareLoot[UnityEngine.Random.Range(0, GameSettings.rareLoot.Count)].ToString(),
            GameSettings.epicLoot[UnityEngine.Random.Range(0, GameSettings.epicLoot.Count)].ToString()
        };
    }

    private void SetCards()
    {
        // Expects at least three stored names, in the order written by the random rollers.
        List<string> cards = PlayerDataManager.Instance.GetDailyCards(shopType);
        
        switch (shopType)
        {
            case DailyShopType.Hero: 
                commonDailyCard.InitializeDailyCard(Rarity.COMMON, cards[0], GameSettings.commonCardCostList.Count, GameSettings.commonCardCostList, commonDailyCard.currency, shopType);
                rareDailyCard.InitializeDailyCard(Rarity.RARE, cards[1], GameSettings.rareCardCostList.Count, GameSettings.rareCardCostList, rareDailyCard.currency, shopType);
                epicDailyCard.InitializeDailyCard(Rarity.EPIC, cards[2], GameSettings.epicCardCostList.Count, GameSettings.epicCardCostList, epicDailyCard.currency, shopType);
                break;
            case DailyShopType.Loot:
                commonDailyCard.InitializeDailyCard(Rarity.COMMON, cards[0], GameSettings.commonLootCostList.Count, GameSettings.commonLootCostList, commonDailyCard.currency, shopType);
                rareDailyCard.InitializeDailyCard(Rarity.RARE, cards[1], GameSettings.rareLootCostList.Count, GameSettings.rareLootCostList, rareDailyCard.currency, shopType);
                epicDailyCard.InitializeDailyCard(Rarity.EPIC, cards[2], GameSettings.epicLootCostList.Count, GameSettings.epicLootCostList, epicDailyCard.currency, shopType);
                break;
        }
    }

    IEnumerator TimerRoutine()
    {
        float delay = 1f;

        // A yielded float is not a WaitForSeconds, so Unity resumes the routine on the next frame;
        // the loop below therefore runs once per frame.
        yield return delay;

        lastEvent = PlayerDataManager.Instance.GetLastDailyCardsEvent(shopType);

        SetCards();
        SetRefreshOption();

        while (true)
        {
            timeSpan = UnbiasedTime.Instance.Now() - lastEvent;

            // After more than 24 hours a timed reset runs and stores a new lastEvent, so on the
            // next pass the span starts again near zero.
            if (timeSpan.TotalHours > 24)
            {
                InitializeCards();
            }

            // Remaining time is 86400 seconds minus elapsed, e.g. 3600 seconds after a reset
            // leaves 82800 seconds, passed through the three-placeholder pattern into the
            // localized label.
            cardRefreshLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.CardRefresh).GetStringDataByIndex(GameManager.language), TimeTools.ConvertSecondsToStringFormat(86400 - timeSpan.TotalSeconds, "{0}:{1}:{2}"));

            yield return delay;
        }
    }

    private void SetRefreshOption()
    {
        // With no refreshes this cycle only the ad button shows. After that the crystal button
        // shows the cost entry at the refresh count, so entry 0 is never offered; e.g. with a
        // three-entry list, counts 1 and 2 cost entries 1 and 2, and from 3 on neither button
        // shows.
        int refreshes = PlayerDataManager.Instance.GetDailyCardRefreshes(shopType);
        int cost = 0;
        if (refreshes == 0)
        {
            adRefreshButton.gameObject.SetActive(true);
            crystalRefreshButton.gameObject.SetActive(false);
        }
        else
        {
            adRefreshButton.gameObject.SetActive(false);

            if (GetCardRefreshCost(out cost))
            {
                crystalRefreshButton.gameObject.SetActive(true);
                cardRefreshCostLabel.text = cost.ToString();
            }
            else
            {
                crystalRefreshButton.gameObject.SetActive(false);
            }
        }
    }

    private bool GetCardRefreshCost(out int cost)
    {
        bool result = false;
        cost = 0;
        int refreshes = PlayerDataManager.Instance.GetDailyCardRefreshes(shopType);

        // Past the end of the list this returns false with cost 0.
        if (refreshes < GameSettings.dailyCardsRefreshCost.Count)
        {
            cost =  GameSettings.dailyCardsRefreshCost[refreshes];
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    private void OnCrystalRefreshButtonClicked()
    {
     int cost;
     // The return value is ignored; the button only shows when SetRefreshOption found a cost.
     GetCardRefreshCost(out cost);
     AudioManager.Instance.Play(AUDIO.SFX.Confirm);

     GenericPromptManager.Instance.ShowGenericPromptMenu(
         new GenericPromptData("",PromptsDB.Instance.GetRow(PromptsDB.rowIds.RefreshShop).GetStringDataByIndex(GameManager.language),
             cost.ToString(), "HexCrystal",PopUpColor.BLUE, ButtonOption.DOUBLE, (bool result) =>
             {
                 if (result)
                 {
                     // The balance is checked when the player confirms, against the cost the
                     // closure captured at click time.
                     if (PlayerDataManager.Instance.GetPlayerCrystal() >= cost)
                     {
                         AudioManager.Instance.Play(AUDIO.SFX.Confirm);

                         // A negative amount deducts crystals; the reroll, which raises the
                         // refresh count, follows the payment.
                         PlayerDataManager.Instance.SavePlayerCrystal(-cost);

                         InitializeCards(true);
                         PlayRefreshEffect();
                     }
                     else
                     {
                         AudioManager.Instance.Play(AUDIO.SFX.Error);
                         GenericPromptManager.Instance.ShowError(
                             PromptsDB.Instance
                                 .GetRow(PromptsDB.rowIds.InsufficientCrystalDescription)
                                 .GetStringDataByIndex(GameManager.language));
                     }
                 }
             }));
    }

    private void OnAdRefreshButtonClicked()
    {
        // Only a successful video rerolls; the refresh count is then at least 1, so
        // SetRefreshOption swaps in the crystal button.
        adsButton.ShowRewardedVideo((bool result) =>
        {
            if (result)
            {
                InitializeCards(true);
                PlayRefreshEffect();
            }
        });
    }

    private void PlayRefreshEffect()
    {
        ScreenFlashManager.Instance.FlashWhite();
        AudioManager.Instance.Play(AUDIO.SFX.RecoverStamina);
    }

    private void Update()
    {
    }

    private void OnDisable()
    {
        // Mirrors OnEnable: dropping the static event subscription stops calls into a disabled
        // object, and removing the listeners keeps re-enabling from adding duplicates.
        PlayerActionTracker.OnPlayerAction -= OnMenuFocus;
        StopAllCoroutines();

        adRefreshButton.onClick.RemoveListener(OnAdRefreshButtonClicked);
        crystalRefreshButton.onClick.RemoveListener(OnCrystalRefreshButtonClicked);
    }
}
