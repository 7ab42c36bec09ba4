/*
 * Builds and refreshes the loot-farming event shop. On the first enable it clones a card template
 * once per entry in SpecialEventManager's event item list; on later enables it only refreshes
 * those cards. While enabled it listens to PlayerActionTracker, so the loot counter redraws
 * whenever loot is updated. The counter shows the icon and owned quantity of the event's loot
 * type, read from SpecialEventManager and LootDataManager. Closing the shop returns to the event
 * menu or to game mode selection, depending on the event state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class EventShopManager : MonoBehaviour
{
    // Private Variables ===============================================================================================
    private static EventShopManager _instance;
    /// <summary>
    /// Set on the first InitializeShopItems call; from then on the cards in itemList are reused and
    /// only refreshed.
    /// </summary>
    private bool isInitialized = false;
    /// <summary>
    /// Cloned cards are added in the same order as the event item list, so card i here matches
    /// entry i there.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();

    // Inspector Variables =============================================================================================
    public GameObject itemTemplate;
    public RectTransform contentPanel;
    public RectTransform cardRoot;

    [Header("Loot Counter")]
    public SpriteAtlas lootAtlas;
    public Text lootCountLabel;
    public Image lootIcon;

    // Accessible Objects ==============================================================================================

    public static EventShopManager Instance => _instance;

    // Accessible Methods ==============================================================================================

    private void Awake()
    {
        // The first instance claims the singleton slot; any later copy fails the second check and
        // destroys its GameObject.
        if(_instance == null)
        {
            _instance = this;
        }
        if(_instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        InitializeShopItems();
        // Resets the scroll content to its origin each time the shop is enabled.
        contentPanel.anchoredPosition = Vector2.zero;
        // Subscribed only while enabled; OnDisable removes the handler, so a hidden shop does not
        // redraw its counter.
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
        UpdateLootCounter();
    }

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    private void OnDestroy()
    {
        // Removing a handler that is not attached has no effect on a C# event, so unsubscribing
        // again here after OnDisable is harmless.
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    public void InitializeShopItems()
    {
        if(!isInitialized)
        {
            isInitialized = true;

            //create item cards
            for(int i = 0; i < SpecialEventManager.Instance.eventItemsList.list.Count; i++)
            {
                // Cards are parented under cardRoot, and each clone is activated explicitly below
                // regardless of the template's state.
                GameObject _card = Instantiate(itemTemplate, cardRoot.transform);
                itemList.Add(_card);
                _card.name = string.Format("EventCard {0}", i);
                _card.SetActive(true);
                // Each card receives its data entry together with its index i in the list.
                _card.GetComponent<Purchasable>().InitializeFromData(SpecialEventManager.Instance.eventItemsList.list[i], i);
            }

            // Hides the template only after cloning, so only the clones remain visible.
            itemTemplate.SetActive(false);
            // Recalculates the layout under cardRoot in the same frame instead of waiting for the
            // next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(cardRoot);
        }
        else
        {
            for (int i = 0; i < SpecialEventManager.Instance.eventItemsList.list.Count; i++)
            {
                // Requires itemList to hold at least as many cards as the current item list, since
                // the cards were built on the first call.
                itemList[i].GetComponent<Purchasable>().RefreshCard();
            }
        }
    }

    private void HandlePlayerAction(PlayerAction act, params string[] param)
    {
        switch (act)
        {
            case PlayerAction.OnUpdateLoot:
                UpdateLootCounter();
                break;
        }
    }

    /// <summary>
    /// Hides the icon and count when the event loot is None; the sprite and label text are still
    /// assigned in both cases.
    /// </summary>
    private void UpdateLootCounter()
    {
        //check if loot is none
        if (SpecialEventManager.Instance.eventData.eventLoot == Loot.None)
        {
            lootIcon.enabled = false;
            lootCountLabel.enabled = false;
        }
        else
        {
            lootIcon.enabled = true;
            lootCountLabel.enabled = true;
        }

        // The sprite is looked up in the atlas by the loot enum's name; for example, a value named
        // X loads the sprite "X".
        lootIcon.sprite = lootAtlas.GetSprite(SpecialEventManager.Instance.eventData.eventLoot.ToString());
        lootCountLabel.text = LootDataManager.Instance.GetLootQuantity(SpecialEventManager.Instance.eventData.eventLoot).ToString();
    }

    public void CloseEventShop()
    {
        // Active reports the view and returns to the event menu, PostGame returns to game mode
        // selection, and any other state only logs an error and leaves the shop open.
        switch (SpecialEventManager.Instance.State)
        {
            case SpecialEventStatus.Active:
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewSpecialEventMenu);
                MenuEventManager.Instance.ShowMenu("EventMenu");
                MenuEventManager.Instance.HideMenu("EventShopMenu", false);
                break;
            case SpecialEventStatus.PostGame:
                MenuEventManager.Instance.ShowMenu("GameModeSelectionMenu");
                MenuEventManager.Instance.HideMenu("EventShopMenu", false);
                break;
            default:
                Debug.LogError("Event shop error");
                break;
        }

        
    }
}
