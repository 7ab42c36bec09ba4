/*
 * Shows the player's level, experience, gold, crystals and stamina in a persistent HUD menu,
 * pulling every value from PlayerDataManager when UpdateResourceRenderer is called. Player actions
 * broadcast through PlayerActionTracker switch between the normal and special-event stamina
 * displays and enable or disable the shop shortcut buttons. Scene loads decide, after a short
 * delay, whether the menu is shown or hidden. PlayerLevelUpCurve is the asset holding the
 * experience needed and reward for each level, which ShowLevelDetails reads at the next level's
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


[System.Serializable]
public class PlayerLevelUpCurve : ScriptableObject
{

    /// <summary>
    /// Indexed by level; ShowLevelDetails shows the entry at the current level + 1 as the target
    /// next to the player's experience.
    /// </summary>
    public List<int> expRequired;
    public List<Reward> rewards;

}

public class PlayerResourcesRenderer : MonoBehaviour
{
    public Image expFill;
    public Text levelText;
    public Text goldText;
    public Text crystalText;
    public Text staminaText;
    public Text specialStaminaText;
    public GameObject staminaTimer;
    public Text staminaTimerText;
    public GameObject specialStaminaTimer;
    public Text specialStaminaTimerText;

    public Animator anim;
    public GameObject normalStaminaRoot;
    public GameObject specialStaminaRoot;

    public Button coinPlusButton;
    public Button crystalPlusButton;

    public CanvasScaler canvasScaler;

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled renderer from reacting
        // to player actions.
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    void HandlePlayerAction(PlayerAction action, string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnLoadedMenuScene:
            case PlayerAction.OnViewMainHub:
                ShowNormalStamina();
                break;
            case PlayerAction.OnViewSpecialEventMenu:
            case PlayerAction.OnViewLeaderboardMenu:
                ShowSpecialStamina();
                break;
            case PlayerAction.OnViewMissionResultsMenu:
                // Shop shortcuts are disabled while mission results are shown and re-enabled once
                // rewards are claimed, still subject to the progress check in ToggleShopShortcut.
                ToggleShopShortcut(false);
                break;
            case PlayerAction.OnClaimRewards:
                ToggleShopShortcut(true);
                break;
            default:
                break;
        }
    }

	void Start ()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        // The current scene is checked once here, since sceneLoaded only fires for later loads.
        StartCoroutine(CheckScene(SceneManager.GetActiveScene().name));
        SetCanvas();
    }

    void SetCanvas()
    {
        // Screens at most half as wide as tall, e.g. 1080×2340 at about 0.46, make the scaler
        // match width; otherwise the inspector setting stays.
        float aspect = (float)Screen.width / (float)Screen.height;
        if (aspect <= 0.5f)
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        StartCoroutine(CheckScene(scene.name));
    }

    IEnumerator CheckScene(string sceneName)
    {
        // Acts on the scene 0.1 seconds after it loads.
        yield return new WaitForSeconds(0.1f);

        switch (sceneName)
        {
            case "Menu":
                {
                    // Only the Menu scene shows the menu; Preloader and Splashscreen hide it by
                    // playing the animation directly, and every other scene hides it through
                    // MenuEventManager.
                    MenuEventManager.Instance.ShowMenu("PlayerResourcesMenu");
                    break;
                }
            case "Game":
                {
                    MenuEventManager.Instance.HideMenu("PlayerResourcesMenu", false);
                    break;
                }
            case "Preloader":
                {
                    anim.Play("HideMenu");
                    break;
                }
            case "Splashscreen":
                {
                    anim.Play("HideMenu");
                    break;
                }
            default:
                {
                    MenuEventManager.Instance.HideMenu("PlayerResourcesMenu", false);
                    break;
                }
        }

        // Stops every coroutine on this component, including any other CheckScene still waiting
        // out its delay.
        StopAllCoroutines();
    }

	public void UpdateResourceRenderer()
    {
        //set exp bar
        if (!PlayerDataManager.Instance.isMaxLevel)
        {
            // Fill is the current experience over what the next level needs: 150 of 600 gives
            // 0.25. At max level the bar is emptied.
            float expFillAmt = (float)PlayerDataManager.Instance.GetPlayerExp() / (float)PlayerDataManager.Instance.GetExpRequired(PlayerDataManager.Instance.GetPlayerLevel() + 1);
            expFill.fillAmount = expFillAmt;
        }
        else
        {
            expFill.fillAmount = 0;
        }

        levelText.text = PlayerDataManager.Instance.GetPlayerLevel().ToString();

        goldText.text = PlayerDataManager.Instance.GetPlayerGold().ToString();
        crystalText.text = PlayerDataManager.Instance.GetPlayerCrystal().ToString();

        staminaText.text = string.Format("{0}/{1}", PlayerDataManager.Instance.GetPlayerStamina(), PlayerDataManager.Instance.GetPlayerMaxStamina());

        // The special stamina text is only refreshed while an event is active or forced in the
        // editor; otherwise it keeps its last value.
        if (SpecialEventManager.Instance)
        {
            if (SpecialEventManager.Instance.State == SpecialEventStatus.Active || GameEditorSettings.forceEventInEditor)
            {
                specialStaminaText.text = string.Format("{0}/{1}", PlayerDataManager.Instance.GetPlayerSpecialStamina(), GameSettings.maxSpecialStamina);
            }
        }
    }

    void ShowNormalStamina()
    {
        normalStaminaRoot.SetActive(true);
        specialStaminaRoot.SetActive(false);
    }

    void ShowSpecialStamina()
    {
        normalStaminaRoot.SetActive(false);
        specialStaminaRoot.SetActive(true);
    }

    public void SetStaminaTimer(bool isActive)
    {
        // SetActive is only called when the timer's own active state differs from the requested
        // one; the special timer method below works the same way.
        if (staminaTimer.activeSelf != isActive)
            staminaTimer.SetActive(isActive);
    }

    public void UpdateStaminaTimerLabel(string t)
    {
        staminaTimerText.text = t;
    }

    public void SetSpecialStaminaTimer(bool isActive)
    {
        if (specialStaminaTimer.activeSelf != isActive)
            specialStaminaTimer.SetActive(isActive);
    }

    public void UpdateSpecialStaminaTimerLabel(string t)
    {
        specialStaminaTimerText.text = t;
    }

    // PUBLIC

    public void ShowLevelDetails()
    {
        string levelDetails = string.Empty;
        // At max level a yellow prompt with the maxed text is shown and the method returns before
        // any next-level reward is looked up.
        if (PlayerDataManager.Instance.isMaxLevel)
        {
            // special level info details
            levelDetails = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.LevelInfoDetailsMaxed).GetStringDataByIndex(GameManager.language);
            levelDetails = levelDetails.Replace("\\n", System.Environment.NewLine); // replaces /n with two chars thus cannot be used on json file, to solve this hack the /n before processing

            GenericPromptData maxLevelPromptData = new GenericPromptData(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Level).GetStringDataByIndex(GameManager.language),
                levelDetails, null, null, PopUpColor.YELLOW, ButtonOption.SINGLE, null);

            GenericPromptManager.Instance.ShowGenericPromptMenu(maxLevelPromptData);
            return;
        }

        int playerLevel = PlayerDataManager.Instance.GetPlayerLevel();

        levelDetails = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.LevelInfoDetails).GetStringDataByIndex(GameManager.language);
        levelDetails = levelDetails.Replace("\\n", System.Environment.NewLine); // replaces /n with two chars thus cannot be used on json file, to solve this hack the /n before processing
        Reward levelUpRewards = new Reward(RewardType.EXP);
        // Reward for reaching the next level; the Reward created on the line above is replaced.
        levelUpRewards = PlayerDataManager.Instance.GetLevelUpReward(playerLevel + 1);
        string rewardType = string.Empty;
        string rewardString = string.Empty;
        // Builds the label for {0} in the template; reward types not listed leave both strings
        // empty, so the prompt gets empty reward text and no rewardType name.
        switch (levelUpRewards.rewardType)
        {
            case RewardType.COIN:
                rewardType = "HexCoin";
                rewardString = string.Format("{0} {1}", levelUpRewards.quantity, Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language));
                break;
            case RewardType.CRYSTAL:
                rewardType = "HexCrystal";
                rewardString = string.Format("{0} {1}", levelUpRewards.quantity, Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language));
                break;
            case RewardType.STAMINA:
                rewardType = "Battery";
                rewardString = string.Format("{0} {1}", levelUpRewards.quantity, Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Energy).GetStringDataByIndex(GameManager.language));
                break;
            case RewardType.MISSION:
                rewardType = "Mission";
                rewardString = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Mission).GetStringDataByIndex(GameManager.language);
                break;
            default:
                break;
        }
        // Fills {0} with the reward label, {1} with current experience and {2} with the curve
        // entry for the next level: at level 7 with 350 experience and 800 at index 8, those
        // become the reward, 350 and 800.
        levelDetails = string.Format(levelDetails, rewardString, PlayerDataManager.Instance.GetPlayerExp(), PlayerDataManager.Instance.playerLevelUpCurve.expRequired[playerLevel + 1]);

        GenericPromptData levelPromptData = new GenericPromptData(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Level).GetStringDataByIndex(GameManager.language),
            levelDetails, null, rewardType, PopUpColor.TEAL, ButtonOption.SINGLE, null);

        GenericPromptManager.Instance.ShowGenericPromptMenu(levelPromptData);
    }

    public void ToggleShopShortcut(bool state)
    {
        // The requested state is applied first, then players below allowEventAtProgress have both
        // buttons forced off regardless of it.
        coinPlusButton.interactable = state;
        crystalPlusButton.interactable = state;

        if (PlayerDataManager.Instance.GetPlayerProgress() < GameSettings.allowEventAtProgress)
        {
            coinPlusButton.interactable = false;
            crystalPlusButton.interactable = false;
        }
    }

    public void GetMoreCoins()
    {
        // Plays the confirm sound, returns to the main menu, focuses panel 0 and scrolls the shop
        // to a fixed offset.
        AudioManager.Instance.Play("event:/UI/Confirm");
        MenuEventManager.Instance.ForceShowMainMenu();
        ScrollSwipeManager.Instance.FocusPanel(0);
        ShopScroller.Instance.ScrollTo(2750f);
    }

    public void GetMoreCrystals()
    {
        // Same steps as GetMoreCoins with a different fixed scroll offset.
        AudioManager.Instance.Play("event:/UI/Confirm");
        MenuEventManager.Instance.ForceShowMainMenu();
        ScrollSwipeManager.Instance.FocusPanel(0);
        ShopScroller.Instance.ScrollTo(1950f); // ((CrystalPack + CoinPack) / 2)
    }
}
