/*
 * Runs the bonus shop. Each round it offers three distinct random bonuses and prices them through
 * BonusData from a per-bonus purchase count. It sells the selected bonus if the balance held by
 * DominanceManager covers it. A purchase deducts coins, increments that bonus's count, remembers
 * it and switches to a feedback panel. The effect runs only when ActivateBonus hands it to
 * DominanceManager.ExecuteBonusEffects and closes the shop, so show, select, purchase and activate
 * come in that order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Google2u;
using PathologicalGames;

namespace Dominance
{
    public class DominanceShop : MonoBehaviour
    {

        private static DominanceShop _instance;
        public static DominanceShop Instance { get { return _instance; } }

        private bool _isActive;
        public bool isActive { get { return _isActive; } }

        private enum Panel { Shop, Feedback };

        [Header("Shop Data & Records")]
        [SerializeField] public BonusData bonusData;
        /// <summary>
        /// One counter per Bonus value, all starting at 0 when enabled; BonusData.GetCost and the
        /// ExtraShot limit in GenerateNewItems read it.
        /// </summary>
        private Dictionary<Bonus, int> _bonusPurchased = new Dictionary<Bonus, int>();
        public Dictionary<Bonus, int> bonusPurchased {get{ return _bonusPurchased; }}
        /// <summary>
        /// Set by Purchase and read by ActivateBonus, so activation always runs the most recent
        /// purchase.
        /// </summary>
        private Bonus lastPurchasedBonus = Bonus.ClearBlocks;



        public delegate void SelectItem(DominanceShopItem go);
        /// <summary>
        /// Raised with the chosen item each time ReportSelectItem runs.
        /// </summary>
        public static event SelectItem OnSelectItem;


        // POPULATED BY EDITOR. REORDER AS NECESSARY
        [Header("Shop Panel")]
        [SerializeField] private GameObject shopPanel;
            [SerializeField] public Text shiftyCoinQuantityLabel;
            public Text infoLabel;
            /// <summary>
            /// Three slots are used; GenerateNewItems and ShowDominanceShop index 0 to 2.
            /// </summary>
            [SerializeField] private DominanceShopItem[] items;
            private DominanceShopItem selectedItem;
            public Button purchaseButton;
            /// <summary>
            /// Indexed by the Bonus value's integer, so the order must match the enum.
            /// </summary>
            public Sprite[] bonusIcons;

        [Header("Feedback Panel")]
        [SerializeField] private GameObject feedbackPanel;
            [SerializeField] private Image feedbackBonusIcon;
            [SerializeField] private Text feedbackBonusEffectsLabel;
            [SerializeField] private Animator feedbackAnim;


        // Use this for initialization
        void Awake()
        {
            // satisfy singleton property
            if(_instance == null)
            {
                _instance = this;
            }

            // destroy new instances created if we already have an instance
            else if(_instance != this)
            {
                Destroy(gameObject);
            }
        }


        void OnEnable()
        {
            InitializeBonusPurchasedPool();

            // Stocks the first offer half a second after enabling; later offers come from
            // OnNewRoundStart.
            Invoke("GenerateNewItems", 0.5f);

            PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
        }

        void OnDisable()
        {
            PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
        }

        void OnDestroy()
        {
            PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
        }

        void HandlePlayerAction(PlayerAction action, string[] param)
        {
            switch(action)
            {
                case PlayerAction.OnNewRoundStart:
                    GenerateNewItems();
                    break;
                
            }
        }



        void InitializeBonusPurchasedPool()
        {
            // Parses each enum name back to its value, giving one dictionary entry per Bonus
            // member.
            string[] enums = System.Enum.GetNames(typeof(Bonus));
            for(int i=0; i<enums.Length; i++)
                _bonusPurchased.Add((Bonus)System.Enum.Parse(typeof(Bonus), enums[i]), 0);
        }




        // SHOW AND HIDE SHOP
        public void ShowDominanceShop()
        {
            _isActive = true;
            Targeter.Instance.DeactivateCursor();
            shiftyCoinQuantityLabel.text = DominanceManager.Instance.shiftyCoins.ToString();
            infoLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.ShiftyShopInfo).GetStringDataByIndex(GameManager.language);
            // Clears any earlier selection and keeps the purchase button off until
            // ReportSelectItem enables it, so Purchase normally runs only with an item chosen.
            selectedItem = null;
            for(int i=0; i<3; i++)
                items[i].DisableHighlights();
            purchaseButton.interactable = false;
            TogglePanel(Panel.Shop);
            MenuEventManager.Instance.ShowMenu("DominanceShop");

            // Reported so DominanceManager hides the new-items banner.
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewDominationShop);
        }

        public void HideDominanceShop()
        {
            _isActive = false;
            MenuEventManager.Instance.HideMenu("DominanceShop");
        }





        // VALIDATE PURCHASING OF AN ITEM IN THE SHOP
        public void ReportSelectItem(DominanceShopItem item)
        {
            selectedItem = item;
            purchaseButton.interactable = true;
            OnSelectItem(item);
            infoLabel.text = GetBonusDescription(item.bonusItem);
        }

        public void Purchase()
        {
            // Coins are checked first; with 40 coins, an item costing 50 shows the
            // not-enough-coins prompt below and nothing changes.
            if(DominanceManager.Instance.shiftyCoins >= selectedItem.itemCost)
            {
                // block purchase for offensive bonuses when they don't have targets available
                if(selectedItem.itemType == ItemType.Offensive && SpawnManager.Instance.enemyList.Count == 0)
                {
                    AudioManager.Instance.Play("event:/UI/Error");
                    GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), Google2u.CombatDB.Instance.GetRow(Google2u.CombatDB.rowIds.NoTarget).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.PURPLE, ButtonOption.SINGLE, null), false);
                    return;
                }

                AudioManager.Instance.Play("event:/UI/Confirm");
                DominanceManager.Instance.UpdateShiftyCoins(-selectedItem.itemCost);
                // Incrementing after deducting means the price just paid used the old count, and
                // the next offer of this bonus costs one more base unit.
                bonusPurchased[selectedItem.bonusItem]++;
                selectedItem.Purchase();
                lastPurchasedBonus = selectedItem.bonusItem;
                // Shows the feedback panel; the effect itself waits for ActivateBonus.
                ShowFeedbackBonusEffect(lastPurchasedBonus);   
                return;             
            }


            AudioManager.Instance.Play("event:/UI/Error");
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NotEnoughShiftyCoins).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.PURPLE, ButtonOption.SINGLE, null), false);
        }


        // TOGGLE BETWEEN SHOP AND FEEDBACK PANELS
        public void ShowFeedbackBonusEffect(Bonus b)
        {
            AudioManager.Instance.Play("event:/UI/EquipTech");
            feedbackBonusIcon.sprite = GetBonusIcon(b);
            feedbackBonusEffectsLabel.text = GetBonusDescription(b);
            TogglePanel(Panel.Feedback);
            // Restarts the animation from its first frame, even if it was already playing.
            feedbackAnim.Play("ShowFeedback", -1, 0f);
        }




        public void ActivateBonus()
        {
            // The coroutine runs on this component, so it stops if this shop object is disabled or
            // destroyed before it finishes.
            StartCoroutine(DominanceManager.Instance.ExecuteBonusEffects(lastPurchasedBonus));
            HideDominanceShop();
        }


        // panel controller
        void TogglePanel(Panel panel)
        {
            // Hides both panels first, so exactly one of them is visible afterwards.
            shopPanel.SetActive(false);
            feedbackPanel.SetActive(false);

            switch(panel)
            {
                case Panel.Shop:
                    shopPanel.SetActive(true);
                    break;
                case Panel.Feedback:
                    feedbackPanel.SetActive(true);
                    break;
            }
        }





        public Sprite GetBonusIcon(Bonus _bonus)
        {
            return bonusIcons[(int)_bonus];
        }

        public string GetBonusDescription(Bonus _bonus)
        {
            // Maps the bonus to the DominanceItemDB row with the same name; Enum.Parse throws if
            // no row id matches.
            DominanceItemDB.rowIds id = (DominanceItemDB.rowIds)System.Enum.Parse(typeof(DominanceItemDB.rowIds), _bonus.ToString());
            return DominanceItemDB.Instance.GetRow(id).GetStringDataByIndex(GameManager.language);
        }





        public void GenerateNewItems()
        {
            int bonusNameCount = System.Enum.GetNames(typeof(Bonus)).Length;
            int index = -1;

            List<int> generated = new List<int>();
            int itemsToPopulateIndex = 0;
            // Draws random indices until three distinct eligible ones are found, so at least three
            // eligible bonus values must exist or the loop never ends.
            while(itemsToPopulateIndex < 3)
            {
                index = Random.Range(0, bonusNameCount);

                // ensure no duplicates in shop; this item can be gotten maximally twice, therefore an extra check
                if(generated.Contains(index) || (bonusPurchased[Bonus.ExtraShot]>=2 && index==1))
                    continue;

                Bonus b = (Bonus)index;
                // Prices each slot when it is offered, so the cost reflects purchases made so far.
                items[itemsToPopulateIndex].InitializeItem(b, bonusData.GetCost(b));
                generated.Add(index);
                itemsToPopulateIndex++;
            }
        }
    }
}
