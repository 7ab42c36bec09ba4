/*
 * Renders one PlayFab inventory item as a mailbox entry and claims it. The reward type, loot type,
 * hero name, quantity and description are all parsed from the item's ItemClass string. It holds a
 * type prefix, then text up to the first dot, then the quantity after it. ClaimItem consumes an
 * ordinary item and rewards the player locally, or unlocks a container and requests the mail
 * again. Failures of either call go to MailboxManager.ShowErrorAndQuit.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MailboxItem : MonoBehaviour
{
    /// <summary>
    /// Set by RenderItem; every parsing method reads it, so RenderItem must run before ClaimItem.
    /// </summary>
    private ItemInstance itemData;

    [Header("Elements")]
    [SerializeField] private Image itemIcon = null;
    [SerializeField] private Text itemQuantity = null;
    [SerializeField] private Text annotation = null;

    //----------------------------------------------------------------------------------------
    // Initialization
    //----------------------------------------------------------------------------------------

    public void RenderItem(ItemInstance i)
    {
        itemData = i;
        // itemData must already be assigned, because the description parses its ItemClass.
        annotation.text = GetItemDescription();

        // NULLPACK and unmatched types reach the default case, which only logs and leaves the icon
        // unchanged.
        switch (GetItemType())      // Set right icon depending on the type of item
        {
            case RewardType.CRYSTAL:
                itemIcon.sprite = LootDataUtility.Instance.GetCrystalIcon();
                break;
            case RewardType.COIN:
                itemIcon.sprite = LootDataUtility.Instance.GetCoinIcon();
                break;
            case RewardType.LOOT:
                //Loot
                itemIcon.sprite = LootDataUtility.Instance.GetIcon(GetLootType());
                break;
            case RewardType.HERO:
                //Hero
                itemIcon.sprite = CharacterDataUtility.Instance.GetCard(GetHeroName());
                break;
            case RewardType.CONTAINER: //Container
                itemIcon.sprite = LootDataUtility.Instance.GetContainerIcon();
                break;
            default:
                Debug.Log("<color=yellow>UNDEFINED ITEM</color>");
                break;
        }

        // Containers always show x1, because GetItemQuantity returns 1 for them without parsing.
        itemQuantity.text = "x" + GetItemQuantity();

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Context-menu entry that claims the item from the editor.
    /// </summary>
    [ContextMenu("Test Claim Item")]
    public void TestClaimItem()
    {
        ClaimItem();
    }

    public void ClaimItem()
    {
        // The busy screen is hidden in RewardPlayer after a successful consume.
        BusyScreen.Instance.Show();

        if (GetItemType() != RewardType.CONTAINER)      // If this is NOT a container, redeem normally
        {
            // Consumes one use of this specific instance, identified by its instance id.
            ConsumeItemRequest request = new ConsumeItemRequest { ConsumeCount = 1, ItemInstanceId = itemData.ItemInstanceId };

            PlayFabClientAPI.ConsumeItem(request,
                //Success callback
                (result) =>
                {
                    RewardPlayer();
                    // Hands the claimed item back to the mailbox for refreshing.
                    MailboxManager.Instance.RefreshMailbox(itemData);
                },
                //Fail callback
                (error) =>
                {
                    MailboxManager.Instance.ShowErrorAndQuit(error.ErrorMessage);
                });
        }
        else                                            // If this IS a container, redeem and refresh
        {
            // A container is unlocked by catalog item id in the "Master" catalog, not by instance
            // id.
            UnlockContainerItemRequest request = new UnlockContainerItemRequest
                                                  {
                                                      CatalogVersion = "Master",
                                                      ContainerItemId = itemData.ItemId
                                                  };

            PlayFabClientAPI.UnlockContainerItem(request,
                // Success Callback
                (c) =>
                {
                    // Reloads the whole mailbox instead of rewarding locally.
                    MailboxManager.Instance.RequestMail();
                },
                // Fail callback
                (error) =>
                {
                    MailboxManager.Instance.ShowErrorAndQuit(error.ErrorMessage);
                });
        }
    }

    private void RewardPlayer()
    {
        BusyScreen.Instance.Hide();

        Reward temp = new Reward();

        temp.rewardType = GetItemType();
        temp.quantity = GetItemQuantity();

        if (temp.rewardType == RewardType.LOOT)
        {
            temp.loot = GetLootType();
        }

        else if (temp.rewardType == RewardType.HERO)
        {
            // Enum.Parse throws ArgumentException if the parsed hero name is not a member of the
            // row ids.
            temp.heroName = (Google2u.CharacterNameDB.rowIds)(Enum.Parse(typeof(Google2u.CharacterNameDB.rowIds), GetHeroName()));
        }

        // Saves a single common-rarity reward flagged as a parcel, then shows the reward menu.
        RewardManager.Instance.InitializeAndSaveRewards(new List<Reward>() { temp }, Rarity.COMMON, isParcel: true);
        RewardManager.Instance.ShowRewardMenu(true);
    }

    private RewardType GetItemType()
    {
        // A leading "L" is checked first, so any class starting with L is loot whatever follows.
        if (itemData.ItemClass.Substring(0, 1) == "L")                  //Loot
        {
            return RewardType.LOOT;
        }
        // For any class that does not start with L, ItemClass shorter than three characters makes
        // Substring throw ArgumentOutOfRangeException.
        if (itemData.ItemClass.Substring(0, 3) == "WPD")                //Hero
        {
            return RewardType.HERO;
        }
        switch (itemData.ItemClass.Substring(0, 3))
        {
            case "CRY": return RewardType.CRYSTAL;
            case "HCO": return RewardType.COIN;
            case "PRZ": return RewardType.CONTAINER;
            case "DVG": return RewardType.CONTAINER;
            case "StarterPack": return RewardType.NULLPACK;
        }
        // Unknown codes are logged and treated as coins so the method still returns a value.
        Debug.LogError("<color=yellow>UNDEFINED ITEM</color>");         // Wouldnt return or else there wont always be a return value
        return RewardType.COIN;
    }

    Loot GetLootType()
    {
        // For example, "L3.10" becomes "3.10", the dot is at index 1, and "3" parses to loot 3. A
        // class without a dot makes Substring throw.
        string temp = itemData.ItemClass.Substring(1);
        int x = temp.IndexOf(".");

        return (Loot)int.Parse(temp.Substring(0, x));
    }

    string GetHeroName()
    {
        // Skips the three-letter hero prefix and keeps the text up to the first dot.
        string temp = itemData.ItemClass.Substring(3);
        int x = temp.IndexOf(".");

        return temp.Substring(0, x);
    }

    int GetItemQuantity()
    {
        if (GetItemType() == RewardType.CONTAINER)
            return 1;

        // Takes everything after the first dot; "L3.10" gives 10. Without a dot, the whole string
        // is parsed and int.Parse throws on any non-digit.
        return int.Parse(itemData.ItemClass.Substring(itemData.ItemClass.IndexOf(".") + 1));
    }

    string GetItemDescription()
    {
        // Stays empty only if nothing below assigns it; both branches do.
        string itemDescription = string.Empty;
        RewardType rewardType = GetItemType();
        if (rewardType != RewardType.CONTAINER)
        {
            string annotationElement = string.Empty;
            switch (rewardType)
            {
                case RewardType.COIN:
                    annotationElement = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language);
                    break;
                case RewardType.CRYSTAL:
                    annotationElement = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language);
                    break;
                case RewardType.LOOT:
                    annotationElement = LootDataUtility.Instance.GetLootDisplayName(GetLootType());
                    break;
                case RewardType.HERO:
                    annotationElement = CharacterDataUtility.Instance.GetCharacterDisplayName(GetHeroName());
                    break;
                // An unmatched type leaves annotationElement empty, so the template is formatted
                // with an empty name.
                default:
                    Debug.LogError("<color=yellow>UNDEFINED ITEM</color>");
                    break;
            }
            // The localized mailbox template receives the item's name as {0}.
            itemDescription = string.Format(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.MailboxItem).GetStringDataByIndex(GameManager.language), annotationElement);
        }
        else
        {
            // Prize07 is the fallback for any container whose suffix matches no case below.
            Google2u.UIDB.rowIds containerRow = Google2u.UIDB.rowIds.Prize07;
            if (itemData.ItemClass.Substring(0, 3) == "PRZ")
            {
                // The suffix after the three-letter code selects the row; "PRZ03" gives "03" and
                // Prize03.
                switch (itemData.ItemClass.Substring(3))
                {
                    case "01":
                        containerRow = Google2u.UIDB.rowIds.Prize01;
                        break;
                    case "02":
                        containerRow = Google2u.UIDB.rowIds.Prize02;
                        break;
                    case "03":
                        containerRow = Google2u.UIDB.rowIds.Prize03;
                        break;
                    case "04":
                        containerRow = Google2u.UIDB.rowIds.Prize04;
                        break;
                    case "05":
                        containerRow = Google2u.UIDB.rowIds.Prize05;
                        break;
                    case "06":
                        containerRow = Google2u.UIDB.rowIds.Prize06;
                        break;
                    case "07":
                        containerRow = Google2u.UIDB.rowIds.Prize07;
                        break;
                    case "08":
                        containerRow = Google2u.UIDB.rowIds.Prize08;
                        break;
                    case "09":
                        containerRow = Google2u.UIDB.rowIds.Prize09;
                        break;
                    default:
                        Debug.LogError("<color=yellow>UNDEFINED ITEM</color>");
                        break;
                }
            }
            if (itemData.ItemClass.Substring(0, 3) == "DVG")
            {
                // DVG containers have two known suffixes; any other value keeps the Prize07
                // fallback.
                switch (itemData.ItemClass.Substring(3))
                {
                    case "01":
                        containerRow = Google2u.UIDB.rowIds.DevGiftThanks;
                        break;
                    case "02":
                        containerRow = Google2u.UIDB.rowIds.DevGiftSorry;
                        break;
                    default:
                        Debug.LogError("<color=yellow>UNDEFINED ITEM</color>");
                        break;
                }
            }
            itemDescription = Google2u.UIDB.Instance.GetRow(containerRow).GetStringDataByIndex(GameManager.language);
            // Replaces the two-character sequence backslash-n in the table text with a real
            // newline.
            itemDescription = itemDescription.Replace("\\n", System.Environment.NewLine);
        }

        return itemDescription;
    }
}
