/*
 * Loads the example's Main Menu scene through SceneManager and drives MainMenuUI. The tests call
 * its handlers directly, or through Program.Click with a handler name and argument in one string,
 * then check the panels, labels, buttons and PlayerPrefs it leaves. Each change of screen fades,
 * so the tests wait with Host.Run before reading state. Requests made during a fade, or naming no
 * screen, are expected to be ignored. The constructor gives every test empty prefs, the registered
 * scenes and 1024 MB of graphics memory, which the first theory varies.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu through the example's "Main Menu" scene and its buttons' handlers.</summary>
public class MenuTests
{
    public MenuTests()
    {
        Helper.NewScene();
        Scenes.Register();
        SystemInfo.graphicsMemorySize = 1024;
    }

    /// <summary>Loads the menu and waits until its first screen has faded in.</summary>
    static MainMenuUI LoadMenu()
    {
        SceneManager.LoadScene("Main Menu");
        Host.Run(3.5f);
        return UnityEngine.Object.FindObjectsOfType<MainMenuUI>()[0];
    }

    /// <summary>
    /// Clicks the button whose handler and argument match, such as "ChangeState SelectAircraft",
    /// then waits for the fade.
    /// </summary>
    static MainMenuUI OpenScreen(string state)
    {
        MainMenuUI menu = LoadMenu();
        Assert.True(Program.Click("ChangeState " + state));
        Host.Run(3.5f);
        return menu;
    }

    /// <summary>
    /// Reads the value printed under a title: for Weather in
    /// "Weather:\n&lt;b&gt;&lt;size=20&gt;Fog&lt;/size&gt;" it gives Fog. A title with no such line
    /// gives an empty string, since a failed match's group value is empty.
    /// </summary>
    static string Label(UnityEngine.UI.Text stats, string title) =>
        Regex.Match(stats.text, Regex.Escape(title) + ":\n<b><size=20>(.*?)</size>").Groups[1].Value;

    /// <summary>
    /// The order matches the activeSelf arrays asserted below: main buttons, aircraft, location,
    /// conditions, settings, rate app.
    /// </summary>
    static GameObject[] Panels(MainMenuUI m) =>
        new[] { m.mainMenuButtons, m.selectAircraft, m.selectLocation, m.selectConditions, m.selectSettings, m.rateApp };

    /// <summary>
    /// The rows sit on each side of two cut-offs, with vram being memory plus 180. 332 and 333 give
    /// 512 and 513, where the first three quality buttons unlock. 576 and 577 give 756 and 757,
    /// where ultra unlocks and the maximum rises to 4.
    /// </summary>
    [Theory]
    [InlineData(332, false, false, 0, 0)]
    [InlineData(333, true, false, 3, 3)]
    [InlineData(576, true, false, 3, 3)]
    [InlineData(577, true, true, 3, 4)]
    public void StartSetsQualityBandFromVramAndFirstRunDefaults(int memory, bool standard, bool ultra, int defaultQuality, int maxQuality)
    {
        SystemInfo.graphicsMemorySize = memory;
        MainMenuUI menu = LoadMenu();

        Assert.Equal(memory + 180, menu.vram);
        Assert.Equal(standard, menu.standardQualityButton.interactable);
        Assert.Equal(standard, menu.goodQualityButton.interactable);
        Assert.Equal(standard, menu.highQualityButton.interactable);
        Assert.Equal(ultra, menu.ultraQualityButton.interactable);
        Assert.Equal(defaultQuality, menu.defaultQuality);
        Assert.Equal(maxQuality, menu.maxQuality);
        Assert.Equal(defaultQuality, PlayerPrefs.GetInt("UnityGraphicsQuality"));
        Assert.Equal(defaultQuality, QualitySettings.GetQualityLevel());
        // Antialiasing defaults on only from quality 2; fog is on and bloom off in every band.
        Assert.Equal(defaultQuality >= 2 ? 1 : 0, PlayerPrefs.GetInt("USER_GRAPHICS_OPTIONS_ANTIALIASING"));
        Assert.Equal(1, PlayerPrefs.GetInt("USER_GRAPHICS_OPTIONS_FOG"));
        Assert.Equal(0, PlayerPrefs.GetInt("USER_GRAPHICS_OPTIONS_BLOOM"));
    }

    [Fact]
    public void StartRestoresSavedPlaneAndLocationDefaultsConditionsAndPlaysMusic()
    {
        MainMenuUI menu = LoadMenu();
        Assert.Equal("Prefabs/Planes/A10C Thunderbolt", PlayerPrefs.GetString("PLANE_TO_LOAD"));
        Assert.Equal("MENUPLANE - A10C Thunderbolt", PlayerPrefs.GetString("PLANE_TO_LOAD_FOR_MENU"));
        Assert.Equal(0, PlayerPrefs.GetInt("CONDITIONS_TIME"));
        Assert.Equal(1, PlayerPrefs.GetInt("CONDITIONS_WEATHER"));
        Assert.Equal(100, PlayerPrefs.GetInt("CONDITIONS_CLOUDS"));
        Assert.True(menu.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.7f, menu.GetComponent<AudioSource>().volume);

        // Saved choices are set before the second load to show that Start keeps them rather than
        // the defaults.
        PlayerPrefs.SetString("PLANE_TO_LOAD_FOR_MENU", "MENUPLANE - F18");
        PlayerPrefs.SetInt("LOCATION_TO_LOAD_FOR_MENU", 1);
        PlayerPrefs.SetInt("CONDITIONS_TIME", 4);
        menu = LoadMenu();

        Assert.Equal("MENUPLANE - F18(Clone)", menu.thePlane.name);
        Assert.Same(menu.thePlanePivot, menu.thePlane.transform.parent);
        Assert.Equal(1, menu.selectedLocation);
        Assert.Equal(Scenes.Levels[1], PlayerPrefs.GetString("LEVEL_TO_LOAD"));
        Assert.Equal(4, PlayerPrefs.GetInt("CONDITIONS_TIME"));
    }

    [Fact]
    public void LaunchesCountedUntilEighthShowsRateScreenUnlessOptedOut()
    {
        PlayerPrefs.SetInt("LAUNCHED", 6);
        MainMenuUI menu = LoadMenu();
        // Each load adds one launch; the eighth opens the rate screen with only its panel active.
        Assert.Equal(7, PlayerPrefs.GetInt("LAUNCHED"));
        Assert.Equal(MainMenuUI.MainMenuState.MainMenu, menu.state);
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels(menu).Select(p => p.activeSelf));

        menu = LoadMenu();
        Assert.Equal(8, PlayerPrefs.GetInt("LAUNCHED"));
        Assert.Equal(MainMenuUI.MainMenuState.RateApp, menu.state);
        Assert.Equal(new[] { false, false, false, false, false, true }, Panels(menu).Select(p => p.activeSelf));

        PlayerPrefs.SetString("DONT_SHOW_RATE_APP", "true");
        menu = LoadMenu();
        // With the opt-out set, the count stays at 8 and the menu opens normally.
        Assert.Equal(8, PlayerPrefs.GetInt("LAUNCHED"));
        Assert.Equal(MainMenuUI.MainMenuState.MainMenu, menu.state);
    }

    [Fact]
    public void ChangeStateShowsOnePanelAndIgnoresRequestsWhileFadingOrUnknown()
    {
        SceneManager.LoadScene("Main Menu");
        // At 0.5 s the first fade is still running, so the SelectSettings request is expected to
        // be dropped.
        Host.Run(0.5f);
        MainMenuUI menu = UnityEngine.Object.FindObjectsOfType<MainMenuUI>()[0];
        menu.ChangeState("SelectSettings");
        Host.Run(3.5f);
        Assert.Equal(MainMenuUI.MainMenuState.MainMenu, menu.state);

        Assert.True(Program.Click("ChangeState SelectAircraft"));
        Host.Run(0.5f);
        // Half a second into the fade, the aircraft button's alpha is about 0.5; SelectLocation
        // asked for now is dropped too.
        Assert.Equal(0.5f, menu.aircraftButton.color.a, 1);
        menu.ChangeState("SelectLocation");
        Host.Run(3f);
        Assert.Equal(MainMenuUI.MainMenuState.SelectAircraft, menu.state);
        Assert.Equal(new[] { false, true, false, false, false, false }, Panels(menu).Select(p => p.activeSelf));
        Assert.Equal(1f, menu.backButton.color.a);

        // "Hangar" names no screen, so the state stays put.
        menu.ChangeState("Hangar");
        Host.Run(3.5f);
        Assert.Equal(MainMenuUI.MainMenuState.SelectAircraft, menu.state);
        menu.ChangeState("MainMenu");
        Host.Run(3.5f);
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels(menu).Select(p => p.activeSelf));
        Assert.Equal(1f, menu.flyButton.color.a);
    }

    [Fact]
    public void AircraftPreviewLoadsOntoPivotStopsAtEndsAndIsSaved()
    {
        MainMenuUI menu = OpenScreen("SelectAircraft");
        GameObject first = menu.thePlane;
        // At index 0, going back keeps the same plane object and hides the left arrow.
        menu.SelectPreviousAircraft();
        Host.Run(0.1f);
        Assert.Same(first, menu.thePlane);
        Assert.False(menu.leftArrowButton.gameObject.activeSelf);

        menu.SelectNextAircraft();
        Host.Run(0.1f);
        // The old plane is destroyed, so it compares equal to null through Unity's operator while
        // the reference itself remains.
        Assert.True(first == null);
        Assert.Equal("MENUPLANE - Pitts(Clone)", menu.thePlane.name);
        Assert.Same(menu.thePlanePivot, menu.thePlane.transform.parent);
        Assert.StartsWith("<b><size=24>Pitts</size></b>", menu.stats.text);

        // Eight more steps from index 1 would pass 7, the last aircraft. The extra steps are
        // expected to stop there and hide the right arrow.
        for (int i = 0; i < 8; i++)
        {
            menu.SelectNextAircraft();
            Host.Run(0.1f);
        }
        Assert.Equal(7, menu.selectedAircraft);
        Assert.Equal("MENUPLANE - F18(Clone)", menu.thePlane.name);
        Assert.False(menu.rightArrowButton.gameObject.activeSelf);

        GameObject last = menu.thePlane;
        // Glider is expected to change nothing: the plane and the index stay the same, and the
        // loader panel is hidden.
        menu.DoSelectAircraft("MENUPLANE - Glider");
        Host.Run(0.1f);
        Assert.True(last == menu.thePlane && last != null);
        Assert.Equal(7, menu.selectedAircraft);
        Assert.False(menu.loaderPanel.activeSelf);

        // Confirming saves both the prefab path and the menu preview name of the chosen aircraft.
        menu.confirmSelectAircraft();
        Assert.Equal("Prefabs/Planes/F18", PlayerPrefs.GetString("PLANE_TO_LOAD"));
        Assert.Equal("MENUPLANE - F18", PlayerPrefs.GetString("PLANE_TO_LOAD_FOR_MENU"));
    }

    [Fact]
    public void LocationSelectionStopsAtEndsAndSavesLevel()
    {
        MainMenuUI menu = OpenScreen("SelectLocation");
        menu.SelectPreviousLocation();
        Assert.Equal(0, menu.selectedLocation);

        // Two steps from 0 stop at 1, the last location, saving its level, start location and
        // index.
        menu.SelectNextLocation();
        menu.SelectNextLocation();
        Host.Run(0.1f);
        Assert.Equal(1, menu.selectedLocation);
        Assert.StartsWith("<b><size=24>" + Scenes.Levels[1] + "</size></b>", menu.statsLocation.text);
        Assert.Same(menu.locationInfo[1].buttonImage.sprite, menu.backgroundImageLocation.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("LOCATION_TO_LOAD_FOR_MENU"));
        Assert.Equal(Scenes.Levels[1], PlayerPrefs.GetString("LEVEL_TO_LOAD"));
        Assert.Equal(Scenes.Levels[1] + " Airport", PlayerPrefs.GetString("LEVEL_START_LOCATION"));
        Assert.False(menu.rightArrowButtonLocation.gameObject.activeSelf);

        menu.SelectPreviousLocation();
        // Going back saves level 0 again at once, with no frame run.
        Assert.Equal(Scenes.Levels[0], PlayerPrefs.GetString("LEVEL_TO_LOAD"));
    }

    [Fact]
    public void ConditionsSavedWithLabelsAndEmptyForOtherValues()
    {
        MainMenuUI menu = OpenScreen("SelectConditions");
        // Index 5 has no label, so Label returns an empty string for it.
        string[] times = { "Dawn", "Morning", "Day", "Dusk", "Night", "" };
        string[] weathers = { "Clear", "Normal", "Fog", "Rain", "Storm", "" };
        for (int i = 0; i < times.Length; i++)
        {
            menu.SetConditionsTimeOfDay(i);
            menu.SetConditionsWeather(i);
            Host.Frame();
            Assert.Equal(i, PlayerPrefs.GetInt("CONDITIONS_TIME"));
            Assert.Equal(times[i], Label(menu.statsCondition, "Time Of Day"));
            Assert.Equal(weathers[i], Label(menu.statsCondition, "Weather"));
        }
        // 150 lies between the listed cloud amounts and gets no label.
        foreach ((int clouds, string label) in new[] { (0, "None"), (50, "Light"), (100, "Medium"), (200, "Heavy"), (150, "") })
        {
            menu.SetConditionsClouds(clouds);
            Host.Frame();
            Assert.Equal(clouds, PlayerPrefs.GetInt("CONDITIONS_CLOUDS"));
            Assert.Equal(label, Label(menu.statsCondition, "Volumetric Clouds"));
        }
    }

    [Fact]
    public void SettingsQualityCappedOptionsFollowLevelAndDefaultsRestore()
    {
        // 500 MB gives vram 680, which falls in the band whose maximum is 3, so asking for 4 sets
        // 3.
        SystemInfo.graphicsMemorySize = 500;
        MainMenuUI menu = OpenScreen("SelectSettings");
        string[] titles = { "Texture Quality", "Antialiasing", "Dynamic Shadows", "Fog Effects", "Bloom Screen Effects", "Sun / Moon Screen Effects" };
        string[] Labels() => titles.Select(t => Label(menu.statsSettings, t)).ToArray();

        menu.SetGraphicsQuality(4);
        Host.Frame();
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { "High", "On", "On", "On", "Off", "Off" }, Labels());

        Assert.True(Program.Click("SetGraphicsQuality 1"));
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("UnityGraphicsQuality"));
        // At quality 1 the antialiasing and bloom switches can't be turned on, while shadows can.
        Assert.Equal(new[] { "Fast", "Off", "On", "On", "Off", "Off" }, Labels());
        Assert.False(menu.settingsAntialiasingOn.interactable);
        Assert.True(menu.settingsDynamicShadowsOn.interactable);
        Assert.False(menu.settingsBloomEffectsOn.interactable);

        menu.SetGraphicsQuality(0);
        menu.SetGraphicsFog(false);
        menu.SetGraphicsBloom(true);
        menu.SetGraphicsShafts(true);
        Host.Frame();
        Assert.Equal(new[] { "Fastest", "Off", "Off", "Off", "On", "On" }, Labels());
        Assert.False(menu.settingsDynamicShadowsOff.interactable);
        Assert.True(menu.settingsFogEffectsOn.interactable);

        // At the lowest level, antialiasing and shadows set by hand are still kept on.
        menu.SetGraphicsAntialiasing(true);
        menu.SetGraphicsDynamicShadows(true);
        Host.Frame();
        Assert.Equal(new[] { "Fastest", "On", "On", "Off", "On", "On" }, Labels());

        // Defaults return this band's quality 3, High, and undo the earlier choices.
        menu.SetDefaultGraphicsSettings(true);
        Host.Frame();
        Assert.Equal(new[] { "High", "On", "On", "On", "Off", "Off" }, Labels());
        Assert.True(menu.settingsSunShaftsOn.interactable);
    }

    /// <summary>
    /// LAUNCHED starts at 7, so the load makes it 8 and opens the rate screen. Rating now keeps 8
    /// and opts out, remind later resets the count to 0, and never remind resets it and opts out.
    /// </summary>
    [Theory]
    [InlineData("ReviewAppNow", 8, true)]
    [InlineData("ReviewRemindMeLater", 0, false)]
    [InlineData("ReviewNeverRemindMe", 0, true)]
    public void RateAppHandlersSaveOpenStoreAndReturnToMenu(string handler, int launched, bool optedOut)
    {
        PlayerPrefs.SetInt("LAUNCHED", 7);
        MainMenuUI menu = LoadMenu();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // The store link is checked through console output, so Console is swapped here and
        // restored in finally, even when the click fails.
        Console.SetOut(output);
        try
        {
            Assert.True(Program.Click(handler));
            Host.Run(3.5f);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(launched, PlayerPrefs.GetInt("LAUNCHED"));
        Assert.Equal(optedOut, PlayerPrefs.HasKey("DONT_SHOW_RATE_APP"));
        Assert.Equal(handler == "ReviewAppNow", output.ToString().Contains("Application.OpenURL: https://"));
        Assert.Equal(MainMenuUI.MainMenuState.MainMenu, menu.state);
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels(menu).Select(p => p.activeSelf));
    }
}
