/*
 * Plays the game through the example's Scene, driving it with taps and waits at 50 frames a
 * second, then checks screens, positions, score, the knife pool and the ad stub's printed lines.
 * The game draws from UnityEngine.Random, so each test searches for a seed whose first draws give
 * the circle and turning pattern it needs. Scene.Build reseeds with that seed, so the game repeats
 * the same draws. All tests share the Engine's static scene, which Build empties, and the Appodeal
 * stub's one client.
 */
using System;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;
using Text = UnityEngine.UI.Text;

// The engine stand-in's scene is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played with taps and frames through the scene as the example builds it.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The first seed whose draws pass: Random.value picks a round's circle, then Random.Range its pattern.
    /// </summary>
    static int Seed(Func<bool> draws)
    {
        // Seeds are tried from 0 upward with no limit, and the first one whose draws pass is
        // returned.
        for (int seed = 0; ; seed++)
        {
            // Reseeding before each try makes every try start from that seed's first draw, which
            // is the draw Build will replay.
            Random.InitState(seed);
            if (draws()) return seed;
        }
    }

    /// <summary>
    /// Two rounds on a circle with no obstacles that turns at a steady 80 degrees a second.
    /// </summary>
    static GameObject SlowEmptyCircles() => Scene.Build(Seed(() =>
        Random.value <= 0.25f && Random.Range(1, 7) == 1 && Random.value <= 0.25f && Random.Range(1, 7) == 1));

    /// <summary>
    /// Throws a round's five knives about 46 degrees apart on the slow circle.
    /// </summary>
    static void PlayRound()
    {
        // Five hits use up the circle's five hit points. Each throw comes 25 waiting frames plus 4
        // tap frames after the last, 0.58 s in all, which at 80 degrees a second is the 46
        // degrees.
        for (int knife = 0; knife < 5; knife++)
        {
            Scene.Wait(0.5f);
            Scene.Tap();
        }
    }

    /// <summary>
    /// Compares world x and y within 0.001 and ignores z.
    /// </summary>
    static void AssertAt(double x, double y, GameObject o)
    {
        Assert.Equal(x, o.transform.position.x, 0.001);
        Assert.Equal(y, o.transform.position.y, 0.001);
    }

    [Fact]
    public void FirstTapShowsTheGameAndPlacesAKnifeThatWaits()
    {
        GameObject camera = SlowEmptyCircles();
        GameManager game = camera.GetComponent<GameManager>();
        UIManager ui = camera.GetComponent<UIManager>();
        Assert.True(ui.tapToPlayCanvas.activeInHierarchy);
        Assert.False(ui.gameCanvas.activeInHierarchy);

        // The first tap only leaves the tap-to-play screen; a second later the knife is still
        // waiting at y -3.
        Scene.Tap();
        Scene.Wait(1);

        Assert.False(ui.tapToPlayCanvas.activeInHierarchy);
        Assert.True(ui.gameCanvas.activeInHierarchy);
        Assert.True(game.currentKnife.activeInHierarchy);
        AssertAt(0, -3, game.currentKnife);
    }

    [Fact]
    public void ThrownKnifeSticksInTheCircleAndTurnsWithIt()
    {
        GameObject camera = SlowEmptyCircles();
        GameManager game = camera.GetComponent<GameManager>();
        UIManager ui = camera.GetComponent<UIManager>();
        Scene.Tap();
        GameObject knife = game.currentKnife;

        // Tap's four frames are enough for the knife to fly from y -3 and stick.
        Scene.Tap();

        AssertAt(0, -0.4, knife);
        Assert.Same(knife.transform, game.mainCircle.transform.GetChild(0));
        Assert.Equal("1", ui.gameScoreText.text);
        Assert.Equal(4, ui.circleHitPoints);
        Assert.NotSame(knife, game.currentKnife);
        AssertAt(0, -3, game.currentKnife);

        float angle = game.mainCircle.transform.eulerAngles.z;
        Scene.Wait(1);
        double turned = (game.mainCircle.transform.eulerAngles.z - angle) * Math.PI / 180;
        // The expected position puts the circle's centre at (0, 1.75), with the knife 2.15 below
        // it, turned by the same angle. Because eulerAngles wraps to 0..360, the difference can be
        // off by 360, which sin and cos ignore.
        AssertAt(2.15 * Math.Sin(turned), 1.75 - 2.15 * Math.Cos(turned), knife);
    }

    [Fact]
    public void LastHitEndsTheRoundAndTheNextTapStartsANewOneWithTheSameKnives()
    {
        GameObject camera = SlowEmptyCircles();
        GameManager game = camera.GetComponent<GameManager>();
        UIManager ui = camera.GetComponent<UIManager>();
        Scene.Tap();
        PlayRound();

        Assert.True(ui.tapToStartNextRoundCanvas.activeInHierarchy);
        Assert.Equal("5", ui.gameScoreText.text);
        GameObject oldCircle = game.mainCircle;
        Assert.Equal(5, oldCircle.transform.childCount);
        // Exactly five knives are active, so no knife waits for a throw while the next-round
        // screen shows.
        Assert.Equal(5, game.knifes.Count(k => k.activeInHierarchy));

        Scene.Tap();

        Assert.False(ui.tapToStartNextRoundCanvas.activeInHierarchy);
        Assert.Equal(5, ui.circleHitPoints);
        Assert.NotSame(oldCircle, game.mainCircle);
        // StartNextRound unparents the knives before it destroys the circle, so none of them go
        // with it.
        Assert.Equal(0, oldCircle.transform.childCount);
        // The pool does not grow because the second round reuses the knives that were returned to
        // it.
        Assert.Equal(20, game.knifes.Count);
        Assert.Same(game.currentKnife, Assert.Single(game.knifes, k => k.activeInHierarchy));
        Scene.Wait(1);
        AssertAt(0, -3, game.currentKnife);

        Scene.Tap();

        Assert.Equal(4, ui.circleHitPoints);
        // The score carries on from the first round while the hit points start again.
        Assert.Equal("6", ui.gameScoreText.text);
        Assert.Equal(20, game.knifes.Count);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KnifeThatHitsAnObstacleOrAStuckKnifeEndsTheGame(bool obstacle)
    {
        // On the slow two-obstacle circle an obstacle reaches the bottom after about a second; on the
        // empty one the knife thrown just before is still there.
        GameObject camera = obstacle
            ? Scene.Build(Seed(() => Random.value is > 0.25f and <= 0.5f && Random.Range(1, 7) == 1))
            : SlowEmptyCircles();
        GameManager game = camera.GetComponent<GameManager>();
        UIManager ui = camera.GetComponent<UIManager>();
        Scene.Tap();
        // Wait(0) runs no frames, so in the knife case the next throw follows at once, while the
        // stuck knife is still near the bottom.
        Scene.Wait(obstacle ? 1 : 0);
        if (!obstacle) Scene.Tap();
        GameObject knife = game.currentKnife;
        string score = ui.gameScoreText.text;

        Scene.Tap();

        Assert.True(game.gameOver);
        Assert.True(ui.gameOverCanvas.activeInHierarchy);
        Assert.Equal(score, ui.gameScoreText.text);
        Vector3 stopped = knife.transform.position;
        float angle = game.mainCircle.transform.eulerAngles.z;
        Scene.Tap();
        Scene.Wait(1);
        Scene.Tap();
        AssertAt(stopped.x, stopped.y, knife);
        // Exact equality: after game over the circle must not turn at all.
        Assert.Equal(angle, game.mainCircle.transform.eulerAngles.z);
        Assert.Same(knife, game.currentKnife);
        Assert.Equal(score, ui.gameScoreText.text);
    }

    /// <summary>
    /// Each pattern is checked against its speed in degrees a second at one moment; the sign gives
    /// the direction of the turn.
    /// </summary>
    [Theory]
    [InlineData(1, -80)]
    [InlineData(2, -200)]
    [InlineData(3, -170)]
    [InlineData(4, 20)]
    [InlineData(5, 170)]
    [InlineData(6, 150)]
    public void CircleTurnsInItsPatternWithoutJumpsInSpeed(int pattern, float speedAtTwoAndAHalfSeconds)
    {
        GameObject camera = Scene.Build(Seed(() => Random.value <= 0.25f && Random.Range(1, 7) == pattern));
        Transform circle = camera.GetComponent<GameManager>().mainCircle.transform;
        float angle = circle.eulerAngles.z, turn = 0;

        // Frame 1 is the circle's first turn; 18 seconds take every pattern past the end of its first cycle.
        for (int frame = 1; frame <= 900; frame++)
        {
            Engine.Frame(false);
            float lastTurn = turn;
            // Wraps the turn per frame into -180..180: from 359 to 1 degrees gives (1 - 359 + 540)
            // % 360 - 180 = 2.
            turn = (circle.eulerAngles.z - angle + 540) % 360 - 180;
            angle = circle.eulerAngles.z;
            // Frame 126 comes 125 frames, 2.5 s, after the first turn; dividing by 0.02 turns
            // degrees a frame into degrees a second, within 3.
            if (frame == 126) Assert.Equal(speedAtTwoAndAHalfSeconds, turn / Time.deltaTime, 3f);
            // A 2 s ramp from 200 to 0 changes the turn by 0.04 degrees a frame.
            if (frame > 1) Assert.True(Math.Abs(turn - lastTurn) <= 0.045f, $"the speed jumps in frame {frame}");
        }
    }

    [Fact]
    public void TapToPlayTextPulsesWhileItsCanvasShows()
    {
        UIManager ui = SlowEmptyCircles().GetComponent<UIManager>();
        Text text = ui.tapToPlayCanvas.transform.GetChild(0).GetComponent<Text>();

        Scene.Wait(1);
        // One second into the pulse the text is faint, and it is opaque again after two seconds.
        Assert.Equal(0.25f, text.color.a, 0.02f);
        Scene.Wait(1);
        Assert.Equal(1f, text.color.a, 0.02f);

        Scene.Tap();
        float alpha = text.color.a;
        Scene.Wait(0.5f);
        // Once the canvas hides, the alpha stays exactly where the tap left it.
        Assert.Equal(alpha, text.color.a);
    }

    [Fact]
    public void AdsInitializeAtStartShowAtRoundEndAndGameOverAndSkipWhatIsNotLoaded()
    {
        // The ad stub reports only through Console, so output is captured here and restored in
        // finally for the other tests.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        string Said()
        {
            // Clearing after each read lets every assertion see only the lines printed since the
            // previous one.
            string said = output.ToString();
            output.GetStringBuilder().Clear();
            return said;
        }
        try
        {
            GameObject camera = SlowEmptyCircles();
            string start = Said();
            Assert.Contains("Appodeal: banner and interstitial initialized for app key YOUR_APPODEAL_APP_KEY", start);
            Assert.Contains("Appodeal: resumed", start);

            Scene.Tap();
            PlayRound();
            Assert.Contains("Appodeal: banner shown at bottom", Said());
            // Starting the next round hides the banner that the round's end showed.
            Scene.Tap();
            Assert.Contains("Appodeal: banner hidden", Said());
            Scene.Tap();
            // The second throw comes straight after the first and hits the knife that just stuck,
            // as in the game-over test, and ends the game.
            Scene.Tap();
            Assert.Contains("Appodeal: interstitial shown", Said());

            // Initializing with the banner alone leaves the interstitial not loaded.
            Appodeal.initialize("YOUR_APPODEAL_APP_KEY", Appodeal.BANNER);
            Said();
            camera.GetComponent<AdManager>().showInterstitialAd();
            // This passes only if show is never called, because the stub's refusal line, "not
            // loaded, not shown", also contains the word.
            Assert.DoesNotContain("shown", Said());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void PoolHoldsTwentyInactiveKnivesAndGrowsOnlyWhenAllAreInUse()
    {
        GameManager game = SlowEmptyCircles().GetComponent<GameManager>();
        Assert.Equal(20, game.knifes.Count);

        for (int i = 0; i < 20; i++)
        {
            GameObject knife = game.GetKnife();
            // GetKnife hands out a knife without activating it, so activating each one here marks
            // it as in use.
            Assert.False(knife.activeInHierarchy);
            knife.SetActive(true);
        }
        Assert.Equal(20, game.knifes.Count);

        // With all twenty active, a twenty-first inactive knife is made and added to the pool.
        Assert.False(game.GetKnife().activeInHierarchy);
        Assert.Equal(21, game.knifes.Count);
    }

    [Theory]
    [InlineData(0.0f, 0.25f, "Zero Obstacles Circle(Clone)")]
    [InlineData(0.25f, 0.5f, "Two Obstacles Circle(Clone)")]
    [InlineData(0.5f, 0.75f, "Three Obstacles Circle(Clone)")]
    [InlineData(0.75f, 1.0f, "Four Obstacles Circle(Clone)")]
    public void CircleIsChosenByTheQuarterOfRandomValue(float above, float upTo, string circle)
    {
        // Values at both ends of the quarter.
        foreach ((float from, float to) in new[] { (above, above + 0.01f), (upTo - 0.01f, upTo) })
        {
            // The value must fall in (from, to]: for two obstacles, once in (0.25, 0.26] and once
            // in (0.49, 0.5].
            GameObject camera = Scene.Build(Seed(() => Random.value is var value && value > from && value <= to));
            Assert.Equal(circle, camera.GetComponent<GameManager>().mainCircle.name);
        }
    }
}
