/*
 * Checks a store purchase with the server before the game hands out what was bought. The product
 * must be the one the button sells and carry a store receipt; the receipt then goes to PlayFab's
 * receipt validation for its store (Google Play or the App Store), which answers whether the
 * purchase is real. Only a valid answer calls back true. This class grants nothing itself; on an
 * invalid purchase it lifts the busy screen and tells the player.
 */
using System;
using Google2u;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseValidator : MonoBehaviour
{
    private static PurchaseValidator _instance;
    public static PurchaseValidator Instance { get { return _instance; } }

    [Tooltip("PlayFab catalog whose items the store products grant")]
    [SerializeField] private string catalogVersion = "Master";

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public void ValidateProduct(Product product, string productId, Action<bool> OnValidated)
    {
        if (product == null || product.definition.id != productId)
        {
            Debug.LogWarning(string.Format("Purchase not validated: product does not match {0}", productId));
            Answer(false, OnValidated);
            return;
        }

        string store;
        string payload;
        if (!product.hasReceipt || !TryReadReceipt(product.receipt, out store, out payload))
        {
            Debug.LogWarning(string.Format("Purchase not validated: {0} has no store receipt", productId));
            Answer(false, OnValidated);
            return;
        }

        string currencyCode = product.metadata.isoCurrencyCode;
        int priceInCents = (int)Math.Round(Convert.ToDouble(product.metadata.localizedPrice) * 100);

        switch (store)
        {
            case "GooglePlay":
                string receiptJson;
                string signature;
                if (!TryReadGooglePlayPayload(payload, out receiptJson, out signature))
                {
                    Debug.LogWarning(string.Format("Purchase not validated: unreadable Google Play receipt for {0}", productId));
                    Answer(false, OnValidated);
                    return;
                }

                PlayFabClientAPI.ValidateGooglePlayPurchase(new ValidateGooglePlayPurchaseRequest
                {
                    CatalogVersion = catalogVersion,
                    CurrencyCode = currencyCode,
                    PurchasePrice = (uint)priceInCents,
                    ReceiptJson = receiptJson,
                    Signature = signature
                },
                result => Answer(true, OnValidated),
                error =>
                {
                    Debug.LogWarning(string.Format("Purchase of {0} rejected: {1}", productId, error.ErrorMessage));
                    Answer(false, OnValidated);
                });
                break;

            case "AppleAppStore":
                PlayFabClientAPI.ValidateIOSReceipt(new ValidateIOSReceiptRequest
                {
                    CatalogVersion = catalogVersion,
                    CurrencyCode = currencyCode,
                    PurchasePrice = priceInCents,
                    ReceiptData = payload
                },
                result => Answer(true, OnValidated),
                error =>
                {
                    Debug.LogWarning(string.Format("Purchase of {0} rejected: {1}", productId, error.ErrorMessage));
                    Answer(false, OnValidated);
                });
                break;

            default:
                Debug.LogWarning(string.Format("Purchase not validated: no server check for store {0}", store));
                Answer(false, OnValidated);
                break;
        }
    }

    /// <summary>
    /// The store's unified receipt: {"Store": ..., "TransactionID": ..., "Payload": ...}.
    /// </summary>
    bool TryReadReceipt(string receipt, out string store, out string payload)
    {
        store = null;
        payload = null;

        if (string.IsNullOrEmpty(receipt))
        {
            return false;
        }

        try
        {
            JObject receiptObject = JObject.Parse(receipt);
            store = (string)receiptObject["Store"];
            payload = (string)receiptObject["Payload"];
        }
        catch (JsonException)
        {
            return false;
        }

        return !string.IsNullOrEmpty(store) && !string.IsNullOrEmpty(payload);
    }

    /// <summary>
    /// Google Play's payload: {"json": purchase data, "signature": its signature}.
    /// </summary>
    bool TryReadGooglePlayPayload(string payload, out string receiptJson, out string signature)
    {
        receiptJson = null;
        signature = null;

        try
        {
            JObject payloadObject = JObject.Parse(payload);
            receiptJson = (string)payloadObject["json"];
            signature = (string)payloadObject["signature"];
        }
        catch (JsonException)
        {
            return false;
        }

        return !string.IsNullOrEmpty(receiptJson) && !string.IsNullOrEmpty(signature);
    }

    void Answer(bool isValid, Action<bool> OnValidated)
    {
        if (!isValid)
        {
            // The purchasers only act on a valid answer, so the busy screen they raised is lifted here.
            if (BusyScreen.Instance)
            {
                BusyScreen.Instance.Hide();
            }

            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.SomethingWrong).GetStringDataByIndex(GameManager.language),
                null, null, PopUpColor.RED, ButtonOption.SINGLE, null), false);
        }

        if (OnValidated != null)
        {
            OnValidated(isValid);
        }
    }
}
