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
}
