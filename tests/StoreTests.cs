/*
 * Opens the store during play and checks that play halts while it is open and resumes 0.2 seconds
 * after StoreBack, that owned skins are chosen for free, that locked ones cost 50 coins after a
 * confirm dialog, and that when coins fall short a rewarded video is offered whose numeric reward
 * is added to the coins. Part reaches an item's parts by child index, and AssertChosen checks the
 * saved choice, the item's markers and the spinner's sprite together.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Game
{
    /// <summary>
    /// By what the tests show, child 1 is the lock shown until bought, child 2 is shown for an
    /// owned skin not chosen, and child 3 for the chosen one.
    /// </summary>
    static GameObject Part(int skin, int child) =>
        StoreManager.Instance.transform.Find("ScrollView/Viewport/Content/Item" + skin).GetChild(child).gameObject;

    static void AssertChosen(int skin)
    {
        Assert.Equal(skin, PlayerPrefs.GetInt("Choose"));
        Assert.True(Part(skin, 3).activeSelf);
        Assert.False(Part(skin, 2).activeSelf);
        Assert.Equal("spinner" + skin, GameManager.Instance.spinner.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void StoreOpensWithTheCoinsStopsPlayAndBackResumesItAFifthOfASecondLater()
    {
        PlayerPrefs.SetInt("GoldNum", 120);
        Mode("Classic");
        // With the store open a swipe neither spends a swipe nor moves the spinner.
        Assert.Contains("storeGoldNum: 120\n", Do("click Store"));
        Assert.Contains("swipeNum: 5\n", Do("swipe 100 640 600 640", "wait 0.1"));
        Assert.Equal(0f, SpinnerController.Instance.speed);

        var screen = Do("click StoreBack");
        Assert.DoesNotContain("storeGoldNum", screen);
        // The state stays Empty after StoreBack and turns Play between 0.15 and 0.2 seconds later.
        Assert.Equal(GameState.State.Empty, GameState.state);
        Do("wait 0.15");
        Assert.Equal(GameState.State.Empty, GameState.state);
        Do("wait 0.05");
        Assert.Equal(GameState.State.Play, GameState.state);
        Assert.Contains("swipeNum: 4\n", Do("tap 360 640", "wait 0.1"));

        // The result panel's Skin button opens the same store with the same coins.
        Assert.Contains("storeGoldNum: 120\n", Do("wait 1", "click Skin"));
    }

    [Fact]
    public void OwnedSkinsAreChosenAndCoinsBuyLockedOnesAfterConfirming()
    {
        PlayerPrefs.SetInt("GoldNum", 100);
        Mode("Classic");
        Do("click Store", "wait 0.1");
        AssertChosen(0);
        Assert.True(Part(1, 1).activeSelf);

        // Item1 is locked, so a click opens the Buy/No dialog, fully scaled after 0.4 seconds.
        Assert.EndsWith(" Buy No\n", Do("click Item1", "wait 0.4"));
        Assert.Equal(1f, StoreManager.Instance.sureImg.Find("SureImg").localScale.x, 3);
        Assert.DoesNotContain(" Buy No", Do("click No", "wait 0.4"));
        Assert.Equal(100, PlayerPrefs.GetInt("GoldNum"));
        Assert.True(Part(1, 1).activeSelf);
        AssertChosen(0);

        // Buying takes 100 to 50, saves Item1 as owned, hides its lock and chooses it.
        var screen = Do("click Item1", "wait 0.4", "click Buy");
        Assert.Contains("goldNum: 50\n", screen);
        Assert.Contains("storeGoldNum: 50\n", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Item1"));
        Assert.False(Part(1, 1).activeSelf);
        AssertChosen(1);
        Assert.DoesNotContain(" Buy No", Do("wait 0.4"));

        // Choosing an owned skin costs nothing and moves Item1 to its owned-not-chosen marker.
        Do("click Item0");
        AssertChosen(0);
        Assert.True(Part(1, 2).activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("GoldNum"));
    }

    [Theory]
    [InlineData("Classic")]
    [InlineData("Time")]
    [InlineData("Toss")]
    public void LockedSkinBeyondTheCoinsOffersARewardedVideoWhoseRewardAddsCoins(string mode)
    {
        // 40 coins is below the 50 that Item1 costs, so the GetGold/X dialog opens instead of Buy.
        PlayerPrefs.SetInt("GoldNum", 40);
        Mode(mode);
        Assert.EndsWith(" GetGold X\n", Do("click Store", "wait 0.1", "click Item1", "wait 0.4"));
        Assert.DoesNotContain(" GetGold X", Do("click X", "wait 0.4"));

        Do("click Item1", "click GetGold");
        Assert.EndsWith("activity: interShowRewardedVideo\n", Log);
        // A reward of 25 adds to the 40, giving 65 on both labels and in PlayerPrefs.
        var screen = Do("reward 25");
        Assert.Contains("goldNum: 65\n", screen);
        Assert.Contains("storeGoldNum: 65\n", screen);
        Assert.Equal(65, PlayerPrefs.GetInt("GoldNum"));
        Assert.DoesNotContain(" GetGold X", Do("wait 0.05"));

        Do("click Add");
        Assert.EndsWith("activity: interShowRewardedVideo\n", Log);
        // A reward that is not a number adds nothing.
        Assert.Contains("storeGoldNum: 65\n", Do("reward ten"));
        Assert.Equal(65, PlayerPrefs.GetInt("GoldNum"));
    }
}
