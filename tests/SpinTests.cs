/*
 * Plays the Classic and Time modes through typed commands and reads the text screen that Do
 * returns, checking how swipes are counted, the speed readout, when a round ends, the game-over
 * panel, the interstitial cadence counted in OverNum, the swipe hint's animation, the background
 * scale and the audio pitch. Screen input is given in pixels, and timing is checked by waiting
 * just short of a change and then just past it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpinTests : Game
{
    /// <summary>
    /// Swipe drags 500 pixels left to right along the row that Tap touches without moving.
    /// </summary>
    const string Swipe = "swipe 100 640 600 640", Tap = "tap 360 640";

    [Fact]
    public void ClassicSwipesSpendFiveSwipesThenTheRoundEndsWhenTheSpinStops()
    {
        Mode("Classic");
        // Touches near the bottom and top edges spend no swipe and keep the Store and Back
        // buttons.
        var screen = Do("tap 360 1200", "tap 360 80", "wait 0.1");
        Assert.Contains("swipeNum: 5\n", screen);
        Assert.EndsWith("buttons: Store Back\n", screen);

        screen = Do(Swipe, "wait 0.1");
        var spinner = SpinnerController.Instance;
        Assert.Contains("swipeNum: 4\n", screen);
        Assert.EndsWith("buttons: \n", screen);
        // The first swipe hides the hint and the buttons, and the readout is speed times 1.3
        // truncated, so a speed of 200 shows 260.
        Assert.False(FingerMove.Instance.gameObject.activeSelf);
        Assert.True(spinner.speed > 100);
        Assert.Contains("suduNum: " + (int)(spinner.speed * 1.3f) + "\n", screen);
        var score = UIManager.Instance.score;
        Do("wait 0.5");
        Assert.True(UIManager.Instance.score > score);

        // The fifth swipe is the last: DONE replaces the counter and the state turns Moderate.
        screen = Do(Swipe, Swipe, Swipe, Swipe, "wait 0.1");
        Assert.Contains("doneTex: DONE\n", screen);
        Assert.DoesNotContain("swipeNum", screen);
        Assert.EndsWith("activity: internalShowAdmob\n", Log);
        Assert.Equal(GameState.State.Moderate, GameState.state);
        // The result panel waits for the spin to stop, which takes more than 5 seconds but less
        // than 65.
        Assert.DoesNotContain("spinNum", Do("wait 5"));
        Assert.Contains("spinNum", Do("wait 60"));
    }

    [Fact]
    public void ClassicRoundEndsAfterASecondAtRestBeforeTheLastSwipe()
    {
        Mode("Classic");
        // After a tap alone the spinner never moves, and the round ends between 0.9 and 1.1
        // seconds later.
        Assert.DoesNotContain("spinNum", Do(Tap, "wait 0.9"));
        Assert.Contains("spinNum", Do("wait 0.2"));
    }

    [Theory]
    [InlineData("Classic", "swipe 600 340 600 940")]
    [InlineData("Time", "swipe 100 940 100 340")]
    public void UpOnTheRightAndDownOnTheLeftSpinLikeASwipeBelowTheCentre(string mode, string swipe)
    {
        Mode(mode);
        Do(swipe, "wait 0.1");
        // A vertical drag also spins the toy in either mode, read from that mode's controller.
        Assert.True((mode == "Time" ? TimeModeController.Instance.speed : SpinnerController.Instance.speed) > 100);
    }

    [Fact]
    public void TimedCountsDownFromTheFirstTouchAndEndEndsTheRoundAtOnce()
    {
        // A best of 500 is out of reach, so this round must leave it in place.
        PlayerPrefs.SetInt("TIMEBEST", 500);
        // The clock holds at 20.00 until the first touch, not from the scene's start.
        Assert.Contains("swipeNum: 20.00\n", Mode("Time"));
        Assert.Contains("swipeNum: 20.00\n", Do("wait 1"));
        Assert.Contains("swipeNum: 19.02\n", Do(Swipe, "wait 0.8"));
        var timed = TimeModeController.Instance;
        Assert.True(timed.speed > 100);
        Assert.DoesNotContain(" End", Do("wait 1"));
        string screen;
        // Polls in half-second steps, up to 20 seconds, until the End button appears.
        for (int i = 0; i < 40 && !(screen = Do("wait 0.5")).Contains(" End"); i++) { }
        // End appears once the spin has nearly stopped, with at least two seconds already gone.
        Assert.InRange(Mathf.Abs(timed.speed), 0, 20);
        Assert.True(timed.timeLimit <= 18);

        // End shows the result at once, keeps the best of 500 and shows no new-best image.
        screen = Do("click End", "wait 0.05");
        Assert.Contains("bestNum: 500\n", screen);
        Assert.False(Object.FindObjectsOfType<OverPanelController>()[0].newBestImg.gameObject.activeSelf);
    }

    [Fact]
    public void TimedRoundEndsASecondAfterTimeIsUpAndTheSpinHasStopped()
    {
        Mode("Time");
        // After a tap the clock runs 20 seconds, the panel is absent at 20.9, the clock reads 0.00
        // at 20.95 and the panel is there by 21.05.
        Assert.DoesNotContain("spinNum", Do(Tap, "wait 20", "wait 0.9"));
        Assert.Contains("swipeNum: 0.00\n", Do("wait 0.05"));
        Assert.Contains("spinNum", Do("wait 0.1"));
    }

    [Fact]
    public void GameOverShowsScoreBestAndCoinsThenRetryReloadsTheMode()
    {
        Mode("Classic");
        Do(Swipe, "wait 40");
        var ui = UIManager.Instance;
        Assert.Equal("over", AudioManager.Instance.audioSource.clip.name);
        Assert.True(ui.score > 14);
        // Coins are the score over 7, truncated, so a score of 50 gives 7.
        int score = (int)ui.score, coins = (int)(ui.score / 7);
        Assert.Equal(1f, ui.overPanel.localScale.x, 3);
        var screen = Do("wait 0.1");
        Assert.Contains("scoreTex: " + score + "\n", screen);
        // The best equals this score because BEST started cleared.
        Assert.Contains("spinNum: " + score + "\n  bestNum: " + score + "\n  effectTex: " + coins + "\n", screen);
        Assert.Contains("goldNum: " + coins + "\n", screen);
        Assert.Equal(score, PlayerPrefs.GetInt("BEST"));
        Assert.True(Object.FindObjectsOfType<OverPanelController>()[0].newBestImg.gameObject.activeSelf);
        Assert.Contains(" Back Retry Skin\n", screen);

        // Retry still shows the old panel 0.15 seconds later; the new round is up by 0.25.
        Assert.Contains("spinNum", Do("click Retry", "wait 0.15"));
        screen = Do("wait 0.1");
        Assert.Contains("scoreTex: 0\n", screen);
        Assert.Contains("goldNum: " + coins + "\n", screen);
        Assert.EndsWith("buttons: Store Back\n", screen);
    }

    [Fact]
    public void EveryThirdLossShowsAnInterstitialAndBackReturnsToTheMenu()
    {
        // Starting at 1, two losses bring OverNum to 3 and the third loss shows the ad.
        PlayerPrefs.SetInt("OverNum", 1);
        Mode("Classic");
        Do(Tap, "wait 2", "click Retry", "wait 0.3");
        Assert.DoesNotContain("interShowInterstitial", Log);
        // The interstitial comes between 1.1 and 1.5 seconds after the tap that loses.
        Do(Tap, "wait 1.1");
        Assert.DoesNotContain("interShowInterstitial", Log);
        Do("wait 0.4");
        Assert.EndsWith("activity: interShowInterstitial\n", Log);
        Assert.Equal(3, PlayerPrefs.GetInt("OverNum"));

        Assert.StartsWith("scene: Scene_Game_Norm\n", Do("click Back", "wait 0.15"));
        Assert.StartsWith("scene: Scene_MainUI\n", Do("wait 0.05"));
    }

    [Fact]
    public void SwipeHintSlidesPausesAndStartsAgainUntilTheFirstSwipe()
    {
        Mode("Classic");
        var hint = FingerMove.Instance;
        var rect = hint.GetComponent<RectTransform>();
        var frames = new List<(float x, float road, float alpha)>();
        // Steps single frames, recording the hint's x, its trail's x scale and its alpha.
        for (int i = 0; i < 120; i++)
        {
            Player.Frame();
            frames.Add((rect.anchoredPosition.x, hint.roadImg.localScale.x, hint.GetComponent<UnityEngine.UI.Image>().color.a));
        }
        var top = frames.Max(f => f.x);
        Assert.InRange(top, 100, 107);
        int first = frames.FindIndex(f => f.x == top), restart = frames.FindIndex(first, f => f.x != top);
        // The hint rests about 30 frames at the far end, hidden and without its trail, then jumps
        // back to -100.
        Assert.InRange(restart - first, 29, 31);
        Assert.All(frames.GetRange(first, restart - first), f => Assert.Equal((0f, 0f), (f.road, f.alpha)));
        Assert.True(frames[first - 20].alpha == 1 && frames[first - 20].road < 0.9f);
        Assert.Equal(-100f, frames[restart].x, 0);
        Assert.True(frames[restart].road > 0.9f && frames[restart].alpha == 1);
    }

    [Fact]
    public void BackgroundFitsTheScreenWidthAndThePitchFollowsTheSpeed()
    {
        Mode("Classic");
        Assert.Equal(0.75f * 2.8125f / 2.8f, BGController.Instance.transform.localScale.x, 4);
        Do(Swipe, "wait 1");
        // Pitch is the absolute speed over 300, so a speed of 150 gives 0.5.
        Assert.Equal(Mathf.Abs(SpinnerController.Instance.speed) / 300, AudioManager.Instance.audioSource.pitch, 4);
    }
}
