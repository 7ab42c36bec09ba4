/*
 * Handles buying the pod bank offer. The IAP button's success, or a duplicate-transaction failure,
 * is sent to PurchaseValidator. A valid result unlocks artifact 4 if it is still at level 0,
 * refreshes the offer and artifact panel, records an analytics statistic and shows a pink
 * confirmation prompt with this item's sprite. Any other purchase failure shows its reason in a
 * red prompt.
 */
using Google2u;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PodBankPurchaser : MonoBehaviour
{
    public Image itemImage;
    public PodBankOfferManager podBankOfferManager;
    public IAPButton iapButton;

    public void ShowBusyScreen()
    {
        BusyScreen.Instance.Show();
    }

    public void OnPurchaseSuccess(Product product)
    {
        // A mismatched product id is only logged, so this component never validates another
        // button's purchase.
        if (product.definition.id == iapButton.productId)
        {
            PurchaseValidator.Instance.ValidateProduct(product, iapButton.productId, OnValidateCallback);
        }
        else
        {
            Debug.Log(string.Format("Product ID not matched on {0}. Product Definition: {1} - Button Product ID: {2}", name, product.definition.id, iapButton.productId));
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        BusyScreen.Instance.Hide();
        // DuplicateTransaction is matched by its enum name and treated as an already-paid purchase
        // to validate again; the busy screen is already hidden at this point.
        if (reason.ToString() == "DuplicateTransaction")
        {
            PurchaseValidator.Instance.ValidateProduct(product, iapButton.productId, OnValidateCallback);
            return;
        }
        
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(), reason.ToString(), null, null, PopUpColor.RED, ButtonOption.SINGLE, null), false);
    }

    private void OnValidateCallback(bool isValid)
    {
        if (isValid)
        {
            UnlockItem();
        }
    }

    private void UnlockItem()
    {
        // The level check keeps a repeated validation from unlocking artifact 4 a second time,
        // while the refresh, analytics and prompt below still run.
        if (ArtifactDataManager.Instance.GetArtifactLevel(4) == 0)
        {
            ArtifactDataManager.Instance.UnlockAndSaveData(4);
        }

        // Both views are refreshed after the unlock step.
        podBankOfferManager.RefreshSpecialOffer();
        ArtifactPanelManager.Instance.RefreshPanel();

        AnalyticsManager.Instance.UpdateStatistics("PurchasedPodBank", 1);

        BusyScreen.Instance.Hide();

        // The title, body and item name come from localized rows, and the picture comes from
        // itemImage, which must be assigned.
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language),
                                                                                   PromptsDB.Instance.GetRow(PromptsDB.rowIds.HeroUnlocked).GetStringDataByIndex(GameManager.language),
                                                                                   ArtifactDB.Instance.GetRow(ArtifactDB.rowIds.StemoPodBank).GetStringDataByIndex(GameManager.language),
                                                                                   PopUpColor.PINK,
                                                                                   itemImage.sprite,
                                                                                   ButtonOption.SINGLE,
                                                                                   null), false);
    }
}
