/*
 * Checks the start-up flow by running Host.Run for set durations and asserting the active scene
 * and objects in between. The Intro scene leads to the main menu through one loader and a
 * PlayerPrefs key, and the menu's PlayGame fades its music and loads the selected level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The start: the intro hands over to the loader and the main menu, and Fly loads the selected level.</summary>
public class StartTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts from a new scene with scenes
    /// registered.
    /// </summary>
    public StartTests()
    {
        Helper.NewScene();
        Scenes.Register();
    }

    [Fact]
    public void IntroFadesThenLoaderLoadsMainMenu()
    {
        SceneManager.LoadScene("Intro");
        Input.anyKey = true;

        // At 4.7 the Intro is still active with one loader queued. After 1.1 more (5.8 in all) the
        // menu is active.
        Host.Run(4.7f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.Single(Object.FindObjectsOfType<LoadLevel>());
        Assert.Equal("Main Menu", PlayerPrefs.GetString("LEVEL_TO_LOAD"));

        Host.Run(1.1f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Single(Object.FindObjectsOfType<MainMenuUI>());
    }

    [Fact]
    public void FlyCreatesOneLoaderFadesMusicAndLoadsSelectedLevel()
    {
        SceneManager.LoadScene("Main Menu");
        Host.Run(3.5f);
        MainMenuUI menu = Object.FindObjectsOfType<MainMenuUI>()[0];
        AudioSource music = menu.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        menu.SelectNextLocation();
        menu.PlayGame();
        // The second call checks that repeated PlayGame adds no second loader.
        menu.PlayGame();
        Assert.Single(Object.FindObjectsOfType<LoadLevel>());

        // At 0.9 the music is silent but the menu remains. After 0.3 more (1.2 in all), the level
        // at index 1, chosen by SelectNextLocation, is active.
        Host.Run(0.9f);
        Assert.False(music.isPlaying);
        Assert.Equal(0f, music.volume);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);

        Host.Run(0.3f);
        Assert.Equal(Scenes.Levels[1], SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectsOfType<PlaneBody>()[0]);
    }
}
