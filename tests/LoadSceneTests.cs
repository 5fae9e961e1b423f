/*
 * Checks LoadScene in the menu scene after LoadConnect: which widgets each channel stored under
 * "whoareyou" shows, what the start, setup, about, more and exit buttons and the escape key do,
 * and which messages reach the logged Android calls.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LoadSceneTests : SceneTest
{
    /// <summary>
    /// Rennetix_UC shows only the loading bar and text and logs StartGame; YidongMM hides more;
    /// with nothing stored all five buttons show.
    /// </summary>
    [Theory]
    [InlineData("Rennetix_UC", "loading-bar loading-text")]
    [InlineData("YidongMM", "start setup about exit")]
    [InlineData(null, "start more setup about exit")]
    public void ChannelPicksTheButtons(string channel, string shown)
    {
        if (channel != null)
        {
            PlayerPrefs.SetString("whoareyou", channel);
        }
        scene.menu.LoadConnect();
        Assert.Equal(shown, Shown());
        Assert.Equal(channel == "Rennetix_UC", log.ToString().Contains("StartGame"));
    }

    [Fact]
    public void StartShowsTheLoadingBarUntilThePlaySceneIsLoaded()
    {
        // Set to 1 first so the check after the click shows that start resets it to 0.
        PlayerPrefs.SetInt("GDSOUND", 1);
        scene.menu.LoadConnect();
        UIEventListener.Click(scene.menu.btnStartGame.gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("GDSOUND"));
        Assert.Equal("loading-bar loading-text", Shown());
        scene.Run(10);
        // The printed loading percentages, in print order, must never fall and must end at 90,
        // where the load's progress stops until the frame it is done.
        int[] percents = Regex.Matches(log.ToString(), @"loading: (\d+)%").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(percents.OrderBy(p => p), percents);
        Assert.Equal(90, percents.Last());
        Assert.Contains("Loaded scene scene_play", log.ToString());
    }

    [Fact]
    public void SetupAndAboutOpenTheirOwnPopups()
    {
        scene.menu.LoadConnect();
        UIEventListener.Click(scene.menu.btnSetup.gameObject);
        Assert.Equal("start more setup about exit setup-popup", Shown());
        UIEventListener.Click(scene.menu.btnAboutGame.gameObject);
        Assert.Equal("start more setup about exit about-popup setup-popup", Shown());
    }

    /// <summary>
    /// YidongGD sends ANDROID_YIDONG_GD_EXIT from both the button and escape, two sends in all, and
    /// opens no popup; Liantong opens the exit popup both times and sends nothing.
    /// </summary>
    [Theory]
    [InlineData("YidongGD", "start more setup about exit", 2)]
    [InlineData("Liantong", "start setup about exit exit-popup", 0)]
    public void ExitAndEscapeReachAndroidOrTheExitPopup(string channel, string shown, int toAndroid)
    {
        PlayerPrefs.SetString("whoareyou", channel);
        scene.menu.LoadConnect();
        UIEventListener.Click(scene.menu.btnExitGame.gameObject);
        Assert.Equal(shown, Shown());
        // Hidden again so the next Shown check passes only if escape reopens it.
        scene.menu.popupGameExit.gameObject.SetActive(false);
        Input.keyDown = KeyCode.Escape;
        scene.Frame();
        Assert.Equal(shown, Shown());
        Assert.Equal(toAndroid, Regex.Matches(log.ToString(), @"Android: .*currentActivity.*\(ANDROID_YIDONG_GD_EXIT\)").Count);
    }

    /// <summary>
    /// Dianxin sends PURCHASE_OPEN_MOREGAME once; other channels only log ClickMoreGame.
    /// </summary>
    [Theory]
    [InlineData("Dianxin", 1)]
    [InlineData("other", 0)]
    public void MoreGameReachesAndroidOnlyOnItsChannels(string channel, int toAndroid)
    {
        PlayerPrefs.SetString("whoareyou", channel);
        scene.menu.LoadConnect();
        UIEventListener.Click(scene.menu.btnMoreGame.gameObject);
        Assert.Contains("ClickMoreGame", log.ToString());
        Assert.Equal(toAndroid, Regex.Matches(log.ToString(), @"Android: .*\(PURCHASE_OPEN_MOREGAME\)").Count);
    }
}
