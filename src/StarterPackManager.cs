/*
 * Owns the starter pack offer as a scene singleton. InitializeStarterPack saves the promo as begun
 * with the current unbiased time, opens the menu and builds the UI. SetupStarterPackUI also runs
 * shortly after each enable: it starts the button countdown and, once per component, clones one
 * card per configured reward into two rows. The countdown calls SetTimer to mirror its text here.
 * A validated purchase clears the promo flag, grants the rewards, hides the button and menu, and
 * reports analytics; a failed purchase shows its reason in a red prompt.
 */
using System;
using Google2u;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StarterPackManager : MonoBehaviour
{
    public StarterPackButtonHandler starterPackButtonHandler;
    public StarterPackCard starterPackCardTemplate;
    public RectTransform contentRow0;
    public RectTransform contentRow1;
    [SerializeField]
    private Text timerLabel;
    private bool hasInitialized;

    public IAPButton iapButton;

    private static StarterPackManager _instance;

    public static StarterPackManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance to wake becomes Instance, and any later one destroys its object. Instance
    /// stays null until an Awake has run.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    [ContextMenu("Force Initialize")]
    public void InitializeStarterPack()
    {
        // The countdown and IsUnder48Hours both measure from the start time saved here.
        PlayerDataManager.Instance.SavePromoBegan(true);
        PlayerDataManager.Instance.SavePromoStartTime(UnbiasedTime.Instance.Now());

        MenuEventManager.Instance.ShowMenu("StarterPackMenu");

        SetupStarterPackUI();
    }

    void OnEnable()
    {
        // Setup is delayed 0.2 seconds through Invoke by method name, so the string must keep
        // matching SetupStarterPackUI.
        Invoke("SetupStarterPackUI", 0.2f);
    }

    private void SetupStarterPackUI()
    {
        if (IsAvailable)
        {
            starterPackButtonHandler.Initialize();
            // hasInitialized keeps repeat enables from cloning the cards again, while the button's
            // Initialize still runs on every setup.
            if (!hasInitialized)
            {
                RectTransform parent = contentRow0;
                for (int i = 0; i < GameSettings.starterPackRewards.Count; i++)
                {
                    // Rewards at indexes 0 to 3 go in the first row and every later one in the
                    // second; for example, six rewards are split 4 and 2.
                    if (i > 3)
                    {
                        parent = contentRow1;
                    }
                    StarterPackCard spc = Instantiate(starterPackCardTemplate.gameObject, parent).GetComponent<StarterPackCard>();
                    spc.RenderCard(GameSettings.starterPackRewards[i]);
                }
                // The layouts are rebuilt immediately so the new cards are placed in this frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(contentRow0);
                LayoutRebuilder.ForceRebuildLayoutImmediate(contentRow1);
                hasInitialized = true;
            }
        }
        else
        {
            starterPackButtonHandler.DisableAndHideButton();
        }
    }

    public void SetTimer(string time)
    {
        timerLabel.text = time;
    }

    public void ShowBusyScreen()
    {
        BusyScreen.Instance.Show();
    }

    public void OnPurchaseStarterPackSuccess(Product product)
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
    /// This failure path has no duplicate-transaction branch; every failure hides the busy screen
    /// and shows its reason.
    /// </summary>
    public void OnPurchaseStarterPackFailed(Product product, PurchaseFailureReason reason)
    {
        BusyScreen.Instance.Hide();
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                                                                                   reason.ToString(),
                                                                                   null,
                                                                                   null,
                                                                                   PopUpColor.RED,
                                                                                   ButtonOption.SINGLE,
                                                                                   null), false);
    }

    /// <summary>
    /// Availability depends only on the saved promo flag, not on elapsed time; expiry is handled by
    /// the button's countdown.
    /// </summary>
    private bool IsAvailable
    {
        get
        {
            return PlayerDataManager.Instance.GetPromoBegan();
        }
    }

    /// <summary>
    /// Uses the same 48-hour window as the countdown, measured from the saved promo start time.
    /// </summary>
    private bool IsUnder48Hours
    {
        get
        {
            if ((UnbiasedTime.Instance.Now() - PlayerDataManager.Instance.GetPromoStartTime()).TotalHours > 48)
            {
                return false;
            }
            else
            {
                return true;
            }            
        }
    }

    private void OnValidateCallback(bool isValid)
    {
        if (isValid)
        {
            BusyScreen.Instance.Hide();
            // Clearing the flag makes IsAvailable false, so later setups hide the button.
            PlayerDataManager.Instance.SavePromoBegan(false);
            RewardManager.Instance.InitializeAndSaveRewards(GameSettings.starterPackRewards, Rarity.COMMON, true);
            RewardManager.Instance.ShowRewardMenu(true);
            starterPackButtonHandler.DisableAndHideButton();
            MenuEventManager.Instance.HideMenu("StarterPackMenu");
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);

            AnalyticsManager.Instance.UpdateStatistics("PurchasedStarterPack", 1);
        }
    }
}
