/*
 * A shop card that sets up its labels, sprites and cost for one purchasable item, sells that item
 * for coins, crystals or loot, and grants the matching rewards. Setup starts either in OnEnable,
 * when initializeOnStart is set, or from InitializeFromData or InitializeDailyCard. After setup,
 * RefreshCard re-reads purchase counts from PlayerDataManager and redraws the remaining-count and
 * cost labels. In-game purchases run TryToBuy, then the purchase menu, then PurchaseCallback,
 * which pays first and then records the count and grants rewards. Store purchases run
 * OnIAPPurchaseComplete, then login verification, then server validation, then OnValidateCallback.
 * Chest cards with hasFreeChest also run a once-per-second countdown that can make the next
 * purchase free.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Google2u;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.U2D;

/// <summary>
/// Subclass of ButtonBehaviour; one component serves main-shop cards (initializeOnStart set) and
/// event or daily cards (data pushed in by InitializeFromData or InitializeDailyCard), and many
/// methods branch on that flag.
/// </summary>
public class Purchasable : ButtonBehaviour
{
    #region Inspector Properties

    /// <summary>
    /// Besides starting setup in OnEnable, this flag picks where costs and amounts come from
    /// (GameSettings versus pushed-in data) and whether analytics labels say "mainShop" or
    /// "eventShop".
    /// </summary>
    public bool initializeOnStart;

    #region Data and Assets
    [Header("Data & Assets")]
    [SerializeField]
    public PurchaseType purchaseType;
    public Currency currency;
    [HideInInspector]
    public Loot lootCurrency = new Loot();
    [HideInInspector]
    [SerializeField]
    public List<int> costList;
    [HideInInspector]
    [SerializeField]
    public string IAPCost;
    [HideInInspector]
    [SerializeField]
    public int itemsPurchased;
    [HideInInspector]
    [SerializeField]
    public int totalItems = 0;
    [SerializeField]
    public PurchaseLimit purchaseLimit;

    [SerializeField]
    protected SpriteAtlas cardsAtlas;
    [SerializeField]
    protected SpriteAtlas lootAtlas;
    [SerializeField]
    protected SpriteAtlas chestsAtlas;
    [SerializeField]
    protected SpriteAtlas iapAtlas;
    [SerializeField]
    protected SpriteAtlas shopAtlas;
    [SerializeField]
    protected Sprite hexCoinSprite;
    [SerializeField]
    protected Sprite hexCrystalSprite;
    #endregion

    #region General Elements
    [Header("General Elements")]
    public Rarity rarity;
    [SerializeField]
    protected Text headerLabel;
    [SerializeField]
    protected Image itemImage;
    [SerializeField]
    public Text contentLabel;
    [SerializeField]
    protected Image currencyIcon;
    [SerializeField]
    protected Text costLabel;
    [SerializeField]
    protected Text quantityLabel;
    #endregion

    #region Hero
    [Header("Hero Elements")]
    [HideInInspector]
    public string heroName = "";
    [SerializeField]
    protected GameObject levelBarGroup;
    [SerializeField]
    protected Text levelBarLabel;
    [SerializeField]
    protected Image levelBarFill;
    [SerializeField]
    protected Image levelBar;
    [SerializeField]
    protected GameObject barFlash;
    [SerializeField]
    protected GameObject levelUpArrow;
    #endregion

    #region Loot
    [Header("Loot Elements")]
    [HideInInspector]
    public Loot loot;
    [HideInInspector]
    public int lootQuantity = 1;
    #endregion

    #region IAPElements
    [Header("IAP")]
    public int inAppItemIndex = 0;
    /// <summary>
    /// Amount of coins or crystals shown on cards that are not set up on start; main-shop cards
    /// show the GameSettings amount instead.
    /// </summary>
    public int consumableCount = 0;
    #endregion

    #region EventItemIndex
    [Header("Event Item Index")]
    [SerializeField]
    private int eventItemIndex;
    #endregion

    #region FreeChestLabel
    [Header("Free Chest Label")]
    [SerializeField]
    private bool hasFreeChest;
    [SerializeField]
    private Text freeChestLabel;
    #endregion

    /// <summary>
    /// Built once per coroutine start and reused on every loop pass, so no new wait object is made
    /// each second.
    /// </summary>
    WaitForSeconds oneSecondDelay;

    /// <summary>
    /// Time of the last free-chest claim, loaded from player data and reset by ResetFreeChest;
    /// elapsed time is measured from here.
    /// </summary>
    System.DateTime lastEvent;
    /// <summary>
    /// True once the wait has passed; while true the coroutine stops re-checking, and TryToBuy
    /// grants the chest at no cost.
    /// </summary>
    bool freeChestClaimabled;
    TimeSpan timeRequiredForFreeChest;

    /// <summary>
    /// Filled with Days, Hours, Minutes and Seconds; for example 1 day, 2 h, 5 m, 9 s gives "1d 02h
    /// 05m 09s".
    /// </summary>
    const string fullTimeFormat = "{0}d {1}h {2}m {3}s";
    /// <summary>
    /// Used when under a day remains, for example "20h 39m 55s".
    /// </summary>
    const string shortTimeFormat = "{0}h {1}m {2}s";
    /// <summary>
    /// Pads each part to two digits, so 5 becomes "05".
    /// </summary>
    const string digitFormat = "00";
    #endregion

    #region Private Properties

    /// <summary>
    /// Only InitializeDailyCard assigns this; on other cards RefreshCard and PurchaseCallback pass
    /// the enum's default value to the daily counters.
    /// </summary>
    DailyShopType shopType;

    /// <summary>
    /// Held here because AccountVerified receives only a bool, so the product must survive the
    /// asynchronous login check until it is validated.
    /// </summary>
    Product productToValidate;

    #endregion

    #region Initialization

    /// <summary>
    /// Copies the data onto the card, then builds one price per purchasable item; for example,
    /// totalItems 3 with cost 50 gives [50, 50, 50]. Initialize then draws the card for its
    /// purchase type.
    /// </summary>
    public void InitializeFromData(PurchasableData pd, int index)
    {
        eventItemIndex = index;

        purchaseType = pd.purchaseType;
        heroName = pd.heroName.ToString();
        loot = pd.loot;
        lootQuantity = pd.lootQuantity;
        rarity = pd.rarity;
        purchaseLimit = pd.purchaseLimit;
        totalItems = pd.totalItems;
        currency = pd.currency;
        lootCurrency = pd.lootCurrency;
        consumableCount = pd.consumableCount;

        // For coin and crystal cards the graphic enum is cast to an int, which then indexes
        // GameSettings arrays and the atlas sprite name.
        if (purchaseType == PurchaseType.Coin)
        {
            inAppItemIndex = ((int)pd.hexCoinGraphic);
        }

        if (purchaseType == PurchaseType.Crystal)
        {
            inAppItemIndex = ((int)pd.hexCrystalGraphic);
        }

        // Ensures the list built below has at least one entry, which latestItemCost and
        // InitializeHexCoin read at index 0.
        if (totalItems < 1)
            totalItems = 1;

        // For Infinite limits the loop below adds 9999999 copies of the same price.
        if (purchaseLimit == PurchaseLimit.Infinite)
            totalItems = 9999999;

        List<int> costs = new List<int>();

        for (int i = 0; i < totalItems; ++i)
            costs.Add(pd.cost);

        costList = costs;

        Initialize();
    }

    /// <summary>
    /// Runs on every enable; when the game manager is not ready yet, Initialize is retried once 0.1
    /// s later by name, so renaming Initialize breaks this retry.
    /// </summary>
    void OnEnable()
    {
        if (initializeOnStart)
        {
            if (GameManager.Instance)
            {
                Initialize();
            }
            else
            {
                Invoke("Initialize", 0.1f);
            }
        }

        // Each enable adds one handler and OnDisable removes it, so the subscriptions stay
        // balanced across enable cycles.
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    void OnDestroy()
    {
        // Removing a handler that is already gone does nothing for a C# event, so unsubscribing
        // again after OnDisable is harmless.
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    /// <summary>
    /// Updates the purchasables data based on player action. This ensures that no purchaseables are improperly displayed until the state is refreshed.
    /// </summary>
    /// <param name="action">Action.</param>
    /// <param name="param">Parameter.</param>
    void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        // Only reward claims trigger a refresh; every other action is ignored.
        switch (action)
        {
            case PlayerAction.OnClaimRewards:
                RefreshCard();
                break;
        }
    }

    /// <summary>
    /// Dispatches on purchaseType; an unlisted type gets no setup beyond hiding the level-up arrow.
    /// The free-chest countdown starts after the card is drawn, and a new coroutine starts on every
    /// call.
    /// </summary>
    void Initialize()
    {
        if (levelUpArrow)
            levelUpArrow.SetActive(false);

        switch (purchaseType)
        {
            case PurchaseType.Chest:
                InitializeChest();
                break;
            case PurchaseType.Coin:
                InitializeHexCoin();
                break;
            case PurchaseType.Crystal:
                InitializeHexCrystal();
                break;
            case PurchaseType.Hero:
                InitializeHeroCard();
                break;
            case PurchaseType.Loot:
                InitializeLoot();
                break;
        }

        if (hasFreeChest)
        {
            StartCoroutine(FreeChestRoutine());
        }
    }

    /// <summary>
    /// Used by the daily shop; it sets shopType, which later keys GetDailyCardsPurchased and
    /// SaveDailyCardPurchased. The loot name must match a Loot enum member, or Enum.Parse throws
    /// ArgumentException.
    /// </summary>
    public void InitializeDailyCard(Rarity _rarity, string _itemName, int _totalItems, List<int> _costList, Currency _currency, DailyShopType _shopType)
    {
        rarity = _rarity;
        totalItems = _totalItems;
        costList = _costList;
        currency = _currency;
        shopType = _shopType;

        switch (shopType)
        {
            case DailyShopType.Hero:
                heroName = _itemName;
                itemImage.sprite = cardsAtlas.GetSprite(heroName);
                contentLabel.gameObject.SetActive(false);
                break;
            case DailyShopType.Loot:
                loot = (Loot)System.Enum.Parse(typeof(Loot), _itemName);
                itemImage.sprite = lootAtlas.GetSprite(_itemName);
                contentLabel.text = LootDataUtility.Instance.GetLootDisplayName(loot);
                contentLabel.gameObject.SetActive(true);
                break;
        }

        InitializeCurrencyIcon();
        InitializeRarityLabel();
        InitializeQuantityLabel();
        RefreshCard();
    }

    /// <summary>
    /// The sprite is looked up by hero name. The closing RefreshCard draws the level bar, because
    /// that step depends on purchaseType being Hero.
    /// </summary>
    public void InitializeHeroCard()
    {
        itemImage.sprite = cardsAtlas.GetSprite(heroName);
        contentLabel.gameObject.SetActive(false);
        InitializeCurrencyIcon();
        InitializeRarityLabel();
        InitializeQuantityLabel();
        RefreshCard();
    }

    /// <summary>
    /// Content reads as the loot's display name followed by the quantity, for example "&lt;name&gt;
    /// x 3".
    /// </summary>
    public void InitializeLoot()
    {
        itemImage.sprite = lootAtlas.GetSprite(loot.ToString());
        levelBarGroup.gameObject.SetActive(false);
        InitializeCurrencyIcon();
        InitializeRarityLabel();
        InitializeQuantityLabel();
        contentLabel.text = string.Format("{0} x {1}", LootDataUtility.Instance.GetLootDisplayName(loot), lootQuantity.ToString());
        contentLabel.gameObject.SetActive(true);
        RefreshCard();
    }

    /// <summary>
    /// Rarity picks cost, per-rarity reward counts and sprite; a rarity outside the four cases
    /// leaves cost 0 and no rewards.
    /// </summary>
    void InitializeChest()
    {
        int cost = 0;
        List<int> rewardAmount = new List<int>();

        switch (rarity)
        {
            case Rarity.COMMON:
                cost = GameSettings.commonChestCost;
                rewardAmount = GameSettings.commonChestRewards;
                itemImage.sprite = chestsAtlas.GetSprite("CommonChest");
                break;
            case Rarity.RARE:
                cost = GameSettings.rareChestCost;
                rewardAmount = GameSettings.rareChestRewards;
                itemImage.sprite = chestsAtlas.GetSprite("RareChest");
                break;
            case Rarity.EPIC:
                cost = GameSettings.epicChestCost;
                rewardAmount = GameSettings.epicChestRewards;
                itemImage.sprite = chestsAtlas.GetSprite("EpicChest");
                break;
            case Rarity.LEGENDARY:
                cost = GameSettings.legendaryChestCost;
                rewardAmount = GameSettings.legendaryChestRewards;
                itemImage.sprite = chestsAtlas.GetSprite("LegendaryChest");
                break;
        }

        // Main-shop chests get a single-price list from GameSettings; other chests keep the list
        // that InitializeFromData built.
        if (initializeOnStart)
        {
            costList = new List<int>();
            costList.Add(cost);
        }

        // Written after costList is set, because latestItemCost reads it.
        if (costLabel)
            costLabel.text = latestItemCost.ToString();

        InitializeCurrencyIcon();
        InitializeRarityLabel();
        InitializeQuantityLabel();

        string buyToUnlock = UIDB.Instance.GetRow(UIDB.rowIds.BuyToUnlock).GetStringDataByIndex(GameManager.language) + "\n";

        // Reward index 0 to 3 maps to Common to Legendary, and zero counts are skipped; for
        // example [5, 0, 2, 0] appends "5 Common" and "2 Epic" lines under the localized heading.
        for (int i = 0; i < rewardAmount.Count; i++)
        {
            if (rewardAmount[i] != 0)
            {
                string medalRarity = string.Empty;

                switch (i)
                {
                    case 0:
                        medalRarity = UIDB.Instance.GetRow(UIDB.rowIds.Common).GetStringDataByIndex(GameManager.language);
                        break;
                    case 1:
                        medalRarity = UIDB.Instance.GetRow(UIDB.rowIds.Rare).GetStringDataByIndex(GameManager.language);
                        break;
                    case 2:
                        medalRarity = UIDB.Instance.GetRow(UIDB.rowIds.Epic).GetStringDataByIndex(GameManager.language);
                        break;
                    case 3:
                        medalRarity = UIDB.Instance.GetRow(UIDB.rowIds.Legendary).GetStringDataByIndex(GameManager.language);
                        break;
                }

                buyToUnlock += string.Format("{0} {1}\n", rewardAmount[i], medalRarity);
            }
        }

        contentLabel.text = buyToUnlock;
        contentLabel.gameObject.SetActive(true);

        levelBarGroup.gameObject.SetActive(false);
        RefreshCard();
    }

    /// <summary>
    /// Main-shop coin cards take their price from GameSettings.coinShopCosts only when the limit is
    /// Infinite; otherwise the list stays empty. costList[0] is read below, so the list needs an
    /// entry by then.
    /// </summary>
    void InitializeHexCoin()
    {
        if (initializeOnStart)
        {
            costList = new List<int>();
            if (purchaseLimit == PurchaseLimit.Infinite)
            {
                costList.Add(GameSettings.coinShopCosts[inAppItemIndex]);
            }
        }

        if (costLabel)
            costLabel.text = (costList[0].ToString());

        InitializeCurrencyIcon();
        InitializeQuantityLabel();

        // Main-shop cards show the GameSettings amount for this index; other cards show
        // consumableCount, for example "+500 " followed by the localized coin name.
        if (initializeOnStart)
        {
            contentLabel.text = string.Format("+{0} {1}", GameSettings.coinShopAmount[inAppItemIndex], UIDB.Instance.GetRow(UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language));
        }
        else
        {
            contentLabel.text = string.Format("+{0} {1}", consumableCount, UIDB.Instance.GetRow(UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language));
        }

        // Only indexes 0 to 2 have a localized header; any other index leaves the header text as
        // it was.
        switch (inAppItemIndex)
        {
            case 0:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCoin0).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 1:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCoin1).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 2:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCoin2).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
        }

        itemImage.sprite = iapAtlas.GetSprite("Coin" + inAppItemIndex);

        contentLabel.gameObject.SetActive(true);
        levelBarGroup.gameObject.SetActive(false);
        RefreshCard();
    }

    /// <summary>
    /// The cost label is set here only for cards not set up on start. RefreshCard skips the cost
    /// label for Crystal cards, so main-shop crystal cards never have it written by this class.
    /// </summary>
    void InitializeHexCrystal()
    {
        if (!initializeOnStart)
            if (costLabel)
                costLabel.text = (costList[0].ToString());

        InitializeCurrencyIcon();
        InitializeQuantityLabel();

        if (initializeOnStart)
        {
            contentLabel.text = string.Format("+{0} {1}", GameSettings.crystalShopAmount[inAppItemIndex], UIDB.Instance.GetRow(UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language));
        }
        else
        {
            contentLabel.text = string.Format("+{0} {1}", consumableCount, UIDB.Instance.GetRow(UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language));
        }

        // Crystal cards support header indexes 0 to 5, twice as many as coin cards.
        switch (inAppItemIndex)
        {
            case 0:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCrystal0).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 1:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCrystal1).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 2:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCrystal2).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 3:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCrystal3).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 4:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCrystal4).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case 5:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InAppCrystal5).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
        }

        itemImage.sprite = iapAtlas.GetSprite("Crystal" + inAppItemIndex);

        contentLabel.gameObject.SetActive(true);
        levelBarGroup.gameObject.SetActive(false);
        RefreshCard();
    }

    /// <summary>
    /// Overwrites headerLabel, so it must run after anything else that writes the header; a rarity
    /// outside the four cases leaves the header unchanged.
    /// </summary>
    void InitializeRarityLabel()
    {
        switch (rarity)
        {
            case Rarity.COMMON:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Common).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case Rarity.RARE:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Rare).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case Rarity.EPIC:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Epic).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case Rarity.LEGENDARY:
                headerLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Legendary).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
        }
    }

    /// <summary>
    /// CASH cards hide the icon, since a store price needs no in-game currency icon.
    /// </summary>
    void InitializeCurrencyIcon()
    {
        switch (currency)
        {
            case Currency.HEXCOIN:
                currencyIcon.gameObject.SetActive(true);
                currencyIcon.sprite = hexCoinSprite;
                break;
            case Currency.HEXCRYSTAL:
                currencyIcon.gameObject.SetActive(true);
                currencyIcon.sprite = hexCrystalSprite;
                break;
            case Currency.LOOT:
                currencyIcon.gameObject.SetActive(true);
                currencyIcon.sprite = lootAtlas.GetSprite(lootCurrency.ToString());
                break;
            case Currency.CASH:
                currencyIcon.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The localized row is a format string; Promo shows it filled with 1. Daily and EventLimited
    /// are left for RefreshCard, which writes the live remaining count.
    /// </summary>
    void InitializeQuantityLabel()
    {
        switch (purchaseLimit)
        {
            case PurchaseLimit.Promo:
                quantityLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.ItemsLeft).GetStringDataByIndex(GameManager.language), 1);
                break;
            case PurchaseLimit.Daily:
            case PurchaseLimit.EventLimited:
                break;
            case PurchaseLimit.Infinite:
                quantityLabel.text = String.Empty;
                break;
        }
    }

    /// <summary>
    /// Re-reads the purchase count, then redraws the remaining count and cost. For example,
    /// totalItems 5 with 2 bought shows 3 left; once sold out, latestItemCost returns 0 and the
    /// cost shows "-".
    /// </summary>
    public void RefreshCard()
    {
        switch (purchaseLimit)
        {
            case PurchaseLimit.Daily:
                itemsPurchased = PlayerDataManager.Instance.GetDailyCardsPurchased(rarity, shopType);
                break;
            case PurchaseLimit.EventLimited:
                itemsPurchased = PlayerDataManager.Instance.GetEventItemsPurchased(eventItemIndex);
                break;
            case PurchaseLimit.Infinite:
            case PurchaseLimit.Promo:
                break;
            // Reached only by PurchaseLimit values not listed above; the labels below are still
            // drawn.
            default:
                Debug.LogWarning("No such purchase limit type");
                break;
        }

        if (!(purchaseLimit == PurchaseLimit.Infinite || purchaseLimit == PurchaseLimit.Promo))
        {
            string itemsLBL = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.ItemsLeft).GetStringDataByIndex(GameManager.language), totalItems - itemsPurchased);
            quantityLabel.text = itemsLBL;

            if (latestItemCost == 0 && costLabel)
                costLabel.text = "-";
            else
            if (costLabel)
                costLabel.text = latestItemCost.ToString();
        }
        else if (costLabel && purchaseType != PurchaseType.Crystal)
        {
            if (!initializeOnStart)
            {
                costLabel.text = latestItemCost.ToString();
            }
        }

        if (purchaseType == PurchaseType.Hero)
        {
            // SetLevelProgress must run first, because SetupLevelBar reads the fill amount it
            // sets.
            SetLevelProgress();
            SetupLevelBar();
        }
    }

    /// <summary>
    /// Locked heroes show the "UnlockBar" sprite and unlocked heroes show "LevelBar"; a full bar
    /// (fill of 1) turns on the flash and level-up arrow.
    /// </summary>
    void SetupLevelBar()
    {
        levelBarGroup.gameObject.SetActive(true);

        if (CharacterDataManager.Instance.IsUnlocked(heroName))
        {
            levelBar.sprite = shopAtlas.GetSprite("LevelBar");
        }
        else
        {
            levelBar.sprite = shopAtlas.GetSprite("UnlockBar");
        }

        if (levelBarFill.fillAmount >= 1.0f)
        {
            barFlash.SetActive(true);
            levelUpArrow.SetActive(true);
        }
        else
        {
            barFlash.SetActive(false);
            levelUpArrow.SetActive(false);
        }
    }

    #endregion

    #region Purchase Functions

    /// <summary>
    /// Entry point from the button. Limited cards stop with a prompt once purchases equal the
    /// total. A claimable free chest skips the purchase menu; every other purchase opens the menu,
    /// which later calls PurchaseCallback with quantity, cost and consumable amount.
    /// </summary>
    public void TryToBuy()
    {
        if (purchaseLimit != PurchaseLimit.Infinite && itemsPurchased == totalItems)
        {
            Debug.Log("No more items to buy");
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoItems).GetStringDataByIndex(GameManager.language),
                null, null, PopUpColor.TEAL, ButtonOption.SINGLE, null), false);
            
            return;
        }
        if (purchaseType == PurchaseType.Chest && hasFreeChest && freeChestClaimabled)
        {
            // A cost of 0 deducts nothing; ResetFreeChest then stores the claim time and restarts
            // the countdown.
            PurchaseCallback(0, 0, 0);
            ResetFreeChest();
        }
        else
        {
            PurchaseMenuManager.Instance.InitializePurchaseMenu(this, PurchaseCallback);
        }
    }

    /// <summary>
    /// Order matters: payment is taken first, and insufficient funds return before any count is
    /// recorded or reward granted. CASH and unknown currencies only log and fall through, so the
    /// steps below still run.
    /// </summary>
    void PurchaseCallback(int _quantity, int _cost, int _consumableQuantity)
    {
        switch (currency)
        {
            case Currency.HEXCOIN:
                if (PlayerDataManager.Instance.GetPlayerGold() >= _cost)
                    PlayerDataManager.Instance.SavePlayerGold(-_cost, false);
                else
                {
                    Debug.Log("Insufficient Hex Coins");
                    GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCoin).GetStringDataByIndex(GameManager.language),
                        null, "HexCoin", PopUpColor.PURPLE, ButtonOption.SINGLE, null), true);

                    return;
                }
                break;
            case Currency.HEXCRYSTAL:
                if (PlayerDataManager.Instance.GetPlayerCrystal() >= _cost)
                    PlayerDataManager.Instance.SavePlayerCrystal(-_cost, false);
                else
                {
                    Debug.Log("Insufficient Hex Crystals");
                    GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCrystal).GetStringDataByIndex(GameManager.language),
                        null, "HexCrystal", PopUpColor.PURPLE, ButtonOption.SINGLE, null));

                    return;
                }
                break;
            case Currency.LOOT:
                if (LootDataManager.Instance.GetLootQuantity(lootCurrency) >= _cost)
                    LootDataManager.Instance.SaveNewLootData(lootCurrency, -_cost);
                else
                {
                    Debug.Log("Insufficient Loot");
                    GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoLoot).GetStringDataByIndex(GameManager.language),
                        null, null, PopUpColor.PURPLE, ButtonOption.SINGLE, null));

                    return;
                }
                break;
            case Currency.CASH:
                Debug.LogError("CALL THE APP STORE WE HAVE A SALE");
                break;
            default:
                Debug.LogError("Invalid Currency");
                break;
        }

        // Reports the purchase to analytics, with a main-shop or event-shop label plus a detail
        // such as rarity, "option1" or the item name.
        if (initializeOnStart)
        {
            switch (purchaseType)
            {
                case PurchaseType.Chest:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "mainShopChest", rarity.ToString());
                    break;
                case PurchaseType.Coin:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "mainShopCoin", "option" + inAppItemIndex);
                    break;
                case PurchaseType.Crystal:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "mainShopCrystal", "option" + inAppItemIndex);
                    break;
                case PurchaseType.Loot:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "mainShopLoot", loot.ToString());
                    break;
                case PurchaseType.Hero:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "mainShopHero", heroName);
                    break;
            }
        }
        else
        {
            switch (purchaseType)
            {
                case PurchaseType.Chest:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "eventShopChest", rarity.ToString());
                    break;
                case PurchaseType.Coin:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "eventShopCoin", "option" + inAppItemIndex);
                    break;
                case PurchaseType.Crystal:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "eventShopCrystal", "option" + inAppItemIndex);
                    break;
                case PurchaseType.Loot:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "eventShopLoot", loot.ToString());
                    break;
                case PurchaseType.Hero:
                    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPurchaseItem, "eventShopHero", heroName);
                    break;
            }
        }

        // Grants rewards per type. Daily counts are saved only for Hero and Loot; event counts are
        // saved for every type when the limit is EventLimited.
        List<Reward> rewards = new List<Reward>();
        switch (purchaseType)
        {
            case PurchaseType.Hero:
                if (purchaseLimit == PurchaseLimit.Daily)
                    PlayerDataManager.Instance.SaveDailyCardPurchased(rarity, _quantity, Operation.Addition, shopType);
                else if (purchaseLimit == PurchaseLimit.EventLimited)
                    PlayerDataManager.Instance.SaveEventItemsPurchased(eventItemIndex, _quantity);

                // heroName must match a CharacterNameDB.rowIds member, or Enum.Parse throws
                // ArgumentException.
                CharacterNameDB.rowIds _heroName = (CharacterNameDB.rowIds)Enum.Parse(typeof(CharacterNameDB.rowIds), heroName);
                // The is-new flag is computed before InitializeAndSaveRewards saves the reward, so
                // it reflects whether the player owned the hero before this purchase.
                rewards.Add(new Reward(_heroName, _quantity, !CharacterDataManager.Instance.HasCharacter(_heroName.ToString())));

                RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);
                RewardManager.Instance.ShowRewardMenu(true, false, false);
                // Runs after the count is saved, so the remaining count and next price reflect
                // this purchase.
                RefreshCard();
                break;
            case PurchaseType.Loot:
                if (purchaseLimit == PurchaseLimit.Daily)
                    PlayerDataManager.Instance.SaveDailyCardPurchased(rarity, _quantity, Operation.Addition, shopType);
                else if (purchaseLimit == PurchaseLimit.EventLimited)
                    PlayerDataManager.Instance.SaveEventItemsPurchased(eventItemIndex, _quantity);

                rewards.Add(new Reward(loot, _quantity, !LootDataManager.Instance.HasLoot(loot)));

                RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);
                RewardManager.Instance.ShowRewardMenu(true, false, false);
                RefreshCard();
                break;
            case PurchaseType.Chest:
                if (purchaseLimit == PurchaseLimit.EventLimited)
                    PlayerDataManager.Instance.SaveEventItemsPurchased(eventItemIndex, _quantity);

                // Chest rewards are generated from the chest rarity and saved with that rarity,
                // unlike the other types, which pass COMMON.
                List<Reward> chestRewards = RewardManager.Instance.GenerateChestReward(rarity);
                PlayerDataManager.Instance.SaveChestsPurchased();
                RewardManager.Instance.InitializeAndSaveRewards(chestRewards, rarity, false);
                RewardManager.Instance.ShowRewardMenu(true, false, false);
                RefreshCard();
                break;
            case PurchaseType.Coin:
                if (purchaseLimit == PurchaseLimit.EventLimited)
                    PlayerDataManager.Instance.SaveEventItemsPurchased(eventItemIndex, _quantity);

                // Coin and crystal rewards use the consumable quantity from the menu, not the
                // purchase quantity.
                rewards.Add(new Reward(RewardType.COIN, _consumableQuantity));
                RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);
                RewardManager.Instance.ShowRewardMenu(true, false, false);
                RefreshCard();
                break;
            case PurchaseType.Crystal:
                if (purchaseLimit == PurchaseLimit.EventLimited)
                    PlayerDataManager.Instance.SaveEventItemsPurchased(eventItemIndex, _quantity);

                rewards.Add(new Reward(RewardType.CRYSTAL, _consumableQuantity));
                RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);
                RewardManager.Instance.ShowRewardMenu(true, false, false);
                RefreshCard();
                break;
        }
    }


    //for in-app purhcase
    public void ShowBusyScreen()
    {
        BusyScreen.Instance.Show();
    }

    /// <summary>
    /// Only a product whose id matches the IAPButton on this GameObject continues to login
    /// verification; a mismatch only logs.
    /// </summary>
    public void OnIAPPurchaseComplete(Product product)
    {
        productToValidate = product;

        Debug.Log("Handling purchase from IAPButton");

        if (product.definition.id == GetComponent<IAPButton>().productId)
        {
            KTPlayManager.Instance.VerifyLogin(AccountVerified);
        }
        else
        {
            Debug.Log(string.Format("Product ID not matched on {0}. Product Definition: {1} - Button Product ID: {2}", this.name, product.definition.id, GetComponent<IAPButton>().productId));
        }
    }

    /// <summary>
    /// Validates the product stored by OnIAPPurchaseComplete against this button's product id, and
    /// hands the outcome to OnValidateCallback.
    /// </summary>
    void AccountVerified(bool result)
    {
        PurchaseValidator.Instance.ValidateProduct(productToValidate, GetComponent<IAPButton>().productId, OnValidateCallback);
    }

    public void OnIAPPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        BusyScreen.Instance.Hide();

        // Matches the failure reason by its enum name; a user cancel closes silently, and any
        // other reason is shown raw as the prompt text.
        if (!reason.ToString().Contains("UserCancelled"))
        {
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                reason.ToString(),
                null, null, PopUpColor.RED, ButtonOption.SINGLE, null));
        }
    }

    /// <summary>
    /// On a valid purchase, hides the busy screen, refreshes the card, plays a sound, shows the
    /// delivery prompt, reports a mailbox fill and requests mail. Promo cards also ask the server
    /// to disable the offer.
    /// </summary>
    void OnValidateCallback(bool isValid)
    {
        if (isValid)
        {
            BusyScreen.Instance.Hide();
            RefreshCard();

            AudioManager.Instance.Play("event:/UI/Doorbell", 0f, default(Vector3));
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language),
                UIDB.Instance.GetRow(UIDB.rowIds.Delivery).GetStringDataByIndex(GameManager.language),
                null, "Delivery", PopUpColor.VIOLET, ButtonOption.SINGLE, null));

            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnMailboxFilled);
            MailboxManager.Instance.RequestMail();

            if (purchaseLimit.Equals(PurchaseLimit.Promo))
                DisableSpecialOffer();
        }
    }

    /// <summary>
    /// Calls a PlayFab CloudScript function by name. On success the game config is fetched again so
    /// the offer state is reloaded; on failure only a warning is logged.
    /// </summary>
    void DisableSpecialOffer()
    {
        PlayFabClientAPI.ExecuteCloudScript(
            new ExecuteCloudScriptRequest
            {
                FunctionName = "DisableSpecialOffer"
            },
            delegate (ExecuteCloudScriptResult obj)
            {
                GameConfig.Instance.GetGameConfig();
                Debug.Log(obj.FunctionResult);
            },
            delegate (PlayFabError obj)
            {
                Debug.LogWarning("Could not disable promo");
            });
    }
    #endregion

    #region Ease of use functions
    /// <summary>
    /// Static, so other classes can call it without a card. It hides the busy screen, shows the
    /// message, and closes the menu named "PurchaseMenu".
    /// </summary>
    public static void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
            message,
            null, null, PopUpColor.RED, ButtonOption.SINGLE, null));

        MenuEventManager.Instance.HideMenu("PurchaseMenu", false);
    }

    /// <summary>
    /// Price of the next purchase. Infinite uses the first entry, or 0 if the list is empty.
    /// EventLimited uses the first entry. Other limits use the entry at itemsPurchased; for
    /// example, [10, 20, 30] with 1 bought gives 20, and with 3 bought gives 0.
    /// </summary>
    public int latestItemCost
    {
        get
        {
            int _itemCost = 0;

            switch (purchaseLimit)
            {
                case PurchaseLimit.Infinite:
                    if (costList.Count > 0)
                    {
                        _itemCost = costList[0];
                    }
                    break;
                case PurchaseLimit.EventLimited:
                    _itemCost = costList[0];
                    break;
                default:
                    if (itemsPurchased < totalItems)
                        _itemCost = costList[itemsPurchased];
                    else
                        _itemCost = 0;
                    break;
            }
            return _itemCost;
        }
    }
    #endregion

    #region LevelBar Functions
    /// <summary>
    /// The denominator is the unlock cost for locked heroes, the medal cost at max progress, or the
    /// cards needed for the next level. For example, 12 cards of 20 shows "12/20" with fill 0.6;
    /// counts above the cost clamp the fill to 1.
    /// </summary>
    public void SetLevelProgress()
    {
        float _currentLevelCardCost = 0;

        if (CharacterDataManager.Instance.IsUnlocked(heroName))
        {
            if (CharacterDataUtility.Instance.isMaxedProgress(heroName))
            {
                _currentLevelCardCost = GameSettings.cardsToMedalCost;
            }
            else
                _currentLevelCardCost = CharacterDataUtility.Instance.GetCardQuantityToLevel(CharacterDataManager.Instance.GetCharacterLevel(heroName) + 1);
        }
        else
        {
            _currentLevelCardCost = CharacterDataUtility.Instance.GetCardQuantityToUnlock(heroName);
        }
        float _heroCardAmount = CharacterDataManager.Instance.GetCharacterQuantity(heroName);
        levelBarLabel.text = string.Format("{0}/{1}", _heroCardAmount, _currentLevelCardCost);
        levelBarFill.fillAmount = Mathf.Clamp(_heroCardAmount / _currentLevelCardCost, 0, 1);
    }
    #endregion

    #region Free Chest Functions
    /// <summary>
    /// Unity stops this loop when the GameObject is deactivated. While the chest is not claimable
    /// it re-checks once per second; once it is claimable the checks pause until ResetFreeChest
    /// clears the flag.
    /// </summary>
    IEnumerator FreeChestRoutine()
    {
        oneSecondDelay = new WaitForSeconds(1f);

        timeRequiredForFreeChest = GetRequiredTimeForFreeChest();
        lastEvent = PlayerDataManager.Instance.GetLastFreeChestEvent(rarity);
        CheckFreeChestTime();

        while (true)
        {
            if(!freeChestClaimabled)
            {
                CheckFreeChestTime();
            }

            yield return oneSecondDelay;
        }
    }

    /// <summary>
    /// Compares total seconds; rarities with a MaxValue wait never become claimable.
    /// </summary>
    void CheckFreeChestTime()
    {
        if (TotalElapsedFreeChestTime.TotalSeconds >= timeRequiredForFreeChest.TotalSeconds)
            UpdateChestState(true);
        else
            UpdateChestState(false);
    }

    /// <summary>
    /// The localized rows contain literal backslash-n sequences, which are turned into real line
    /// breaks.
    /// </summary>
    void UpdateChestState(bool state)
    {
        freeChestClaimabled = state;

        if (state)
        {
            freeChestLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.ClaimFreeChest).GetStringDataByIndex(GameManager.language);
            freeChestLabel.text = freeChestLabel.text.Replace("\\n", Environment.NewLine);
        }
        else
        {
            // For example, a 1-day wait with 3h 20m 5s elapsed leaves 20h 39m 55s; the day-based
            // format is used only when at least one whole day remains.
            TimeSpan _requiredTimeForFreeChest = timeRequiredForFreeChest.Subtract(TotalElapsedFreeChestTime);

            string convertedString;
            if (_requiredTimeForFreeChest.Days > 0)
            {
                convertedString = string.Format(fullTimeFormat, _requiredTimeForFreeChest.Days.ToString("0"), _requiredTimeForFreeChest.Hours.ToString(digitFormat), _requiredTimeForFreeChest.Minutes.ToString(digitFormat), _requiredTimeForFreeChest.Seconds.ToString(digitFormat));
            }
            else
            {
                convertedString = string.Format(shortTimeFormat, _requiredTimeForFreeChest.Hours.ToString(digitFormat), _requiredTimeForFreeChest.Minutes.ToString(digitFormat), _requiredTimeForFreeChest.Seconds.ToString(digitFormat));
            }
            
            freeChestLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.FreeChestTimer).GetStringDataByIndex(GameManager.language), convertedString);
            freeChestLabel.text = freeChestLabel.text.Replace("\\n", Environment.NewLine);
        }
    }

    /// <summary>
    /// Rare waits 1 day, Epic 3 days and Legendary 7 days; every other rarity gets
    /// TimeSpan.MaxValue, so its chest is never free.
    /// </summary>
    TimeSpan GetRequiredTimeForFreeChest()
    {
        switch (rarity)
        {
            case Rarity.RARE:
                return new TimeSpan(1, 0, 0, 0);
            case Rarity.EPIC:
                return new TimeSpan(3, 0, 0, 0);
            case Rarity.LEGENDARY:
                return new TimeSpan(7, 0, 0, 0);
            default:
                return TimeSpan.MaxValue;
        }
    }

    /// <summary>
    /// Measured with UnbiasedTime rather than DateTime.Now, and read fresh on every check.
    /// </summary>
    TimeSpan TotalElapsedFreeChestTime
    {
        get
        {
            return UnbiasedTime.Instance.Now() - lastEvent;
        }
    }

    /// <summary>
    /// Saves the claim time per rarity so the countdown continues across sessions, then switches
    /// the label back to the timer.
    /// </summary>
    void ResetFreeChest()
    {
        lastEvent = UnbiasedTime.Instance.Now();
        PlayerDataManager.Instance.SaveFreeChestEvent(rarity, lastEvent);
        UpdateChestState(false);
    }
    #endregion
}
