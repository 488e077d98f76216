/*
 * Runs the example game end to end on the stub engine. Each test resets the static engine, points
 * PlayerPrefs at a fresh temporary file, then builds scenes through Scenes and drives them with
 * text commands such as press, move, release, play and skill, while Scenes.Run and Engine.Frame
 * advance time. Helpers open the gameplay scene, fire a shot by dragging, place bricks and count
 * balls, beams and saved coins. Assertions read state directly from the game's instance fields,
 * saved prefs and ad counters, so commands must come in the order a player would give them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the example's scenes, as the program joins them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// This is the negative of the default Shoot drag from (540, 500) to (640, 200), a change of
    /// (100, -300), so balls fly opposite to the drag.
    /// </summary>
    static readonly Vector3 aim = new Vector3(-1, 3).normalized;

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one; the reset engine
    /// and an empty temporary prefs file keep saved coins and sound state from leaking between
    /// tests.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.path = Path.GetTempFileName();
    }

    /// <summary>
    /// After this returns, the GamePlay scene is active (checked in
    /// PlayShowsAdHidesBannerAndLoadsGamePlay); the short run first lets the home scene finish its
    /// first frames.
    /// </summary>
    static void Play()
    {
        Scenes.Start();
        Scenes.Run(0.1f);
        Scenes.Do("play");
    }

    /// <summary>
    /// One full drag gesture; the default end point gives the shot along aim that
    /// ReleaseFiresTheVolleyAlongTheAim checks.
    /// </summary>
    static void Shoot(string move = "move 640 200")
    {
        Scenes.Do("press 540 500");
        Scenes.Do(move);
        Scenes.Do("release");
    }

    /// <summary>
    /// Counts the CloneBall components on live objects, so destroyed balls drop out of the count.
    /// </summary>
    static List<CloneBall> Balls() => Engine.objects.Select(o => o.GetComponent<CloneBall>()).Where(b => b != null).ToList();
    static int Beams() => Scenes.Children(IBAC.instance.item_group);
    static int Coins() => PlayerPrefs.GetInt(CoinController.Coin);

    /// <summary>
    /// The brick gets a collider but no Rigidbody2D, so the stub physics reports its contacts only
    /// with objects that have one.
    /// </summary>
    static void Brick(float x, float y, float width, float height)
    {
        var brick = new GameObject("Brick") { tag = "Enemy" };
        brick.transform.position = new Vector3(x, y);
        brick.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    [Fact]
    public void SoundStartsOnThenAsSavedAndOneBGSoundSurvives()
    {
        Scenes.Start();
        Engine.Frame();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt(BGSound.SoundState));
        BGSound.instance.VolumeOff();

        // The reset acts as a restart: the volume is set back to 1 by hand, so the 0 expected
        // below can only come from the state VolumeOff saved in the prefs file that is set again
        // here.
        Engine.Reset();
        AudioListener.volume = 1;
        PlayerPrefs.path = PlayerPrefs.path;
        Scenes.Start();
        Engine.Frame();
        Assert.Equal(0, AudioListener.volume);
        BGSound first = BGSound.instance;
        Scenes.Do("play");
        // Loading GamePlay must keep the first BGSound and not add a second one.
        Assert.Same(first, BGSound.instance);
        Assert.Single(Engine.objects, o => o.GetComponent<BGSound>() != null);
    }

    [Fact]
    public void SoundButtonShowsSavedStateAndFlipsIt()
    {
        // Saving 0 before the start makes the button open in its muted look; one "mute" then flips
        // the sprite, the volume and the saved state together.
        PlayerPrefs.SetInt(BGSound.SoundState, 0);
        Scenes.Start();
        Engine.Frame();
        Assert.Equal("VolumeOff", Scenes.soundButton.btn_volume.sprite.name);
        Scenes.Do("mute");
        Assert.Equal("VolumeOn", Scenes.soundButton.btn_volume.sprite.name);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt(BGSound.SoundState));
    }

    [Fact]
    public void SoundButtonWithoutBGSoundDoesNothing()
    {
        var go = new GameObject("Sound Button");
        MuteVolume mute = go.AddComponent<MuteVolume>();
        mute.btn_volume = go.AddComponent<Image>();
        mute.VolumeOff = new Sprite();
        // The frame lets the button start up before it is pressed with no BGSound in the scene; it
        // must leave the sprite null and write no sound key.
        Engine.Frame();
        mute.func_ModifyVolume();
        Assert.Null(mute.btn_volume.sprite);
        Assert.False(PlayerPrefs.HasKey(BGSound.SoundState));
    }

    [Fact]
    public void BackgroundTakesEachOfItsThreeSprites()
    {
        Scenes.Start();
        var seen = new SortedSet<string>();
        // The sprite names go into a SortedSet, so the order of first appearance does not matter;
        // the test needs all three among 30 reloads.
        for (int i = 0; i < 30; i++)
        {
            SceneManager.LoadScene(C_HomeScreenController.gameplay);
            Engine.Frame();
            seen.Add(Scenes.background.sprite.name);
        }
        Assert.Equal(new[] { "BG1", "BG2", "BG3" }, seen);
    }

    [Fact]
    public void HomeShowsAdsThenAsksSignIn()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Console output is captured to check that the sign-in message comes on the second frame,
        // not the first; the SignIn stub always answers false.
        Console.SetOut(log);
        int ads = AdNetwork.interstitials;
        Scenes.Start();
        Engine.Frame();
        Assert.Equal(ads + 1, AdNetwork.interstitials);
        Assert.True(AdNetwork.bannerUp);
        Assert.Empty(log.ToString());
        Engine.Frame();
        Console.SetOut(console);
        Assert.Contains("Game Center login: False", log.ToString());
    }

    [Fact]
    public void PlayShowsAdHidesBannerAndLoadsGamePlay()
    {
        Scenes.Start();
        Engine.Frame();
        // Ads are counted after the first frame, so the home screen's own interstitial is excluded
        // and "play" must add exactly one.
        int ads = AdNetwork.interstitials;
        Scenes.Do("play");
        Assert.Equal(ads + 1, AdNetwork.interstitials);
        Assert.False(AdNetwork.bannerUp);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.NotNull(Player.instance);
    }

    [Fact]
    public void StoreShowsAdAndLoadsAnEmptyStoreScene()
    {
        Scenes.Start();
        Engine.Frame();
        int ads = AdNetwork.interstitials;
        Scenes.Do("store");
        Assert.Equal(ads + 1, AdNetwork.interstitials);
        Assert.Equal("StoreScene", SceneManager.GetActiveScene().name);
        // LoadScene destroys every root object that was not kept, so only these three names remain
        // and nothing else is built for the store.
        Assert.Equal(new[] { "BGSound", "UIData", "LeaderBoardController" }, Engine.objects.Select(o => o.name));
    }

    [Fact]
    public void DragDrawsDotsAlongTheAimAndTurnsThePlant()
    {
        Play();
        Scenes.Do("press 540 500");
        Scenes.Do("move 640 200");
        Assert.Equal(25, Scenes.DotsShown());
        // 25 dots, 0.12 of the 3.16 unit drag apart.
        Assert.Equal(new Vector3(0, -8) + aim * (25 * 0.12f * (float)Math.Sqrt(10)), TrajectoryLine.instance.dots[24].transform.position);
        Assert.Equal(108.43, Scenes.PlantAngle(), 2);
    }

    [Fact]
    public void FlatOrDownwardAimHidesTheDots()
    {
        Play();
        // The first drag (300, 10) aims at (-3, -0.1), slightly below level; the second (100, 300)
        // aims straight down and to the left.
        foreach (string move in new[] { "move 840 510", "move 640 800" })
        {
            Scenes.Do("press 540 500");
            Scenes.Do(move);
            Assert.Equal(0, Scenes.DotsShown());
            Scenes.Do("release");
        }
    }

    [Fact]
    public void DotsStopAtABrickAndComeBackOffIt()
    {
        Play();
        // Dot i sits at (i + 1) × (-0.12, 0.36) from (0, -8): dot 9 at (-1.2, -4.4) lies below the
        // brick's bottom edge at -4.19, while dot 10 lands on the brick's centre, so ten dots
        // show. The drag to 440 aims at (1, 3), away from the brick.
        Brick(-1.32f, -4.04f, 1, 0.3f);
        Scenes.Do("press 540 500");
        Scenes.Do("move 640 200");
        Assert.Equal(10, Scenes.DotsShown());
        Assert.False(TrajectoryLine.instance.dots[10].GetComponent<Image>().enabled);
        Scenes.Do("move 440 200");
        Assert.Equal(25, Scenes.DotsShown());
    }

    [Fact]
    public void ReleaseFiresTheVolleyAlongTheAim()
    {
        Play();
        Shoot();
        Assert.True(GamePlayController.instance.Run);
        Assert.Single(Balls());
        Scenes.Run(0.7f);
        Assert.Equal(10, Balls().Count);
        Assert.All(Balls(), b => Assert.Equal(aim, (Vector3)b.direction));
        Assert.Equal("0", Player.instance.ballNumberText.text);
        Assert.True(Player.instance.btn_callBallBack.GetComponent<Button>().interactable);
        Assert.False(Player.instance.btn_Skill01.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ShortFlatOrDownwardDragFiresNothing()
    {
        Play();
        // The first drag is only about 1.02 units long; the other two aim level or downward.
        foreach (string move in new[] { "move 560 400", "move 840 510", "move 640 800" })
        {
            Shoot(move);
            Scenes.Run(0.1f);
            Assert.Empty(Balls());
            Assert.False(GamePlayController.instance.Run);
        }
    }

    [Fact]
    public void BallsComeBackAndTheNextTurnFires()
    {
        Play();
        Shoot();
        Scenes.Run(0.2f);
        // Launched inside the shot area, they have hit nothing yet and are not caught.
        Assert.All(Balls(), b => Assert.False(b.moveTowardToPlayer));
        Scenes.Run(5);
        Assert.Empty(Balls());
        Assert.InRange(Player.instance.transform.position.x, 0.9f, 1f);
        Assert.Equal("10", Player.instance.ballNumberText.text);
        Assert.False(GamePlayController.instance.Run);
        Shoot();
        Assert.True(GamePlayController.instance.Run);
    }

    [Fact]
    public void LandingBeyond430IsClampedToFour()
    {
        Play();
        Shoot("move 400 200");
        Scenes.Run(6);
        Assert.Equal(-4f, Player.instance.transform.position.x);
    }

    [Fact]
    public void RecallBringsEveryBallBackAndEndsTheTurn()
    {
        Play();
        Shoot();
        Scenes.Run(0.7f);
        Scenes.Do("recall");
        // Each ball is marked as called back and untagged, and two seconds are enough for all of
        // them to return.
        Assert.All(Balls(), b => Assert.True(b.isCallBack && b.tag == "None"));
        Scenes.Run(2);
        Assert.Empty(Balls());
        Assert.Equal("10", Player.instance.ballNumberText.text);
        Assert.False(GamePlayController.instance.Run);
    }

    [Fact]
    public void SkillForCoinsSendsSevenBeamsThenIsReadyAgain()
    {
        // With 100 coins the skill costs 40, leaving 60; the second press while the beams are out
        // charges nothing, and once they are gone the count is back at 7.
        PlayerPrefs.SetInt(CoinController.Coin, 100);
        Play();
        Scenes.Do("skill");
        Assert.Equal(60, Coins());
        Assert.Equal(7, Beams());
        Assert.All(Engine.objects.Where(o => o.GetComponent<LaserBeam_Skill01>() != null), o => Assert.True(o.transform.position.y < -9.6f));
        Scenes.Do("skill");
        Assert.Equal(60, Coins());
        Scenes.Run(1.5f);
        Assert.Equal(0, Beams());
        Assert.Equal(7, Skill.instance.count);
        Assert.True(Player.instance.image.enabled);
        Shoot();
        Assert.True(GamePlayController.instance.Run);
    }

    [Fact]
    public void BeamsEndOnABrick()
    {
        // 40 coins is exactly the price; the 10 × 1 brick across the middle ends the beams within
        // 0.7 s, sooner than the 1.5 s of an open field.
        PlayerPrefs.SetInt(CoinController.Coin, 40);
        Play();
        Brick(0, 0, 10, 1);
        // A second brick in the same place: each beam touches both in one frame and counts once.
        Brick(0, 0, 10, 1);
        Scenes.Do("skill");
        Scenes.Run(0.7f);
        Assert.Equal(0, Beams());
        Assert.Equal(7, Skill.instance.count);
    }

    [Fact]
    public void VideoSendsTheVolleyAndLeavesTheCoins()
    {
        // The video path sends the beams without touching the 10 saved coins.
        PlayerPrefs.SetInt(CoinController.Coin, 10);
        Play();
        Scenes.Do("video");
        Assert.Equal(7, Beams());
        Assert.Equal(10, Coins());
    }

    [Fact]
    public void SkillIsRefusedWithoutCoinsOrDuringAVolley()
    {
        // 30 coins is below the 40 price; the coins are then raised to 100, but during a volley
        // both skill and video are refused.
        PlayerPrefs.SetInt(CoinController.Coin, 30);
        Play();
        Scenes.Do("skill");
        PlayerPrefs.SetInt(CoinController.Coin, 100);
        Shoot();
        Scenes.Do("skill");
        Scenes.Do("video");
        Assert.Equal(0, Beams());
        Assert.Equal(100, Coins());
    }

    [Fact]
    public void VerticalBeamMovesAndRemovesItself2000UnitsAway()
    {
        var canvas = new GameObject("Canvas");
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        LaserBeam_Vertical Beam(int direction)
        {
            var go = new GameObject("Beam");
            go.transform.SetParent(canvas.transform);
            LaserBeam_Vertical beam = go.AddComponent<LaserBeam_Vertical>();
            beam.direction = direction;
            beam.speed = 60;
            return beam;
        }
        LaserBeam_Vertical down = Beam(1), up = Beam(-1);
        Engine.Frame();
        Assert.Equal(new Vector3(0, -1), down.transform.position);
        Assert.Equal(new Vector3(0, 1), up.transform.position);
        // The beams are still alive 0.3 s later and gone 0.1 s after that, so their removal comes
        // between those times.
        Scenes.Run(0.3f);
        Assert.True(down != null && up != null);
        Scenes.Run(0.1f);
        Assert.True(down == null && up == null);
    }

    [Fact]
    public void ParticlesRunOnRealTimeOnlyWhilePaused()
    {
        var go = new GameObject("Explosion");
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        go.AddComponent<UnScaleTimeParticleSystem>();
        // At the normal time scale the particle time stays 0; with time nearly stopped, one frame
        // moves it on by a full real frame of 1/60 s.
        Engine.Frame();
        Assert.Equal(0, particles.time);
        Time.timeScale = 0.001f;
        Engine.Frame();
        Assert.Equal(1f / 60, particles.time, 5);
    }
}
