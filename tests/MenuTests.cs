/*
 * Tests the main menu by driving a fresh player with typed commands and checking panels, printed
 * output, saved prefs and the engine settings each action changes. Every test starts from empty
 * prefs in the menu, so defaults are checked first and then changed. Some tests reload the menu to
 * see what survives: applied settings revert unless saved, while the control choice persists on
 * its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayerTest
{
    [Fact]
    public void OpeningShowsTheMenuAndTheGoogleButtonsOnlyForGoogle()
    {
        Assert.True(Shown("MenuPanel"));
        Assert.False(Shown("LoginPanel"));
        Assert.True(Shown("Rate") && Shown("TryOurGames"));

        // The market is changed only after the menu has opened, so the reload is what rebuilds the
        // buttons for the other market.
        AdsManager.Instance.market = AdsManager.Market.Amazon;
        Run("load menu");
        Assert.False(Shown("Rate") || Shown("TryOurGames"));
    }

    [Fact]
    public void PlayAsksForLoginUntilSignedIn()
    {
        Run("click Play");
        Assert.True(Shown("LoginPanel"));
        Assert.False(Shown("MenuPanel"));

        // Setting the nickname directly skips the login form, so the second Play goes straight to
        // the garage.
        Run("click LoginBack");
        SocialInstance.Instance.Nickname = "Racer";
        // The panel is grabbed while the menu is still loaded, before Play switches scenes.
        GameObject loading = Find("LoadingPanel");
        Assert.Contains("scene: garage", Run("click Play"));
        Assert.True(loading.activeSelf);
    }

    [Fact]
    public void NicknameIsSavedUnlessEmptyAndTheGarageLoads()
    {
        Assert.Contains("scene: garage", Run("click Play", "type Nickname Speedy", "click LoginOk"));
        Assert.Equal("Speedy", PlayerPrefs.GetString("PlayerName"));

        // The command ends after the space, so the field is typed empty: the garage still loads
        // but the saved name stays unchanged.
        Assert.Contains("scene: garage", Run("load menu", "click Play", "type Nickname ", "click LoginOk"));
        Assert.Equal("Speedy", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void GarageButtonLoadsTheGarage()
    {
        GameObject loading = Find("LoadingPanel");
        Assert.Contains("scene: garage", Run("click Garage"));
        Assert.True(loading.activeSelf);
        Assert.Equal("garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LinksOpenTheirAddressesOrLogThatNoneIsSet()
    {
        // More and TryOurGames share one address, Rate builds the store page from the app
        // identifier, and Vk has no link set, so it prints a log line instead.
        Assert.Equal(new[] {
            "open: https://example.com/our-games",
            "open: https://example.com/our-games",
            "open: https://play.google.com/store/apps/details?id=" + Application.identifier,
            "log: Social Group Link not defined",
            "open: https://example.com/fb-group" },
            Run("click More", "click TryOurGames", "click Rate", "click Vk", "click Fb"));
    }

    [Fact]
    public void ExitAsksThenSignsOutAndQuits()
    {
        // The nickname is set first so that its clearing on exit can be seen.
        SocialInstance.Instance.Nickname = "Racer";
        Run("click Exit", "click ExitNo");
        Assert.False(Shown("ExitPanel"));
        // After ExitOk the only printed line is the quit.
        Assert.Equal(new[] { "quit" }, Run("click Exit", "click ExitOk"));
        Assert.True(Host.quit);
        Assert.Null(SocialInstance.Instance.Nickname);
    }

    [Fact]
    public void TitleFadesBackAndForthAndBackgroundDrifts()
    {
        Text title = Find("Title").GetComponent<Text>();
        Run("wait 3");
        Assert.Equal(0.25f, title.color.a, 2);
        // The background drifts 2.25 units left per second, so after 3 seconds it sits at -45 * 3
        // / 20 = -6.75.
        Assert.Equal(-45f * 3 / 20, Find("Background").transform.position.x, 0.01f);
        Run("wait 3");
        Assert.Equal(1f, title.color.a, 2);
    }

    [Fact]
    public void ShadowsApplyAtOnceAndAreRestoredOnlyOnceSaved()
    {
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        Run("toggle ShadowsToggle on");
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
        // Reloading without SettingsOk drops the applied shadows back to the saved default.
        Run("load menu");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);

        Run("toggle ShadowsToggle on", "click SettingsOk", "load menu");
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
        Assert.True(Find("ShadowsToggle").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void ControlsSetTheSteeringFlagsAndAreRestored()
    {
        Assert.True(Find("ArrowsToggle").GetComponent<Toggle>().isOn);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering || RCC_Settings.Instance.useSteeringWheelForSteering);
        Run("toggle WheelToggle on");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);

        // No confirm click here, yet the G-sensor choice survives the reload and clears the wheel
        // flag, so the steering toggles exclude each other.
        Run("toggle GSensorToggle on", "load menu");
        Assert.True(Find("GSensorToggle").GetComponent<Toggle>().isOn);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
    }
}
