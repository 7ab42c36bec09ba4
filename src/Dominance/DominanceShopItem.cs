/*
 * Shows one bonus for sale with its cost, an icon and a selection glow, and records whether the
 * bonus is offensive. InitializeItem gets the icon from DominanceShop.Instance, and Select reports
 * clicks back to it. While enabled, each entry listens to DominanceShop.OnSelectItem and lights
 * its glow only when the event names that entry, so only one glow is on at a time. InitializeItem
 * turns the glow off and re-enables the button, which undoes an earlier Purchase on a reused
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dominance
{
    public class DominanceShopItem : MonoBehaviour
    {
        [HideInInspector]
        public Bonus bonusItem {
            get {
                return bonus;
            }
        }

        [HideInInspector]
        public ItemType itemType {
            get {
                return _itemType;
            }
        }

        [HideInInspector]
        public int itemCost {
            get {
                return cost;
            }
        }

        // Internal
        Bonus bonus;
        ItemType _itemType;
        int cost;

        // UI components
        [SerializeField] Image icon;
        [SerializeField] Text costLabel;
        [SerializeField] GameObject glow;
        [SerializeField] Button itemButton;

        void OnEnable(){
            DominanceShop.OnSelectItem += OnSelectEvent;
        }

        void OnDisable(){
            DominanceShop.OnSelectItem -= OnSelectEvent;
        }

        /// <summary>
        /// Removing a handler that was never added does nothing, so repeating the unsubscribe after
        /// OnDisable is harmless.
        /// </summary>
        void OnDestroy(){
            DominanceShop.OnSelectItem -= OnSelectEvent;
        }

        public void InitializeItem(Bonus _bonus, int _cost){
            bonus = _bonus;
            cost = _cost;

            costLabel.text = _cost.ToString();
            icon.sprite = DominanceShop.Instance.GetBonusIcon(_bonus);

            // Ensure glow is off.
            glow.SetActive(false);
            itemButton.interactable = true;

            // Only these four bonuses count as Offensive. Any other value, including one added
            // later, falls to Normal.
            if(bonus == Bonus.DecayAll || bonus == Bonus.StunAll || bonus == Bonus.HackAll || bonus == Bonus.PanicAll){
                _itemType = ItemType.Offensive;
            }else{
                _itemType = ItemType.Normal;
            }
        }

        public void DisableHighlights(){
            glow.SetActive(false);
        }

        public void Purchase(){
            DisableHighlights();
            itemButton.interactable = false;
            costLabel.text = "-";
        }

        void OnSelectEvent(DominanceShopItem item){
            if(item != this){
                glow.SetActive(false);
                return;
            }

            glow.SetActive(true);
        }

        public void Select(){
            DominanceShop.Instance.ReportSelectItem(this);
        }
    }
}
