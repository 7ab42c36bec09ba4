/*
 * Tests startup: Boot shows Splashscreen, one second later Preloader is active with a Systems
 * object named GameManager, and a stored InitLaunchCheck value decides whether the first-launch
 * canvas shows or Game loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashscreenLoadsPreloaderAndMakesTheSystemsObject()
    {
        Boot();
        Assert.Equal("Splashscreen", SceneManager.GetActiveScene().name);
        Wait(1f);
        Assert.Equal("Preloader", SceneManager.GetActiveScene().name);
        GameObject systems = GameObject.FindGameObjectWithTag("Systems");
        Assert.Equal("GameManager", systems.name);
        Assert.NotNull(GameManager.Instance);
    }

    [Fact]
    public void FreshInstallShowsTheFirstLaunchCanvas()
    {
        Boot();
        Wait(1f);
        Preloader preloader = Object.FindObjectOfType<Preloader>();
        Assert.True(preloader.initLaunchCanvas.activeSelf);
        // Four seconds in, a fresh install is still in Preloader, while a returning player reaches
        // Game by three.
        Wait(3f);
        Assert.Equal("Preloader", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReturningPlayerGoesOnToTheGame()
    {
        // Set before Boot so the value is already stored when Preloader starts.
        PlayerPrefs.SetInt("InitLaunchCheck", 1);
        Boot();
        Wait(1f);
        Assert.False(Object.FindObjectOfType<Preloader>().initLaunchCanvas.activeSelf);
        Wait(2f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }
}
