/*
 * Drives one shared pop-up prompt. ShowGenericPromptMenu fills in the title, body, image,
 * background and buttons from a GenericPromptData, stores that data in promptData and plays the
 * show animation. The OK, Yes and No buttons and the Escape key lead to HideGenericPromptMenu,
 * RespondYes or RespondNo, which play the hide animation and pass false or true to the stored
 * PromptCallback. ShowRewardedVideo closes the prompt and plays a rewarded video. The result
 * handlers then either grant a random coin reward or reuse this same prompt to show a localised
 * error, which replaces promptData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using Google2u;

public class GenericPromptManager : MonoBehaviour {
    
    private static GenericPromptManager _instance;					//Static instance of GenericPromptManager which allows it to be accessed by any other script.
    public static GenericPromptManager Instance                     //Singleton
    { 
        get { return _instance; } 
    }

    [Header("Prompt Components")]
    public Animator anim;
    public Text titleText;
    public Text bodyText;
    public Image promptImage;
    /// <summary>
    /// Indexed by the integer value of the prompt's PopUpColor, so the element order must match
    /// that enum's order.
    /// </summary>
    public GameObject[] backgrounds;
    public GameObject okButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject adButton;

    /// <summary>
    /// promptData holds the prompt now on screen, and the hide and respond methods read its
    /// PromptCallback. Each ShowGenericPromptMenu call overwrites it.
    /// </summary>
    [Header("Test Data")]
    public GenericPromptData promptData;

    private void Awake()
    {
        // The first instance claims the singleton. Any later copy destroys its whole GameObject,
        // not just this component.
        if (_instance == null){_instance = this;};
        if (_instance != this){Destroy(this.gameObject);};
    }

    private void Update()
    {
        // Polled every frame so the Escape key can act as a back button for the prompt.
        OverrideBackButton();
    }

    /// <summary>
    /// suggestCoinAd is a nullable bool. Only an explicit true can reveal the ad button, and only
    /// when more than an hour has passed since the last saved ad event and AdMobManager reports an
    /// ad ready. Both false and null leave the button hidden.
    /// </summary>
    [ContextMenu("ShowMenu")]
    public void ShowGenericPromptMenu(GenericPromptData _promptData, bool? suggestCoinAd = false)
    {
        promptData = _promptData;
        titleText.text = promptData.title;
        bodyText.text = promptData.body;
        
        // Only a body containing {0} goes through string.Format. For example, "Earn {0} coins"
        // with value 50 becomes "Earn 50 coins", while a body without {0} is left as it is.
        if (bodyText.text.Contains("{0}"))
        {
            bodyText.text = string.Format(bodyText.text, promptData.value);
        }

        // Turns the two-character sequence backslash-n, as stored in text data, into a real line
        // break, so "Line one\nLine two" shows on two lines.
        bodyText.text = bodyText.text.Replace("\\n", System.Environment.NewLine);

        // A sprite name takes priority and is loaded from Resources under GenericPromptImages.
        // Without a name, the direct promptSprite is used. With neither, the image is hidden and
        // its sprite cleared, so a previous prompt's picture does not carry over.
        if (promptData.promptSpriteName != string.Empty && promptData.promptSpriteName != null)
        {
            string imagePath = "GenericPromptImages\\" + promptData.promptSpriteName;
            Debug.Log(imagePath);
            promptImage.sprite = Resources.Load<Sprite>(imagePath);
            promptImage.gameObject.SetActive(true);
        }
        else if (promptData.promptSprite != null)
        {
            promptImage.sprite = promptData.promptSprite;
            promptImage.gameObject.SetActive(true);
        }else{
            promptImage.gameObject.SetActive(false);
            promptImage.sprite = null;
        }

        // Every background is switched off first, so exactly one ends up active. A colour value at
        // or beyond backgrounds.Length throws IndexOutOfRangeException.
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].SetActive(false);
        }
        backgrounds[(int)_promptData.popUpColor].SetActive(true);

        bool oldAdReady = false;
        // Example: a last ad event 1.5 hours ago passes the check (1.5 > 1), while one 45 minutes
        // ago gives 0.75 and keeps the ad button hidden.
        if (suggestCoinAd == true && UnbiasedTime.Instance.Now().Subtract(PlayerDataManager.Instance.GetLastAdEvent()).TotalHours > 1 && AdMobManager.Instance.isAdReady)
        {
            oldAdReady = true;
        }
        ShowButton(promptData.buttonOption, oldAdReady);
        anim.Play("ShowMenu");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewGenericPrompt);
    }

    /// <summary>
    /// All three answer buttons are cleared first, so a ButtonOption other than SINGLE or DOUBLE
    /// leaves the prompt with no OK, Yes or No button. The ad button is set independently from
    /// showAdButton.
    /// </summary>
    private void ShowButton(ButtonOption buttonOption, bool showAdButton){
        okButton.SetActive(false);
        yesButton.SetActive(false);
        noButton.SetActive(false);

        switch (buttonOption)
        {
            case ButtonOption.SINGLE:
                okButton.SetActive(true);
            break;
            case ButtonOption.DOUBLE:
                yesButton.SetActive(true);
                noButton.SetActive(true);
            break;
        }

        if (showAdButton)
        {
            adButton.SetActive(true);
        }
        else
        {
            adButton.SetActive(false);
        }
    }


    /// <summary>
    /// A dismissal counts as a negative answer: the callback gets false. Unlike RespondNo, the
    /// callback runs before HideMenu is played, so a callback that opens a new prompt here has its
    /// ShowMenu animation replaced by HideMenu.
    /// </summary>
    [ContextMenu("HideMenu")]
    public void HideGenericPromptMenu()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDismissGenericPrompt);

        if (promptData.PromptCallback != null)
        {
            promptData.PromptCallback(false);
        }
        anim.Play("HideMenu");
    }

    /// <summary>
    /// Used by RespondYes and RespondNo so that the callback fires once, with their own answer,
    /// rather than also with false.
    /// </summary>
    public void HideGenericPromptMenuWithoutCallback()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDismissGenericPrompt);
        anim.Play("HideMenu");
    }

    /// <summary>
    /// Hides first and then calls back with true. A callback that opens another prompt through this
    /// manager therefore plays ShowMenu after HideMenu and stays visible.
    /// </summary>
    public void RespondYes()
    {
        HideGenericPromptMenuWithoutCallback();
        if(promptData.PromptCallback != null)
        {
            promptData.PromptCallback(true);
        }
    }
    
    public void RespondNo()
    {
        HideGenericPromptMenuWithoutCallback();
        if(promptData.PromptCallback != null)
        {
            promptData.PromptCallback(false);
        }
    }

    /// <summary>
    /// Escape clicks the visible OK button if there is one, otherwise the visible No button, by
    /// invoking its onClick listeners. With only the ad button showing, or no buttons at all,
    /// nothing happens.
    /// </summary>
    private void OverrideBackButton()
    {        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (okButton.activeInHierarchy)
            {
                okButton.GetComponent<Button>().onClick.Invoke();
                return;
            }

            if (noButton.activeInHierarchy)
            {
                this.noButton.GetComponent<Button>().onClick.Invoke();
                return;
            }
        }
    }

    /// <summary>
    /// First closes the prompt, which also fires its callback with false. It then tries the AdMob
    /// path when that mediation is selected and an ad is ready. Otherwise it uses the Unity Ads
    /// "rewardedVideo" placement when that mediation is selected and ready, or whenever running in
    /// the editor. If neither applies, it plays an error sound and shows an ad-not-available
    /// prompt.
    /// </summary>
    public void ShowRewardedVideo()
    {
        HideGenericPromptMenu();

        if (AdMobManager.mediation == Mediation.AdMob && AdMobManager.Instance.isAdReady)
        {
            Debug.Log("Playing AdMob Ads");
            // AdMobManager reports success as a bool, which is routed to HandleShowResult.
            AdMobManager.Instance.ShowVideo((ret) => {HandleShowResult(ret);});
        }
        else if ((AdMobManager.mediation == Mediation.UnityAds && Advertisement.IsReady()) || Application.isEditor)
        {
            Debug.Log("Falling back on Unity Ads");
            AudioManager.Instance.Play("event:/UI/Confirm");
            ShowOptions options = new ShowOptions();
            // Unity Ads reports a ShowResult, which goes to HandleUnityAdsShowResult instead.
            options.resultCallback = HandleUnityAdsShowResult;
            Advertisement.Show("rewardedVideo", options);
        }else
        {
            AudioManager.Instance.Play("event:/UI/Error");
            Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.AdNotAvailable).GetStringDataByIndex(GameManager.language),
                null
            ));
        }
    }

    void HandleShowResult(bool result)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewAds);
        if (result)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            // Saving the time of this ad event restarts the one-hour wait before
            // ShowGenericPromptMenu can suggest another coin ad.
            PlayerDataManager.Instance.SaveAdEvent(UnbiasedTime.Instance.Now());
            List<Reward> rewardList = new List<Reward>();
            // Random.Range with int bounds excludes the upper bound, so a three-entry
            // adCoinRewards array yields index 0, 1 or 2.
            rewardList.Add(new Reward(RewardType.COIN, GameSettings.adCoinRewards[UnityEngine.Random.Range(0,GameSettings.adCoinRewards.Length)]));
            RewardManager.Instance.InitializeAndSaveRewards(rewardList, Rarity.COMMON, true);
            RewardManager.Instance.ShowRewardMenu();
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRewardedAds);
        }
        else if (!result)
        {
            Debug.LogWarning("Video failed to show");
            // Reuses this prompt with an upper-cased localised title and a failure text from
            // PromptsDB. The PromptCallback that ran earlier is no longer reachable once
            // promptData is replaced.
            Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.AdFailed).GetStringDataByIndex(GameManager.language),
                null
            ));
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnFailedAds);
        }
    }

    /// <summary>
    /// Finished takes the same reward path as HandleShowResult. Skipped and Failed each show their
    /// own localised error prompt and report a separate action, and neither saves an ad time or
    /// grants a reward.
    /// </summary>
    void HandleUnityAdsShowResult(ShowResult result)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewAds);
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            PlayerDataManager.Instance.SaveAdEvent(UnbiasedTime.Instance.Now());
            List<Reward> rewardList = new List<Reward>();
            rewardList.Add(new Reward(RewardType.COIN, GameSettings.adCoinRewards[UnityEngine.Random.Range(0,GameSettings.adCoinRewards.Length)]));
            RewardManager.Instance.InitializeAndSaveRewards(rewardList, Rarity.COMMON, true);
            RewardManager.Instance.ShowRewardMenu();
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRewardedAds);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.AdSkipped).GetStringDataByIndex(GameManager.language),
                null
            ));
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSkippedAds);
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogWarning("Video failed to show");
            Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.AdFailed).GetStringDataByIndex(GameManager.language),
                null
            ));
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnFailedAds);
        }
    }

    /// <summary>
    /// Closes the busy screen, then shows the caller's message under the localised upper-case title
    /// on the RED background. The message still passes through the {0} formatting and backslash-n
    /// conversion in ShowGenericPromptMenu.
    /// </summary>
    public void ShowError(string message){
        BusyScreen.Instance.Hide();
        ShowGenericPromptMenu(new GenericPromptData(
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(),
            message,
            null,
            PopUpColor.RED
        ));
    }
}
