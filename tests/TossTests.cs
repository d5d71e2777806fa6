/*
 * Plays Toss mode, where a press on the toy tosses it upward and play goes on while it is in the
 * air. TapToy projects the toy's world position through the main camera and taps that pixel, with
 * an optional horizontal offset, so taps land on or near the toy wherever it has moved. The tests
 * cover the blinking finger hint, a near miss against a hit, the impulse and sound of a toss,
 * scoring in flight, the loss when the toy falls, the saved best and an interstitial on every
 * fifth loss.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TossTests : Game
{
    /// <summary>Taps the toy where it is now.</summary>
    string TapToy(float offset = 0)
    {
        var pixel = Camera.main.WorldToScreenPoint(GameManager.Instance.spinner.position);
        return Do("tap " + (pixel.x + offset) + " " + pixel.y);
    }

    [Fact]
    public void FingerHintBlinksOverTheToyUntilAPressOnTheToyTossesIt()
    {
        Mode("Toss");
        var hint = FingerFollow.Instance;
        var toy = GameManager.Instance.spinner;
        // The hint sits on the toy's screen point and swaps its sprite every 0.2 seconds.
        Assert.Equal(Camera.main.WorldToScreenPoint(toy.position), hint.transform.position);
        var image = hint.GetComponent<Image>();
        var sprite = image.sprite;
        Do("wait 0.2");
        Assert.NotSame(sprite, image.sprite);
        Do("wait 0.2");
        Assert.Same(sprite, image.sprite);

        // A tap 40 pixels off misses: the toy stays at y -3 and nothing is scored, while 30 pixels
        // off counts as a hit.
        Assert.EndsWith("buttons: Store Back\n", TapToy(40));
        Do("wait 0.5");
        Assert.Equal(-3f, toy.position.y);
        Assert.Equal(0f, UIManager.Instance.score);

        var screen = TapToy(30);
        Assert.EndsWith("buttons: \n", screen);
        Assert.False(hint.gameObject.activeSelf);
        var body = toy.GetComponent<Rigidbody2D>();
        // The impulse, less the gravity of the tap's few physics steps.
        Assert.InRange(body.velocity.y, 13 / 3f - 0.7f, 13 / 3f);
        Assert.InRange(body.velocity.x * 3, -5, 4);
        var audio = AudioManager.Instance.audioSource;
        // A toss plays the spin clip at pitch 1.2.
        Assert.Equal(("spin", 1.2f), (audio.clip.name, audio.pitch));
        Do("wait 0.3");
        Assert.True(toy.position.y > -3);
        Assert.True(UIManager.Instance.score > 0);
    }

    [Fact]
    public void TossesInTheAirUntilTheToyFallsThenEveryFifthLossShowsAnInterstitial()
    {
        PlayerPrefs.SetInt("OverNum", 3);
        PlayerPrefs.SetInt("TOSSBEST", 2);
        Mode("Toss");
        var toy = GameManager.Instance.spinner;
        var body = toy.GetComponent<Rigidbody2D>();
        TapToy();
        Do("wait 0.5");
        var falling = body.velocity.y;
        TapToy();
        // A tap in the air adds close to 20/3 upward speed, against 13/3 for the first toss.
        Assert.InRange(body.velocity.y - falling, 20 / 3f - 0.7f, 20 / 3f);
        Assert.DoesNotContain("spinNum", Do("wait 1.5"));
        var screen = Do("wait 0.6");
        Assert.False(toy.gameObject.activeSelf);
        // The round ends once the toy has fallen to y -8 or below and been hidden.
        Assert.True(toy.position.y <= -8);
        Assert.Equal("over", AudioManager.Instance.audioSource.clip.name);
        int score = (int)UIManager.Instance.score;
        Assert.True(score >= 7);
        Assert.Contains("goldNum: " + score / 7 + "\n", screen);
        Assert.Contains("spinNum: " + score + "\n  bestNum: " + score + "\n", screen);
        Assert.Equal(score, PlayerPrefs.GetInt("TOSSBEST"));
        // OverNum goes from 3 to 4 on this loss, so no interstitial yet; the next loss after Retry
        // reaches five and shows one.
        Assert.DoesNotContain("interShowInterstitial", Log);

        Do("click Retry", "wait 0.3", "tap 360 256", "wait 3");
        Assert.EndsWith("activity: interShowInterstitial\n", Log);
        Assert.StartsWith("scene: Scene_MainUI\n", Do("click Back", "wait 0.2"));
    }
}
