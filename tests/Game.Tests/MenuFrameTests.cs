/*
 * Drives the Menu, Intro and Game scenes frame by frame on a fixed title data file to check the
 * menu stack and back key, prompt callbacks, story paging, scripted dialog, ads, analytics, push,
 * social links and hidden stuff. The constructor points the server at the JSON beside the source
 * file and resets it again, after the base constructor has already reset everything else. Most
 * tests enter the Menu through ToMenu, which boots, waits, runs an optional setup hook, loads the
 * scene and waits again. They then act through helpers that click buttons, press the back key or
 * step time, and they compare text against rows read in the current language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Menus and back key, prompts, story and dialog, ads, analytics and push, social links, hidden stuff;
/// played on the title data of AccountTitleData.json (beside this file).</summary>
public class MenuFrameTests : GameTest, IDisposable
{
    /// <summary>
    /// CallerFilePath fills in the path of this source file when it is compiled, so the JSON is
    /// found beside the source and not beside the build output.
    /// </summary>
    static string TitleData([CallerFilePath] string here = "") { return Path.Combine(Path.GetDirectoryName(here), "AccountTitleData.json"); }

    public MenuFrameTests()
    {
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, TitleData());
        // The base constructor already called Reset before this variable was set, so the server is
        // reset again to load this title data.
        PlayFabServer.Reset();
    }

    /// <summary>
    /// As an explicit interface implementation, this runs when the test is disposed through
    /// IDisposable; clearing the variable first keeps later tests from inheriting this title data
    /// path.
    /// </summary>
    void IDisposable.Dispose()
    {
        Environment.SetEnvironmentVariable(PlayFabServer.TitleDataVariable, null);
        base.Dispose();
    }

    /// <summary>
    /// Returns null when no such object exists, and callers dereference the result directly, so a
    /// missing component fails the test with an exception.
    /// </summary>
    static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    static PlayerDataManager Player { get { return PlayerDataManager.Instance; } }
    static GenericPromptManager Prompts { get { return GenericPromptManager.Instance; } }
    /// <summary>
    /// The column comes from GameManager.language at call time, so changing the language before
    /// calling this changes the expected text.
    /// </summary>
    static string UI(Google2u.UIDB.rowIds id) { return Google2u.UIDB.Instance.GetRow(id).GetStringDataByIndex(GameManager.language); }
    static string Prompt(Google2u.PromptsDB.rowIds id) { return Google2u.PromptsDB.Instance.GetRow(id).GetStringDataByIndex(GameManager.language); }
    static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); }
    /// <summary>
    /// Marks Escape as pressed, then steps one frame so that back-key scripts can react within that
    /// frame.
    /// </summary>
    static void PressBack() { Input.SetKeyDown(KeyCode.Escape); Engine.Step(Frame); }

    /// <summary>Boots, lets the stores resolve and the ads ask for consent, runs before, then opens the Menu.</summary>
    void ToMenu(Action before = null)
    {
        Boot();
        Wait(1.2f);
        // Runs after boot so the singletons exist, but before the Menu loads, so the menu's
        // scripts read the changed state when they start.
        if (before != null) before();
        SceneManager.LoadScene("Menu");
        Wait(0.5f);
    }

    // ---- The jobs

    [Fact]
    public void MenuButtonsStackMenusAndTheBackKeyAsksToQuitAndSaves()
    {
        ToMenu();
        MenuEventListener settings = GameObject.Find("SettingsMenu").GetComponent<MenuEventListener>();
        Live<MenuButton>().ShowMenuAndStack("SettingsMenu");
        Assert.Equal(1f, settings.canvasGroup.alpha);
        Assert.Contains("SettingsMenu", MenuEventManager.Instance.menuStack);
        // The first press pops the settings menu, and the stack is empty afterwards.
        PressBack();
        Assert.Equal(0f, settings.canvasGroup.alpha);
        Assert.Empty(MenuEventManager.Instance.menuStack);

        // With nothing left to pop, the back key opens the quit prompt instead; Yes leads to the
        // saving prompt, and OK leads to the quit request.
        PressBack();
        Assert.Equal(UI(Google2u.UIDB.rowIds.ExitGameDescription), Prompts.promptData.body);
        Click(Prompts.yesButton);
        Assert.Equal(UI(Google2u.UIDB.rowIds.SavingGame), Prompts.promptData.body);
        Click(Prompts.okButton);
        Wait(0.5f);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PromptAnswersReachTheirCallbacksAndTheAdPromptPaysCoins()
    {
        ToMenu();
        Click(Prompts.yesButton);   // the ads' consent
        Wait(0.1f);
        var answers = new List<bool>();
        // The callback is answers.Add, so each press appends its bool: Yes and then No should
        // leave { true, false }.
        GenericPromptData question = new GenericPromptData("Q", "Sure?", null, null, PopUpColor.BLUE, ButtonOption.DOUBLE, answers.Add);
        Prompts.ShowGenericPromptMenu(question);
        Assert.True(Prompts.yesButton.activeSelf && Prompts.noButton.activeSelf && !Prompts.okButton.activeSelf);
        Assert.True(Prompts.backgrounds[(int)PopUpColor.BLUE].activeSelf);
        Click(Prompts.yesButton);
        Prompts.ShowGenericPromptMenu(question);
        Click(Prompts.noButton);
        Assert.Equal(new List<bool> { true, false }, answers);

        int gold = Player.GetPlayerGold();
        // The second argument true makes the prompt show its ad button, as the next line asserts.
        Prompts.ShowGenericPromptMenu(new GenericPromptData("", "Out of coins"), true);
        Assert.True(Prompts.adButton.activeSelf);
        Click(Prompts.adButton);
        Wait(0.5f);
        // The reward is one of several values, so the test checks that the gain is in
        // adCoinRewards; 200 gold before and 250 after passes if 50 is in the list.
        Assert.Contains(Player.GetPlayerGold() - gold, GameSettings.adCoinRewards);
    }

    [Fact]
    public void StoryPagesThroughToTheFirstLevel()
    {
        Boot();
        Wait(1.2f);
        // Clearing here leaves only the intro's log lines for the checks that follow.
        Debug.messages.Clear();
        SceneManager.LoadScene("Intro");
        Wait(1f);
        StoryController story = Live<StoryController>();
        Assert.True(story.transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("Log: Want to hear how it all began? (Y/N)", Debug.messages);
        Input.SetKeyDown(KeyCode.Y);
        Wait(0.1f);
        Assert.Contains("Log: Then sit back and watch.", Debug.messages);
        GameManager.language = (int)Language.Japanese;     // as the settings leave it, for the battle's dialog
        // Three LoadNextScene calls, each followed by a one-second wait, page through the story;
        // the extra wait afterwards lets the Game scene load.
        for (int page = 1; page <= 3; page++)
        {
            story.LoadNextScene();
            Wait(1f);
        }
        Wait(1f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("C0L0", GameManager.Instance.GetCurrentLevelData().name);
        // Its tutorial dialog runs in the chosen language.
        Wait(4f);
        // The Japanese folder in the logged path follows from the language set before the paging
        // loop.
        Assert.Contains(Debug.messages, m => m.EndsWith("CombatTutorial/Japanese/CombatTutorial. Result: True"));
    }

    [Fact]
    public void MenuDialogRunsItsScriptWithCommandsAndTutorialSteps()
    {
        // Saving progress 4 before the Menu loads makes the menu open straight into its campaign
        // dialog, which the next assertions find active.
        ToMenu(() => { Player.SavePlayerProgress(4, false); GameManager.language = (int)Language.Korean; });
        DialogMenu dialog = DialogMenu.Instance;
        Assert.Equal(DialogState.Active, dialog.dialogState);
        int gold = Player.GetPlayerGold();
        Wait(3f);
        dialog.NextResponse();      // Chloe's welcome
        Wait(3f);
        dialog.NextResponse();      // Buddy's coins
        // Gold rises by exactly 100 after the second line, which the script's command grants.
        Assert.Equal(gold + 100, Player.GetPlayerGold());
        Wait(1f);
        dialog.NextResponse();      // the notice; then the tutorial step and the two answers
        Assert.Equal(1, TutorialManager.currentStep);
        Assert.Equal("Show me around", dialog.firstResponseLabel.text);
        dialog.FirstResponse();
        Wait(3f);
        dialog.NextResponse();
        Assert.Equal(DialogState.Inactive, dialog.dialogState);
        Assert.False(TutorialManager.ShowTutorial());
        Assert.True(Player.GetMainTriggerProgress(5));

        // An answer that leads to a section opening with a question shows that question's two answers.
        dialog.StartDialog("<styles>\nstyle:C,speaker:Chloe;\n</styles>\n=== Entry ===\n&=Yes&&No;\n->Ask;\n->Ask;\n=== End ===\n=== Ask ===\n&=Red&&Blue;\n!~End;\n!~End;\n=== End ===\n",
            DialogLayout.Threaded, DialogInteractionMode.Panel, true);
        Wait(0.2f);
        // The first answer follows ->Ask, and that section opens with another question, so the
        // double option shows Red and Blue.
        dialog.FirstResponse();
        Assert.True(dialog.doubleOption.activeSelf);
        Assert.Equal("Blue", dialog.secondResponseLabel.text);
    }

    [Fact]
    public void AdsAskForConsentAndThePeriodicAdPaysCoins()
    {
        ToMenu();
        // The first prompt in the Menu is the teal consent prompt; answering Yes records consent,
        // enables personalized ads and readies an ad.
        Assert.Equal(PopUpColor.TEAL, Prompts.promptData.popUpColor);
        Click(Prompts.yesButton);
        Wait(0.1f);
        Assert.True(Player.hasAskedForConsent);
        Assert.True(Player.hasPersonalizedAds);
        Assert.True(AdMobManager.Instance.isAdReady);

        int gold = Player.GetPlayerGold();
        Live<PeriodicAdsManager>().ShowRewardedVideo();
        // The 1.1 seconds let the video finish and pay its reward.
        Wait(1.1f);
        Assert.Contains(Player.GetPlayerGold() - gold, GameSettings.adCoinRewards);
        // An immediate second call finds no ad ready and shows the AdNotAvailable prompt text.
        Live<PeriodicAdsManager>().ShowRewardedVideo();
        Assert.Equal(Prompt(Google2u.PromptsDB.rowIds.AdNotAvailable), Prompts.promptData.body);
    }

    [Fact]
    public void AnalyticsReportsDailyAndPushRegistersWithAToken()
    {
        ToMenu();
        // A timestamp within a minute of now shows that the daily event was recorded during this
        // boot.
        Assert.InRange((DateTime.Now - Player.GetLastDailyAnalyticsEvent()).TotalMinutes, 0, 1);
        Assert.NotEmpty(AndroidPushNotificationsManager.Instance.pushToken);
        Assert.Equal(PushNotificationState.Registered, PushNotificationManager.state);
        Live<PushNotificationButton>().TogglePushNotifications();
        Assert.Equal(PushNotificationState.Unregistered, PushNotificationManager.state);
        Assert.Equal("[✖]", Live<PushNotificationButton>().label.text);
    }

    [Fact]
    public void CommunityTopicAndFacebookVisitReward()
    {
        ToMenu();
        // The list is static, so clearing it lets the exact-sequence assertion ignore views opened
        // by earlier tests.
        KTPlayAndroid.shownViews.Clear();
        Live<KTPlayButton>().ShowKTPlayCommunityMenu();
        Live<KTPlayTopicLoader>().LoadTopic("42");
        Assert.Equal(new List<string> { "community", "deeplink:ktplay://topic?topic_id=42" }, KTPlayAndroid.shownViews);

        int crystals = Player.GetPlayerCrystal();
        Live<FBLikeButton>().GoToWebURL("https://facebook.example/page");
        Assert.Equal("https://facebook.example/page", Application.openedURLs.Last());
        // Sending focus mimics the player returning from the browser, which is when the visit is
        // rewarded with crystals.
        Engine.SendApplicationEvent("OnApplicationFocus", true);
        Wait(0.5f);
        Assert.True(Player.hasVisitedFacebook);
        Assert.Equal(crystals + GameSettings.facebookVisitCrystals, Player.GetPlayerCrystal());

        Live<AppReviewButton>().RequestReview();
        // Answering Yes to the review prompt opens the store page.
        GenericPromptManager.Instance.RespondYes();
        Assert.Equal(GameSettings.googleStorePage, Application.openedURLs.Last());
    }

    [Fact]
    public void HiddenStuffIsFoundOneLootEachWithABonusOncePerSet()
    {
        ToMenu();
        Wait(1f);
        // Only unfound nodes have interactable buttons, and a fresh hunt has ten of them.
        List<HiddenStuffNode> hidden = UnityEngine.Object.FindObjectsOfType<HiddenStuffNode>().Where(n => n.button.interactable).ToList();
        Assert.Equal(10, hidden.Count);
        Loot loot = HiddenStuffManager.loot;
        int before = LootDataManager.Instance.GetLootQuantity(loot);
        foreach (HiddenStuffNode node in hidden) node.GetStuff();
        Wait(0.2f);
        Assert.Equal(before + 10, LootDataManager.Instance.GetLootQuantity(loot));
        int crystals = Player.GetPlayerCrystal();
        // The second click pays nothing more, so crystals rise by 50 only once.
        Live<HiddenStuffManager>().OnButtonClick();
        Live<HiddenStuffManager>().OnButtonClick();
        Wait(0.5f);
        Assert.Equal(crystals + 50, Player.GetPlayerCrystal());
        Assert.True(Player.hasClaimedHiddenStuffHuntBonus);
    }

    // ---- The rules they rest on

    [Fact]
    public void BackKeyPopsTheLatestHandlerThenReturnsToTheMainHub()
    {
        ToMenu();
        int closed = 0;
        GameObject popupClose = new GameObject("PopupClose", typeof(Button));
        popupClose.GetComponent<Button>().onClick.AddListener(() => { closed++; popupClose.SetActive(false); });
        popupClose.AddComponent<AndroidBackButtonHandler>();
        // The newest handler is popped first: its button runs, which closes it and empties the
        // handler list.
        PressBack();
        Assert.Equal(1, closed);
        Assert.Empty(AndroidBackButtonManager.Instance.handlerList);

        // From panel 0, the back key returns to panel 2 and plays the back sound.
        ScrollSwipeManager.Instance.FocusPanel(0);
        PressBack();
        Assert.Equal(2, ScrollSwipeManager.Instance.GetCurrentPanel());
        Assert.Equal("event:/UI/Back", AudioManager.Instance.playedSFX.Last());

        // An inhibitor still enabled when a scene loads keeps the key from going back.
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("Inhibitor", typeof(AndroidBackButtonInhibitor)));
        // The inhibitor survived the load through DontDestroyOnLoad, so after the reload the back
        // key leaves the focus on panel 0.
        SceneManager.LoadScene("Menu");
        Wait(0.5f);
        ScrollSwipeManager.Instance.FocusPanel(0);
        PressBack();
        Assert.Equal(0, ScrollSwipeManager.Instance.GetCurrentPanel());
    }

    [Fact]
    public void BackKeyDuringADialogOnlyWarns()
    {
        ToMenu(() => Player.SavePlayerProgress(4, false));
        PressBack();
        // The warning label shows the upper-cased CannotGoBackTutorial text, and the dialog stays
        // active.
        Assert.Equal(UI(Google2u.UIDB.rowIds.CannotGoBackTutorial).ToUpper(), QuickPrompter.Instance.label.text);
        Assert.Equal(DialogState.Active, DialogMenu.Instance.dialogState);
    }

    [Fact]
    public void HiddenStuffGrowsBackAfterADay()
    {
        ToMenu();
        Wait(1f);
        List<HiddenStuff> first = Player.GetHiddenStuffList();
        foreach (HiddenStuffNode node in UnityEngine.Object.FindObjectsOfType<HiddenStuffNode>().Where(n => n.button.interactable)) node.GetStuff();
        Player.SetHiddenStuffHuntBonusClaimedState(true);
        // An event dated 30 hours before server time is more than a day old, so reloading the Menu
        // regrows all ten items and clears the bonus flag.
        Player.SaveHiddenStuffEvent(ServerTime.Instance.now.AddHours(-30));
        SceneManager.LoadScene("Menu");
        Wait(1f);
        Assert.Equal(10, Player.GetHiddenStuffList().Count(s => !s.isFound));
        Assert.False(Player.hasClaimedHiddenStuffHuntBonus);
    }
}
