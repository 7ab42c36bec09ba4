using System;
using System.IO;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>Starts the game afresh for each test, as the host does: own save folder, empty server, the start-up methods, scene 0.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayFabServer.Reset();
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Debug.messages.Clear();
        // The ad network's video is one object for the whole process: drop the listeners of earlier tests' games.
        foreach (var field in typeof(GoogleMobileAds.Api.RewardBasedVideoAd).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(GoogleMobileAds.Api.RewardBasedVideoAd.Instance, null);
    }

    protected void Boot() { typeof(GameManager).Assembly.GetTypes(); Engine.Boot(); Engine.Step(Frame); }

    /// <summary>Whether the menu of that id shows, as its listener leaves it (a missing listener fails).</summary>
    protected static bool Shown(string menuID) { return Array.Find(Object.FindObjectsOfType<MenuEventListener>(), m => m.menuID == menuID).canvasGroup.alpha == 1f; }

    protected const float Frame = 1f / 30f;
    protected static void Wait(float seconds) { Engine.Run(seconds, Frame); }

    /// <summary>A returning player past the tutorial: boots, runs before (saved state the menu reads when it opens), plays
    /// as guest from the Preloader and waits in the Menu until its scripts have started.</summary>
    protected void EnterMenu(Action before = null)
    {
        Boot();
        Wait(0.5f);
        PlayerDataManager.Instance.SavePlayerProgress(GameSettings.dailyRewardsCheckAtProgress, false);
        SeenTheTutorialDialogs();
        if (before != null) before();
        Object.FindObjectOfType<Preloader>().PlayAsGuest();
        for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != "Menu"; i++) Engine.Step(Frame);
        Xunit.Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Wait(1.2f);
    }

    /// <summary>The campaign's dialog triggers as a player past the tutorial has them: each one done.</summary>
    protected static void SeenTheTutorialDialogs()
    {
        for (int i = 0; i < DialogTriggerManager.Instance.mainCampaignTriggerData.dialogTriggerEntries.Count; i++) PlayerDataManager.Instance.SaveMainTrigger(i);
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
