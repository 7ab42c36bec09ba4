/*
 * Drives a single purchase dialog for five kinds of shop item: hero cards, loot, chests, coins and
 * crystals. A caller passes a Purchasable and a callback to InitializePurchaseMenu, which stores
 * them and renders the visuals, cost and bulk counter for that kind. The bulk counter changes
 * purchaseQuantity and recomputes finalCost and the hero progress preview. It is driven by taps,
 * or by a held button polled each frame in Update. Purchase checks the player's balance in the
 * item's currency, then locks input, hands quantity, cost and granted amount to the callback, and
 * hides the menu.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class PurchaseMenuManager : MonoBehaviour {

	//
	//
	// <----------------------------- V A R I A B L E S ------------------------------>
	//
	//

	private static PurchaseMenuManager _instance;
	public static PurchaseMenuManager Instance {
		get { return _instance; }
	}

	// Caching
	private Purchasable p;
	/// <summary>
	/// Number of items picked in the bulk counter; reset to 1 on every render and stepped by one
	/// inside [1, itemsLeft] by AdjustBulkCounter.
	/// </summary>
	private int purchaseQuantity = 1;
	/// <summary>
	/// Remaining stock, set only in InitializePurchaseMenu as totalItems minus itemsPurchased;
	/// totalItems minus this value gives the costList index of the next unbought item.
	/// </summary>
	private int itemsLeft;
	/// <summary>
	/// Seconds a bulk button must be held before auto-repeat starts; the next field is the gap
	/// between repeats, so a one-second hold adds roughly a dozen steps.
	/// </summary>
	private float bulkButtonHoldDuration = 0.4f;
	private float bulkButtonIterationDuration = 0.05f;

	/// <summary>
	/// Owned/required text for loot-priced items; the second variant wraps the owned amount in
	/// Unity rich-text red, so holding 12 against a cost of 20 shows
	/// "&lt;color=red&gt;12&lt;/color&gt;/20".
	/// </summary>
	private string lootCostFormat = "{0}/{1}";
	private string insufficientLootCostFormat = "<color=red>{0}</color>/{1}";
	

	// ASSETS ---------------------

	[Header ("Asset")]
	[SerializeField] private SpriteAtlas heroCardAtlas;
	[SerializeField] private SpriteAtlas lootAtlas;
	[SerializeField] private SpriteAtlas shopAtlas;

	[SerializeField] private Sprite hexCoinSprite;
	[SerializeField] private Sprite hexCrystalSprite;

	// ELEMENTS ---------------------
	[Header ("UI Elements")]

	// Hero Referenced
	[SerializeField] private Image heroCardImage;
	[SerializeField] private Text heroCardLeftLabel;
	[SerializeField] private GameObject levelBar;
	[SerializeField] private Image levelBarFill;
	[SerializeField] private Image bar;
	[SerializeField] private GameObject barFlash;
	[SerializeField] private GameObject levelUpArrow;
	[SerializeField] private Text heroCardCount;

	// Chest Referenced
	[SerializeField] private List<GameObject> chests;

	// Coin Referenced
	[SerializeField] private List<GameObject> coinOptions;

	// Crystal Referenced
	[SerializeField] private List<GameObject> crystalOptions;

	// Loot Referenced
	[SerializeField] private Image lootImage;
	[SerializeField] private Text lootLeftLabel;

	// Bulk Counter
	[SerializeField] private GameObject bulkCounter;
	[SerializeField] private Button bulkCounterSubtractButton;
	[SerializeField] private Button bulkCounterAddButton;
	[SerializeField] private Text bulkCounterLabel;

	// General
	[SerializeField] private Text descriptionLabel;
	[SerializeField] private Text costLabel;
	[SerializeField] private Image currencyIcon;
	[SerializeField] private GameObject navigationGroup;
	[SerializeField] private GameObject background;
	[SerializeField] private GameObject inputLock;

	// Tweeners
	[SerializeField] private Tweener heroCardTweener;
	[SerializeField] private Tweener levelBarTweener;
	[SerializeField] private Tweener lootCountTweener;
	[SerializeField] private Tweener bulkCounterTweener;
	[SerializeField] private Tweener cardGlowTweener;
	[SerializeField] private Tweener levelBarGlowTweener;

	//Bulk button stuff
	private int lastBulkButtonDelta;
	private float bulkButtonHoldTime;
	private float bulkButtonIterationTime;
	private bool isBulkHolding = false;

	/// <summary>
	/// Total price for the current quantity, set on render and on each counter step, and compared
	/// against the balance in Purchase.
	/// </summary>
	private int finalCost;
	/// <summary>
	/// Receives (quantity, cost, granted amount) from the Buy methods; when null, buying only hides
	/// the menu.
	/// </summary>
	private PurchaseDelegate PurchaseCallback;

	//
	//
	// <----------------------------- M E T H O D S ------------------------------>
	//
	//

	private void Awake() {
		// The first instance to wake is kept as the shared instance; any later copy destroys its
		// own GameObject.
		if (_instance == null) {
			_instance = this;
		}
		if (_instance != this) {
			Destroy(gameObject);
		}
	}

	public void InitializePurchaseMenu (Purchasable _purchasable, PurchaseDelegate _purchaseCallback) {
		p = _purchasable;
		this.PurchaseCallback = _purchaseCallback;

		// Only this method sets the stock left, so later counter steps never change it.
		this.itemsLeft = p.totalItems - p.itemsPurchased;
		descriptionLabel.gameObject.SetActive(true);
		RenderPurchaseMenu();
	}

	void Update () {
		// Polled every frame so a held bulk button keeps repeating without further input events.
		DoBulkHold();
	}

	private void RenderPurchaseMenu () {
		// Reports an inspection on every render, passing the type, the in-app option index and the
		// rarity as strings.
		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnInspectPurchasable, p.purchaseType.ToString(), "option" + p.inAppItemIndex.ToString(), p.rarity.ToString());
		inputLock.SetActive(false);
		// Clears every type-specific element so only those for this purchase type end up visible;
		// this also hides the description label, which the loot case never shows again.
		HideAllElements();
		navigationGroup.SetActive(true);

		switch (p.purchaseType) {
			case PurchaseType.Hero: {
				heroCardImage.gameObject.SetActive(true);
				heroCardImage.sprite = heroCardAtlas.GetSprite(p.heroName);
				levelBar.SetActive(true);
				this.heroCardLeftLabel.text = string.Format ( Google2u.UIDB.Instance.GetRow (Google2u.UIDB.rowIds.ItemsLeft).GetStringDataByIndex (GameManager.language), itemsLeft);
				this.descriptionLabel.text = Google2u.UIDB.Instance.GetRow (Google2u.UIDB.rowIds.BuyCardsTo).GetStringDataByIndex (GameManager.language);
				this.descriptionLabel.gameObject.SetActive (true);
				// Sets the bar sprite and the flash and arrow state; the count text and fill it
				// writes are overwritten by the NudgeLevelProgress call below, which previews
				// owning one more card.
				SetLevelProgress();
				bulkCounter.SetActive(true);
				// Chooses the preview target: the unlock cost for a locked hero, cards to the next
				// level for an unlocked one, or cardsToMedalCost once progress is maxed.
				if (CharacterDataManager.Instance.IsUnlocked(p.heroName)) {
					if (CharacterDataUtility.Instance.isMaxedProgress(p.heroName)) {
						NudgeLevelProgress(CharacterDataManager.Instance.GetCharacterQuantity(p.heroName) + 1, GameSettings.cardsToMedalCost);
					}
					else {
						NudgeLevelProgress(CharacterDataManager.Instance.GetCharacterQuantity(p.heroName) + 1, CharacterDataUtility.Instance.GetCardQuantityToLevel(CharacterDataManager.Instance.GetCharacterLevel(p.heroName) + 1));
					}
				}
				else {
					NudgeLevelProgress(CharacterDataManager.Instance.GetCharacterQuantity(p.heroName) + 1, CharacterDataUtility.Instance.GetCardQuantityToUnlock(p.heroName));
				}
			} break;

			case PurchaseType.Loot: {
				lootImage.gameObject.SetActive(true);
				lootImage.sprite = lootAtlas.GetSprite(p.loot.ToString());
				lootLeftLabel.text = string.Format ( Google2u.UIDB.Instance.GetRow (Google2u.UIDB.rowIds.ItemsLeft).GetStringDataByIndex (GameManager.language), itemsLeft);
				bulkCounter.SetActive(true);
			} break;

			case PurchaseType.Chest: {
				// Chest visuals are indexed by the rarity's enum value, so the chests list must
				// follow that enum's order; coin and crystal options are indexed by inAppItemIndex
				// in the same way.
				chests[(int) p.rarity].SetActive (true);
				descriptionLabel.text = "\n\n" + p.contentLabel.text;
				this.descriptionLabel.gameObject.SetActive (true);
			} break;

			case PurchaseType.Coin: {
				coinOptions[p.inAppItemIndex].SetActive(true);
				descriptionLabel.text = p.contentLabel.text;
				this.descriptionLabel.gameObject.SetActive (true);
			} break;

			case PurchaseType.Crystal: {
				crystalOptions[p.inAppItemIndex].SetActive(true);
				descriptionLabel.text = p.contentLabel.text;
				this.descriptionLabel.gameObject.SetActive (true);
			} break;
		}

		currencyIcon.gameObject.SetActive(true);
		switch (p.currency) {
			case Currency.HEXCOIN: {
				currencyIcon.sprite = hexCoinSprite;
			} break;

			case Currency.HEXCRYSTAL: {
				currencyIcon.sprite = hexCrystalSprite;
			} break;

			case Currency.LOOT: {
				currencyIcon.sprite = lootAtlas.GetSprite(p.lootCurrency.ToString());
			} break;

			case Currency.CASH: {
				// Cash prices show no currency icon.
				currencyIcon.gameObject.SetActive(false);
			} break;
		}
		// Crystal offers flagged initializeOnStart show a dollar price from IAPCost instead of an
		// in-game cost, and finalCost is not recomputed for them.
		if (p.purchaseType == PurchaseType.Crystal && p.initializeOnStart) {
			string currencyString = "$";
			costLabel.text = string.Format("{0}{1}", currencyString, p.IAPCost);
		}
		else {
			finalCost = GetNormalizedCostOfSingleItem();
			costLabel.text = finalCost.ToString();
		
			// For loot currency the label shows owned/cost, in red when the player holds less than
			// the cost.
			if(p.currency == Currency.LOOT){
				if(LootDataManager.Instance.GetLootQuantity(p.lootCurrency) >= finalCost){
					costLabel.text = string.Format(lootCostFormat, LootDataManager.Instance.GetLootQuantity(p.lootCurrency), finalCost.ToString());
				}else{
					costLabel.text = string.Format(insufficientLootCostFormat, LootDataManager.Instance.GetLootQuantity(p.lootCurrency), finalCost.ToString());
				}					
			}
		}
		this.purchaseQuantity = 1;
		// Each item grants lootQuantity units, clamped to at least 1, so with lootQuantity 5 the
		// label reads "x5" here and "x15" at quantity 3.
		bulkCounterLabel.text = string.Format("x{0}",this.purchaseQuantity * Mathf.Clamp(p.lootQuantity, 1, int.MaxValue));
		this.bulkCounterSubtractButton.interactable = false;

		// Add is enabled only when more than one item remains, since the count already starts at
		// 1.
		if (p.totalItems - p.itemsPurchased > 1) { 
			bulkCounterAddButton.interactable = true;
		}	
		else {
			bulkCounterAddButton.interactable = false;
		}
		MenuEventManager.Instance.ShowMenu("PurchaseMenu");
	}

	/// <summary>
	/// Leaves barFlash and levelUpArrow untouched; SetLevelProgress sets those whenever the hero
	/// view is shown.
	/// </summary>
	private void HideAllElements () {
		this.heroCardImage.gameObject.SetActive(false);
		this.levelBar.SetActive(false);
		foreach (var cg in this.chests){
			cg.SetActive(false);
		}
		foreach (var co in this.coinOptions){
			co.SetActive(false);
		}
		foreach (var co in this.crystalOptions){
			co.SetActive(false);
		}
		this.lootImage.gameObject.SetActive(false);
		this.bulkCounter.gameObject.SetActive(false);
		this.descriptionLabel.gameObject.SetActive(false);
	}

	public void AddBulkCounter () {
		this.AdjustBulkCounter(Operation.Addition);
	}

	public void SubtractBulkCounter () {
		this.AdjustBulkCounter(Operation.Subtract);
	}

	/// <summary>
	/// Steps the count by one within [1, itemsLeft], then refreshes the label, the button states,
	/// the cost and the hero preview, in that order.
	/// </summary>
	private void AdjustBulkCounter (Operation op) {
		switch (op) {
			case (Operation.Subtract): {
				if (purchaseQuantity - 1 > 0) {
					purchaseQuantity--;
				}
			} break;

			case (Operation.Addition): {
				if (purchaseQuantity + 1 <= itemsLeft) {
					purchaseQuantity++;
				}
			} break;

			default: {
				// Do nothing
			} break;
		}
		bulkCounterLabel.text = string.Format("x{0}",this.purchaseQuantity * Mathf.Clamp(p.lootQuantity, 1, int.MaxValue));

		if (this.purchaseQuantity == 1) {
			this.bulkCounterSubtractButton.interactable = false;
		}
		else {
			this.bulkCounterSubtractButton.interactable = true;
		}

		// Add is disabled once the count reaches the stock left or 99.
		if (this.purchaseQuantity == itemsLeft || this.purchaseQuantity == 99) {
			this.bulkCounterAddButton.interactable = false;
		}
		else {
			this.bulkCounterAddButton.interactable = true;
		}
		// Daily-limited items can have a different price per unit, so the total sums costList from
		// the next unbought index: with costList {10, 20, 30}, one already bought and quantity 2,
		// finalCost is 20 + 30 = 50.
		if (p.purchaseLimit == PurchaseLimit.Daily) {
			finalCost = 0;
			int itemsPurchased = p.totalItems - itemsLeft;
			int qty = purchaseQuantity;

			for (int i = itemsPurchased; i < itemsPurchased + qty; i++) {
				finalCost += p.costList[i];
			}
			// The hero preview is refreshed only in this daily branch, showing owned plus qty
			// against the same target chosen in RenderPurchaseMenu.
			if(p.purchaseType == PurchaseType.Hero){
				if (CharacterDataManager.Instance.IsUnlocked(p.heroName)) {
					if (CharacterDataUtility.Instance.isMaxedProgress(p.heroName)) {
						NudgeLevelProgress(CharacterDataManager.Instance.GetCharacterQuantity(p.heroName) + qty, GameSettings.cardsToMedalCost);
					}
					else {
						NudgeLevelProgress(CharacterDataManager.Instance.GetCharacterQuantity(p.heroName) + qty, CharacterDataUtility.Instance.GetCardQuantityToLevel(CharacterDataManager.Instance.GetCharacterLevel(p.heroName) + 1));
					}
				}
				else {
					NudgeLevelProgress(CharacterDataManager.Instance.GetCharacterQuantity(p.heroName) + qty, CharacterDataUtility.Instance.GetCardQuantityToUnlock(p.heroName));
				}
			}
		}
		else {
			// Other limits multiply the single-item price by the quantity, e.g. 15 × 3 = 45.
			finalCost = GetNormalizedCostOfSingleItem() * purchaseQuantity;
		}
		if(p.currency == Currency.LOOT){
			if(LootDataManager.Instance.GetLootQuantity(p.lootCurrency) >= finalCost){
				costLabel.text = string.Format(lootCostFormat, LootDataManager.Instance.GetLootQuantity(p.lootCurrency), finalCost.ToString());
			}else{
				costLabel.text = string.Format(insufficientLootCostFormat, LootDataManager.Instance.GetLootQuantity(p.lootCurrency), finalCost.ToString());
			}
		}else{
			costLabel.text = finalCost.ToString();
		}

		// The click plays only if the pressed button is still interactable after the step, so the
		// press that reaches a limit is silent.
		if((op == Operation.Addition && bulkCounterAddButton.interactable == true)||((op == Operation.Subtract && bulkCounterSubtractButton.interactable == true))){
			AudioManager.Instance.Play("event:/UI/BulkCounter");
		}
		bulkCounterTweener.DoTween();
	}

	/// <summary>
	/// Once the hold exceeds bulkButtonHoldDuration, it accumulates time and fires one step
	/// whenever more than bulkButtonIterationDuration has passed, then resets that timer; a delta
	/// other than -1 or 1 fires nothing.
	/// </summary>
	private void DoBulkHold(){
		if (this.isBulkHolding) {
			bulkButtonHoldTime += RealTime.deltaTime;
			Debug.Log("hum" + bulkButtonHoldTime);
			if(this.bulkButtonHoldTime > this.bulkButtonHoldDuration){
				Debug.Log("COUNTY");
				bulkButtonIterationTime += RealTime.deltaTime;
				if(this.bulkButtonIterationTime > this.bulkButtonIterationDuration){//Repeat
					bulkButtonIterationTime = 0.0f;
					Debug.Log("YAY");
					switch(lastBulkButtonDelta){
					case -1:
						this.SubtractBulkCounter();
						break;
					case 1:
						this.AddBulkCounter();
						break;
					}
					Debug.Log("CALLED");
				}
			}
		}
	}

	/// <summary>
	/// Timers restart only when the direction changes; a new hold in the same direction relies on
	/// OnBulkButtonRelease having zeroed them.
	/// </summary>
	public void OnBulkButtonHold(int delta){
		if (delta != this.lastBulkButtonDelta) {
			Debug.Log("Not butt");
			this.bulkButtonHoldTime = 0.0f;
			this.bulkButtonIterationTime = 0.0f;
			this.lastBulkButtonDelta = delta;
		}
		this.isBulkHolding = true;
	}

	public void OnBulkButtonRelease(){
		Debug.Log("Release");
		this.isBulkHolding = false;
		this.bulkButtonHoldTime = 0.0f;
		this.bulkButtonIterationTime = 0.0f;
	}

    /// <summary>
    /// Balance checks run before any state change; on a shortfall a prompt is shown and the method
    /// returns with input still unlocked. Cash skips the check.
    /// </summary>
    public void Purchase() {
		Debug.Log (string.Format("Trying to buy {0} {1} with {2} {3}", this.purchaseQuantity, this.p.purchaseType, this.finalCost, this.p.lootCurrency));
		switch (p.currency) {
			case Currency.HEXCOIN: {
				if (PlayerDataManager.Instance.GetPlayerGold() < finalCost) {
					AudioManager.Instance.Play("event:/UI/Error");
					GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
																							  PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCoin).GetStringDataByIndex(GameManager.language), null, "HexCoin"), true);
					AudioManager.Instance.Play("event:/UI/Error");
					return;
				}

			}
			break;

			case Currency.HEXCRYSTAL: {
				if (PlayerDataManager.Instance.GetPlayerCrystal() < finalCost) {
					AudioManager.Instance.Play("event:/UI/Error");
					GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
																							  PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCrystal).GetStringDataByIndex(GameManager.language), null, "HexCrystal"), false);
					AudioManager.Instance.Play("event:/UI/Error");
					return;
				}
			}
			break;

			case Currency.LOOT: {
				if(LootDataManager.Instance.GetLootQuantity(p.lootCurrency) < finalCost){
					GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
																							PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoLoot).GetStringDataByIndex(GameManager.language), null, null), false);
					AudioManager.Instance.Play("event:/UI/Error");
					return;
				}
			}
			break;

			case Currency.CASH: {
				//Do nothing!
			}
			break;
		}

		// Input stays locked after a successful purchase until RenderPurchaseMenu runs again and
		// clears it.
		this.inputLock.SetActive(true);
		AudioManager.Instance.Play("event:/UI/Confirm");
		switch(this.p.purchaseType){
			case PurchaseType.Hero:{
				this.BuyHero();
			}
				break;
			case PurchaseType.Loot:{
				this.BuyLoot();
			}
				break;
			case PurchaseType.Coin: {
				this.BuyCoin();
			}
				break;
			case PurchaseType.Crystal:{
				// Crystal offers flagged initializeOnStart call no Buy method from here.
				if(!p.initializeOnStart){
					this.BuyCrystal();
				}
			}
				break;
			case PurchaseType.Chest:{
				this.BuyChest();
			}
				break;
		}
	}

	private void BuyHero () {
		if (PurchaseCallback != null) {
			this.PurchaseCallback(purchaseQuantity, finalCost, 0);
		}
		MenuEventManager.Instance.HideMenu("PurchaseMenu");
	}

	private void BuyChest () {
		if (PurchaseCallback != null) {
			// A chest is always passed as quantity 1, whatever the counter shows.
			this.PurchaseCallback(1, finalCost, 0);
		}
		MenuEventManager.Instance.HideMenu("PurchaseMenu");
	}

	private void BuyCoin () {
		if (PurchaseCallback != null) {
			if(p.initializeOnStart){
				// Offers flagged initializeOnStart grant the fixed amount configured for their
				// option index; others grant consumableCount per unit, e.g. 100 × 3 = 300.
				this.PurchaseCallback(purchaseQuantity, this.finalCost, GameSettings.coinShopAmount[p.inAppItemIndex]);
			}
			else{
				this.PurchaseCallback(purchaseQuantity, this.finalCost, p.consumableCount * this.purchaseQuantity);
			}
		}
		MenuEventManager.Instance.HideMenu("PurchaseMenu");
	}

	private void BuyCrystal () {
		if (PurchaseCallback != null) {
			if(p.initializeOnStart){
				this.PurchaseCallback(purchaseQuantity, this.finalCost, GameSettings.crystalShopAmount[p.inAppItemIndex]);
			}
			else{
				this.PurchaseCallback(purchaseQuantity, this.finalCost, p.consumableCount * this.purchaseQuantity);
			}
		}
		MenuEventManager.Instance.HideMenu("PurchaseMenu");
	}

	private void BuyLoot () {
		if (PurchaseCallback != null) {
			// The quantity passed counts units, not items: 3 items with lootQuantity 5 report 15.
			this.PurchaseCallback(this.purchaseQuantity * Mathf.Clamp(p.lootQuantity, 1, int.MaxValue), this.finalCost, 0);
		}

		MenuEventManager.Instance.HideMenu("PurchaseMenu");
	}



	/// <summary>
	/// Infinite stock always costs costList[0]; any other limit reads the entry at the number
	/// already bought, so costList needs an entry for every item up to totalItems.
	/// </summary>
	private int GetNormalizedCostOfSingleItem () {
		int cost = 0;

		switch (p.purchaseLimit) {
			case PurchaseLimit.Infinite: {
				cost = p.costList[0];
			}
			break;

			default: {
				int itemsPurchased = p.totalItems - itemsLeft;
				Debug.Log ("pcount:" + itemsPurchased + " totalitems:" + p.totalItems + " itemLeft:" + itemsLeft + " purchased:" + p.itemsPurchased);
				cost = p.costList[itemsPurchased];
			}
			break;
		}
		return cost;
	}

	/// <summary>
	/// Divides an int count by a float requirement, so 4 cards of 10 fill 0.4; a fill of 1 or more
	/// turns on the flash and the level-up arrow.
	/// </summary>
	private void SetLevelProgress () {
		bool isMaxed = CharacterDataUtility.Instance.isMaxedProgress(p.heroName);
		bool isUnlocked = CharacterDataManager.Instance.IsUnlocked(p.heroName);
		int currentQuantity = CharacterDataManager.Instance.GetCharacterQuantity(p.heroName);
		float requiredQuantity = 0;

		if (isUnlocked) {
			if (!isMaxed) {
				requiredQuantity = CharacterDataUtility.Instance.GetCardQuantityToLevel(CharacterDataManager.Instance.GetCharacterLevel(p.heroName) + 1);
			}
			else {
				requiredQuantity = GameSettings.cardsToMedalCost;
			}
			bar.sprite = this.shopAtlas.GetSprite("LevelBar");
		}
		else {
			requiredQuantity = CharacterDataUtility.Instance.GetCardQuantityToUnlock(p.heroName);
			bar.sprite = this.shopAtlas.GetSprite("UnlockBar");
		}
		// Adds the counter's current value to the owned count.
		currentQuantity = currentQuantity + this.purchaseQuantity;
		heroCardCount.text = string.Format("{0}/{1}", currentQuantity, requiredQuantity);
		levelBarFill.fillAmount = Mathf.Clamp01(currentQuantity / requiredQuantity);
		if (levelBarFill.fillAmount >= 1.0f) {
			barFlash.SetActive(true);
			levelUpArrow.SetActive(true);
		}
		else {
			barFlash.SetActive(false);
			levelUpArrow.SetActive(false);
		}
	}

	/// <summary>
	/// For an owned hero, a required count of 0 blanks the text and fills the bar; otherwise the
	/// fill is total/required clamped to [0,1], so 6 of 4 shows "6/4" with a full bar.
	/// </summary>
	private void NudgeLevelProgress (int _total, int _required) {
		if (CharacterDataManager.Instance.HasCharacter(p.heroName)) {
			if (_required == 0) {
				heroCardCount.text = string.Empty;
				levelBarFill.fillAmount = 1.0f;
			}
			else {
				heroCardCount.text = string.Format("{0}/{1}", _total, _required);
				levelBarFill.fillAmount = Mathf.Clamp01(((float)_total) / ((float)_required));
			}
		}
		else {
			heroCardCount.text = string.Format("{0}/{1}", _total, _required);
			levelBarFill.fillAmount = Mathf.Clamp01(((float)_total) / ((float)_required));
		}
	}
}
