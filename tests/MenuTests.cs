/*
 * Drives the program from its loading scene through the main menu and checks the loading bar's
 * timing, the mute toggle kept in PlayerPrefs, the delayed scene switch behind each mode button
 * and the ad wrapper's calls to the activity. Every test starts from a fresh program start in the
 * Game constructor, so any PlayerPrefs it wants read at startup must be set before Menu() or
 * Mode().
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void LoadingBarFillsOverFourSecondsThenTheMenuLoads()
    {
        var bar = Object.FindObjectsOfType<LoadController>()[0].scroll_FG;
        Do("wait 2");
        // Halfway through the four-second load the bar's x scale is 0.5, compared to two decimals.
        Assert.Equal(0.5f, bar.localScale.x, 2);
        // At 3.9 seconds the loading scene is still shown; by 4.1 seconds the menu has loaded.
        Assert.StartsWith("scene: Scene_Load\n", Do("wait 1.9"));
        Assert.StartsWith("scene: Scene_MainUI\n", Do("wait 0.2"));
    }

    [Fact]
    public void SoundButtonsFollowAndSaveTheMuteSetting()
    {
        // Set before Menu() so the menu reads it as it opens and shows SoundOff.
        PlayerPrefs.SetInt("Mute", 1);
        Assert.EndsWith("buttons: Classic Time Toss SoundOff\n", Menu());
        var source = AudioManager.Instance.audioSource;
        Assert.True(source.mute);
        Assert.EndsWith("buttons: Classic Time Toss SoundOn\n", Do("click SoundOff"));
        Assert.False(source.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
        Assert.Equal("click", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.EndsWith("buttons: Classic Time Toss SoundOff\n", Do("click SoundOn"));
        Assert.True(source.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
    }

    [Theory]
    [InlineData("Classic", "Scene_Game_Norm")]
    [InlineData("Time", "Scene_Game_Time")]
    [InlineData("Toss", "Scene_Game_Toss")]
    public void ModeButtonsClickThenLoadTheirSceneAfterAFifthOfASecond(string button, string scene)
    {
        Menu();
        Do("click " + button);
        Assert.Equal("click", AudioManager.Instance.audioSource.clip.name);
        // The mode scene is not loaded 0.15 seconds after the click but is by 0.2 seconds.
        Assert.StartsWith("scene: Scene_MainUI\n", Do("wait 0.15"));
        Assert.StartsWith("scene: " + scene + "\n", Do("wait 0.05"));
    }

    [Fact]
    public void AdWrapperFindsTheActivityForwardsEachCallAndHandsOnRewards()
    {
        // Clears the private static field so the wrapper starts without a held instance and the
        // whole startup path runs again.
        typeof(Advertisement).GetField("advertisement", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Menu();
        Assert.Contains("activity: internalHideAdmob\n--------隐藏退出界面方形广告\nactivity: internalHideAdmobRect\n", Log);
        Assert.EndsWith("activity: internalShowAdmob\n", Log);

        var ad = Advertisement.Instance;
        ad.ShowInterstitial();
        ad.ShowRewardedVideo();
        ad.ModelEvent(7);
        Assert.EndsWith("activity: interShowInterstitial\n--------显示视频广告\nactivity: interShowRewardedVideo\n"
            + "--------统计数据\nactivity: internalflurrylogeventBuyItem 7\n", Log);

        // With nothing subscribed to GetReward a reward must not throw; the next one, after
        // subscribing, hands its text on unchanged.
        Do("reward 30");
        Assert.DoesNotContain("Exception", Log);
        string reward = null;
        ad.GetReward += message => reward = message;
        Do("reward 30");
        Assert.Equal("30", reward);
    }
}
