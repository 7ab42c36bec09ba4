/*
 * Tests the account side of the game by booting it, driving the Preloader, the menu managers and
 * the prompts directly, and asserting on scenes, PlayerPrefs, the encrypted local save and PlayFab
 * user data. The constructor hooks SceneManager.sceneLoaded so each test keeps its own record of
 * loaded scenes, and ToPreloader clears that record after the boot, so Contains checks only see
 * loads caused by the test's own steps. ToMenu and Relaunch build on ToPreloader. Cloud and Saved
 * read back the two copies of the save, both encrypted JSON of PlayerData. Steps that finish
 * through callbacks or scene changes are followed by a Wait before anything is asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Guest play, sign-ins, background login and cloud resolve, saving, server clock and config, settings, reset.</summary>
public class AccountTests : GameTest
{
    /// <summary>
    /// Reaches a scene's component by its type rather than through a singleton; this gives the
    /// first loaded object of type T, or null if there is none.
    /// </summary>
    static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    static PlayerDataManager Player { get { return PlayerDataManager.Instance; } }

    /// <summary>
    /// Names of the scenes loaded since the last ToPreloader, in load order. Contains checks on it
    /// still pass after the Splashscreen has given way to another scene.
    /// </summary>
    readonly List<string> loadedScenes = new List<string>();

    public AccountTests()
    {
        // xUnit makes a new instance for each test, so each test fills its own list.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode) { loadedScenes.Add(scene.name); }

    /// <summary>Boots and waits in the Preloader until the background login has resolved the stores.</summary>
    void ToPreloader() { Boot(); Wait(1.2f); loadedScenes.Clear(); }

    /// <summary>Boots, lets the stores resolve, runs before, then opens the Menu.</summary>
    void ToMenu(Action before = null)
    {
        // Anything before saves, such as gold or progress, is written after the stores resolve and
        // before the Menu loads, so the Menu starts from it.
        ToPreloader();
        if (before != null) before();
        SceneManager.LoadScene("Menu");
        Wait(0.5f);
    }

    /// <summary>The next launch of the game on this device: same save folder, same server.</summary>
    void Relaunch()
    {
        // Used after a save to check what a fresh boot reads back, as in ProgressIsSaved (1234
        // gold) and CloudResolve (9999 gold).
        Engine.Reset();
        ToPreloader();
    }

    /// <summary>
    /// The body of the last prompt given to GenericPromptManager. A test can blank it by assigning
    /// default(GenericPromptData), as SignInsWithoutInternet does between its two checks.
    /// </summary>
    static string PromptBody { get { return GenericPromptManager.Instance.promptData.body; } }
    /// <summary>
    /// The expected text is looked up in the column of the current GameManager.language, so the
    /// check still holds after a language change.
    /// </summary>
    static string Prompt(Google2u.PromptsDB.rowIds id) { return Google2u.PromptsDB.Instance.GetRow(id).GetStringDataByIndex(GameManager.language); }

    static string Cloud(string key)
    {
        string value = null;
        // The answer comes through the callback, and the Wait below gives it time to fill value.
        // On the error callback value stays null, which BackgroundLogin's NotNull check would
        // report.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { key } }, r => value = r.Data[key].Value, e => { });
        Wait(0.1f);
        return value;
    }

    static PlayerData Saved()
    {
        // The local copy is decrypted and parsed the same way as the cloud copy in
        // ProgressIsSaved, so both stores hold the same encrypted JSON of PlayerData.
        return JsonUtility.FromJson<PlayerData>(Decrypt.DecryptString(File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerSaveData"))));
    }

    // ---- The jobs

    [Fact]
    public void PlayAsGuestLaunchesTheTutorialLevel()
    {
        ToPreloader();
        Live<Preloader>().PlayAsGuest();
        // Asserted before any Wait: PlayAsGuest sets the first-launch flag at once, ahead of the
        // scene change.
        Assert.Equal(1, PlayerPrefs.GetInt("InitLaunchCheck"));
        Wait(1f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        // A guest on a fresh install starts at C0L0, the tutorial's first level.
        Assert.Equal("C0L0", GameManager.Instance.GetCurrentLevelData().name);
    }

    [Fact]
    public void GameServiceSignInLogsIntoPlayFabAndRestarts()
    {
        ToPreloader();
        Live<Preloader>().LaunchWithGameService();
        Wait(1f);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, PlayerPrefs.GetInt("UseGameService"));
        Assert.Equal(CloudDataState.Done, PlayFabManager.Instance.cloudDataState);
        Assert.Contains("Splashscreen", loadedScenes);
    }

    [Fact]
    public void KTPlaySignInLogsIntoPlayFabAndRestarts()
    {
        ToPreloader();
        // Taken before the sign-in, so the NotEqual below shows that KTPlay moved PlayFab onto
        // another account than the one from the background boot.
        string deviceAccount = PlayFabManager.Instance.playerID;
        Live<Preloader>().LaunchKTPlay();
        Wait(1f);
        Assert.True(KTAccountManager.isLoggedIn());
        Assert.NotEqual(deviceAccount, PlayFabManager.Instance.playerID);
        Assert.Contains("Splashscreen", loadedScenes);
    }

    [Fact]
    public void BackgroundLoginResolvesTheSevenStores()
    {
        ToPreloader();
        Assert.True(PlayFabManager.loggedIn);
        Assert.Equal(CloudDataState.Done, PlayFabManager.Instance.cloudDataState);
        // A non-null cloud value shows that the background login wrote this store to PlayFab.
        Assert.NotNull(Cloud("DailyTaskData"));
    }

    [Fact]
    public void ProgressIsSavedLocallyAndToTheCloudAndReadBack()
    {
        ToPreloader();
        Player.SavePlayerGold(1234, true);
        // The wait covers both the local write and the cloud round trip before either copy is
        // read.
        Wait(0.3f);
        Assert.Equal(1234, Saved().gold);
        Assert.Equal(1234, JsonUtility.FromJson<PlayerData>(Decrypt.DecryptString(Cloud("PlayerSaveData"))).gold);
        Relaunch();
        Assert.Equal(1234, Player.GetPlayerGold());
    }

    [Fact]
    public void ServerClockTicksAndGameConfigIsReadOnEnteringTheMenu()
    {
        ToPreloader();
        // default(DateTime) would mean the server time was never received.
        DateTime start = ServerTime.Instance.now;
        Assert.NotEqual(default(DateTime), start);
        Wait(2f);
        // After two seconds of game time the clock must have moved 1 to 3 seconds, so it advances
        // rather than keeping the login's reading.
        Assert.InRange((ServerTime.Instance.now - start).TotalSeconds, 1, 3);
        // The value is written after boot and before the Menu loads, so only a read on entering
        // the Menu can bring 2 into GameConfig.
        PlayFabServer.UpdateUserReadOnlyData(PlayFabManager.Instance.playerID, "LevelBalancing", "2");
        SceneManager.LoadScene("Menu");
        Wait(0.3f);
        Assert.Equal(2, GameConfig.Instance.levelBalancing);
    }

    [Fact]
    public void SettingsToggleMusicSoundPowerSaveAndLanguage()
    {
        ToMenu();
        SettingsManager settings = Live<SettingsManager>();
        Assert.Equal("event:/BGM/ThemeBGM", AudioManager.Instance.currentBGM);
        settings.ToggleMusic();
        Assert.False(AudioManager.Instance.isBGMPlaying);
        settings.ToggleSound();
        // Music and sound start on, so one toggle each leaves both prefs at 0, while power save
        // turns on and reads 1.
        settings.TogglePowerSave();
        Assert.Equal(0, PlayerPrefs.GetInt("BGM"));
        Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
        Assert.True(settings.bgmSlash.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PowerSaveMode"));
        // From English, one press gives Japanese, the first step of the cycle checked in
        // LanguageCycles.
        settings.languageToggler.ToggleLanguage();
        Assert.Equal((int)LANGUAGE.Japanese, GameManager.language);
        settings.CloseSettingsMenu();
        // A language change makes closing the settings ask for a restart; the OK button's
        // listeners restart through the Splashscreen.
        Assert.Equal(Prompt(Google2u.PromptsDB.rowIds.TranslationUpdate), PromptBody);
        GenericPromptManager.Instance.okButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Wait(1f);
        Assert.Contains("Splashscreen", loadedScenes);
    }

    [Fact]
    public void NicknameOfASignedInPlayerIsUpdatedOnKTPlayAndPlayFab()
    {
        // The KTPlay sign-in runs in ToMenu's before step, so the Menu opens with a signed-in
        // player.
        ToMenu(() => { Live<Preloader>().LaunchKTPlay(); Wait(0.2f); });
        NicknameManager nickname = Live<NicknameManager>();
        nickname.inputField.ActivateInputField();
        nickname.inputField.text = "Zapper";
        nickname.SetNickname();
        Wait(0.2f);
        Assert.Equal("Zapper", PlayFabManager.Instance.displayName);
        Assert.Equal("Zapper", KTAccountManager.CurrentAccount().nickname);
        Assert.Equal("Your nickname was updated", PromptBody);
    }

    [Fact]
    public void GuestNicknameIsRefusedWithoutLeavingTheBusyScreen()
    {
        ToMenu();
        NicknameManager nickname = Live<NicknameManager>();
        nickname.inputField.ActivateInputField();
        nickname.inputField.text = "Zapper";
        nickname.SetNickname();
        Wait(0.2f);
        // With no KTPlay sign-in, the nickname update fails and the failure prompt shows.
        Assert.Equal("Could not update nickname. Try again later", PromptBody);
        // The busy screen's private screen object is read by reflection: after the refusal it must
        // be hidden again.
        Assert.False(((GameObject)typeof(BusyScreen).GetField("screen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(BusyScreen.Instance)).activeSelf);
    }

    [Fact]
    public void ResetGameErasesAllDataAndRestarts()
    {
        // 4321 gold is saved first, so the 500 below can only come from the reset.
        ToMenu(() => Player.SavePlayerGold(4321, true));
        Live<ResetGameButton>().OnClickResetGame();
        // Answers yes to the confirmation that OnClickResetGame opens; five seconds cover the
        // erase and the restart.
        GenericPromptManager.Instance.RespondYes();
        Wait(5f);
        Assert.Contains("Splashscreen", loadedScenes);
        // A cleared flag makes the next start count as a first launch again.
        Assert.Equal(0, PlayerPrefs.GetInt("InitLaunchCheck"));
        Assert.Equal(500, Player.GetPlayerGold());
    }

    [Fact]
    public void DemoResetStartsTheStoryOver()
    {
        // Progress 6 is set first, so the 0 below shows the demo reset cleared it.
        ToMenu(() => Player.SavePlayerProgress(6, false));
        Live<DemoResetButton>().ResetDemo();
        Wait(1f);
        Assert.Equal(0, Player.GetPlayerProgress());
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }

    // ---- The rules they rest on

    [Fact]
    public void SignInsWithoutInternetShowTheNoInternetPrompt()
    {
        ToPreloader();
        // No Wait follows the sign-in calls, so the prompt must appear at once from the
        // reachability check.
        Application.internetReachability = NetworkReachability.NotReachable;
        Live<Preloader>().LaunchWithGameService();
        Assert.Equal(Prompt(Google2u.PromptsDB.rowIds.NoInternet), PromptBody);
        // Blanks the first prompt, so the second assertion passes only if the KTPlay sign-in shows
        // its own prompt.
        GenericPromptManager.Instance.promptData = default(GenericPromptData);
        Live<Preloader>().LaunchKTPlay();
        Assert.Equal(Prompt(Google2u.PromptsDB.rowIds.NoInternet), PromptBody);
    }

    [Fact]
    public void KTPlayLoginViewCancelPlaysBackAndAnErrorShowsARedPrompt()
    {
        ToPreloader();
        try
        {
            // The KTPlay login view fails with this message. The cancel message only plays the
            // back sound, while another message is shown in a red prompt. The field is static, so
            // finally resets it for later tests.
            KTAccountManager.loginViewError = "User CANCELLED";
            Live<Preloader>().LaunchKTPlay();
            Assert.Equal("event:/UI/Back", AudioManager.Instance.playedSFX[AudioManager.Instance.playedSFX.Count - 1]);
            KTAccountManager.loginViewError = "Server busy";
            Live<Preloader>().LaunchKTPlay();
            Assert.Equal("Server busy", PromptBody);
            Assert.Equal(PopUpColor.RED, GenericPromptManager.Instance.promptData.popUpColor);
        }
        finally { KTAccountManager.loginViewError = null; }
    }

    [Fact]
    public void FailedSignInCallsBackAndLeavesTheFirstLaunchCanvas()
    {
        ToPreloader();
        // The PlayFab login is refused; the flow still goes on to the Splashscreen, and the cloud
        // state reads Failed.
        PlayFabServer.loginRefusal = "Service unavailable";
        Live<Preloader>().LaunchKTPlay();
        Wait(0.5f);
        Assert.Equal(CloudDataState.Failed, PlayFabManager.Instance.cloudDataState);
        Assert.Contains("Splashscreen", loadedScenes);
    }

    [Fact]
    public void OfflineLaunchSetsTheCloudStateOfflineAndPlaysOn()
    {
        // Set before Boot so the first login attempt already sees no network. InitLaunchCheck 1
        // skips the first-launch choice, so the game goes on into the Game scene.
        Application.internetReachability = NetworkReachability.NotReachable;
        PlayerPrefs.SetInt("InitLaunchCheck", 1);
        Boot();
        Wait(2f);
        Assert.Equal(CloudDataState.Offline, PlayFabManager.Instance.cloudDataState);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CloudResolveKeepsTheStoreWithMoreTransactions()
    {
        ToPreloader();
        // The cloud copy gets 100 more transactions than the local one and 9999 gold, so the
        // resolve at relaunch takes it.
        PlayerData richer = Saved();
        richer.gold = 9999;
        richer.transactions += 100;
        // Written to the cloud only, not to the local file, so only the resolve at relaunch can
        // bring it in.
        PlayFabManager.Instance.SaveDataToPlayFab("PlayerSaveData", Encrypt.EncryptString(JsonUtility.ToJson(richer)));
        Wait(0.1f);
        Relaunch();
        Assert.Equal(9999, Player.GetPlayerGold());

        // Now the cloud has 50 fewer transactions and 1 gold; the local 9999 must win.
        PlayerData poorer = Saved();
        poorer.gold = 1;
        poorer.transactions -= 50;
        PlayFabManager.Instance.SaveDataToPlayFab("PlayerSaveData", Encrypt.EncryptString(JsonUtility.ToJson(poorer)));
        Wait(0.1f);
        Relaunch();
        Assert.Equal(9999, Player.GetPlayerGold());
    }

    [Fact]
    public void LanguageCyclesThroughTheSupportedOnesOnly()
    {
        ToMenu();
        LanguageToggler toggler = Live<LanguageToggler>();
        var seen = new List<int>();
        // Four presses starting from English: Japanese, Chinese, Korean, then back to English.
        for (int i = 0; i < 4; i++)
        {
            toggler.ToggleLanguage();
            seen.Add(GameManager.language);
        }
        // The next of ten: Indonesian, Thai and Vietnamese lie past the tenth and are never reached.
        Assert.Equal(new List<int> { (int)LANGUAGE.Japanese, (int)LANGUAGE.Chinese, (int)LANGUAGE.Korean, (int)LANGUAGE.English }, seen);
    }
}
