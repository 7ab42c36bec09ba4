/*
 * Drives a store card for one of three fixed reward bundles. When enabled, it fills in a localized
 * title and a multi-line list of the bundle's rewards. It passes the IAP button's purchase result
 * on to PurchaseValidator, and a valid result comes back through OnValidateCallback to UnlockItem.
 * UnlockItem grants the list returned by GetContents, the same source OnEnable displays. It also
 * asks PlayFab cloud script to turn off the special offer, and it hides the busy screen that
 * ShowBusyScreen raised.
 */
using Google2u;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BundlePurchaser : MonoBehaviour
{
    public enum Bundle
    {
        Ziggee,
        Vicky,
        Duke
    }

    public Bundle bundle;
    public Text titleLabel;
    public Text contentLabel;
    /// <summary>
    /// Localized row used for the title label; its enum name is also the analytics statistic key in
    /// UnlockItem.
    /// </summary>
    public Google2u.UIDB.rowIds bundleTranslation = Google2u.UIDB.rowIds.ZiggeeBundle;
    public IAPButton iapButton;

    void OnEnable()
    {
        titleLabel.text = UIDB.Instance.GetRow(bundleTranslation).GetStringDataByIndex(GameManager.language);
        // Each reward becomes one line "+quantity name", joined by newlines with none after the
        // last. For example, 500 coins and one hero give "+500 <coin text>", a newline, then "+1
        // <hero name>".
        List<Reward> contents = GetContents();
        string display = "";
        for (int i = 0; i < contents.Count; i++)
        {
            string rewardTypeText = "";
            // Reward types other than coin, crystal or hero keep an empty name, so their line is
            // just "+quantity ".
            if (contents[i].rewardType == RewardType.COIN)
                rewardTypeText = UIDB.Instance.GetRow(UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language);
            else if (contents[i].rewardType == RewardType.CRYSTAL)
                rewardTypeText = UIDB.Instance.GetRow(UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language);
            else if (contents[i].rewardType == RewardType.HERO)
                rewardTypeText = CharacterNameDB.Instance.GetRow(contents[i].heroName).GetStringDataByIndex(GameManager.language);
            display += string.Format("+{0} {1}", contents[i].quantity, rewardTypeText);
            if (i != contents.Count - 1)
            {
                display += System.Environment.NewLine;
            }

        }
        contentLabel.text = display;
    }

    public void ShowBusyScreen()
    {
        BusyScreen.Instance.Show();
    }

    /// <summary>
    /// Acts only when the delivered product matches this button's id, so a purchase meant for
    /// another purchaser component is only logged here.
    /// </summary>
    public void OnPurchaseSuccess(Product product)
    {
        if (product.definition.id == iapButton.productId)
        {
            PurchaseValidator.Instance.ValidateProduct(product, iapButton.productId, OnValidateCallback);
        }
        else
        {
            Debug.Log(string.Format("Product ID not matched on {0}. Product Definition: {1} - Button Product ID: {2}", name, product.definition.id, iapButton.productId));
        }
    }

    /// <summary>
    /// The busy screen is hidden first. A DuplicateTransaction failure is matched by its enum name
    /// and validated again as a paid purchase. Any other reason is shown as raw enum text in a red
    /// prompt.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        BusyScreen.Instance.Hide();
        if (reason.ToString() == "DuplicateTransaction")
        {
            PurchaseValidator.Instance.ValidateProduct(product, iapButton.productId, OnValidateCallback);
            return;
        }
        
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(), reason.ToString(), null, null, PopUpColor.RED, ButtonOption.SINGLE, null), false);
    }

    /// <summary>
    /// An invalid result grants nothing and shows nothing.
    /// </summary>
    private void OnValidateCallback(bool isValid)
    {
        if (isValid)
        {
            UnlockItem();
        }
    }

    public void UnlockItem()
    {
        // The cloud call is asynchronous, so the rewards below are granted without waiting for it.
        DisableSpecialOffer();
        string analyticsModifier = bundleTranslation.ToString();
        // Grants the same list OnEnable displayed, tagged legendary, then opens the reward menu.
        RewardManager.Instance.InitializeAndSaveRewards(GetContents(), Rarity.LEGENDARY, false);
        RewardManager.Instance.ShowRewardMenu(true);

        AnalyticsManager.Instance.UpdateStatistics(analyticsModifier, 1);

        BusyScreen.Instance.Hide();
    }

    private void DisableSpecialOffer()
    {
        var request = new PlayFab.ClientModels.ExecuteCloudScriptRequest();
        request.FunctionName = "DisableSpecialOffer";

        // When the client is not logged in, the offer is left as it is and no request is sent.
        if (PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            PlayFab.PlayFabClientAPI.ExecuteCloudScript(request, (PlayFab.ClientModels.ExecuteCloudScriptResult obj) =>
            {
                // Re-requests the game config after the server call succeeds and logs the script
                // result.
                GameConfig.Instance.GetGameConfig();
                Debug.Log(obj.FunctionResult);

            }, (PlayFab.PlayFabError obj) =>
            {
                Debug.LogWarning("Could not disable promo");
            });
        }
    }

    /// <summary>
    /// A bundle value outside the three cases returns the empty list created at the start.
    /// </summary>
    List<Reward> GetContents()
    {
        List<Reward> items = new List<Reward>();
        switch (bundle)
        {
            case (Bundle.Ziggee):
                items = GameSettings.ziggeeBundle;
                break;
            case (Bundle.Vicky):
                items = GameSettings.vickyBundle;
                break;
            case (Bundle.Duke):
                items = GameSettings.dukeBundle;
                break;
        }
        return items;
    }
}
