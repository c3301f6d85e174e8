using System;
using System.IO;
using System.Linq;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh, with settings in a file of its own, and plays it by the start's commands.</summary>
public class GameTests
{
    /// <summary>
    /// Levels are seeded only when maxLevel &gt; 0; with 0 the defaults apply, which
    /// SettingsDefaultAndLastInTheirFile reads as 1 and 1. Both are written before the scene loads,
    /// so they are in place when it starts.
    /// </summary>
    static void Start(string scene, int maxLevel = 0, int level = 0)
    {
        // The Guid makes a new path each time. PlayerPrefs rereads whenever file changes, so
        // nothing carries over from an earlier test.
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
        if (maxLevel > 0)
        {
            GamePreferences.SetMaxLevel(maxLevel);
            GamePreferences.SetCurrentLevel(level);
        }
        Scenes.Register();
        EngineHost.Start(scene);
    }

    /// <summary>
    /// Runs the commands in order and concatenates what each returns. An assertion can therefore
    /// match output from any command in the batch.
    /// </summary>
    static string Do(params string[] commands) => string.Concat(commands.Select(Program.Do));

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame();
        }
    }

    /// <summary>
    /// Single throws unless exactly one Text has that name, so a missing or doubled label fails the
    /// test.
    /// </summary>
    static string Text(string name) => Object.FindObjectsOfType<Text>().Single(t => t.gameObject.name == name).text;
    static RocketController Rocket => Object.FindObjectOfType<RocketController>();
    /// <summary>
    /// Reaches game objects through their transforms. Tag and name must match exactly.
    /// </summary>
    static GameObject[] Tagged(string tag) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
    static GameObject[] Named(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();

    [Fact]
    public void MainMenuPlaysHowToSoundAndQuit()
    {
        Start(GameConstants.SCENE_MAIN_MENU);
        Assert.Contains("== HowTo", Do("click HowTo"));
        Assert.Contains("== MainMenu", Do("click Back"));
        // The sound label reads "V Sound" when on and " Sound" when off, so the first click turns
        // sound off and the second turns it back on.
        Assert.Contains("Sound (button):  Sound", Do("click Sound"));
        Assert.False(GamePreferences.GetIsSoundOn());
        Assert.Contains("Sound (button): V Sound", Do("click Sound"));
        Assert.True(GamePreferences.GetIsSoundOn());
        // An unknown button gives exactly this line.
        Assert.Equal("no button Next here\n", Do("click Next"));
        // With no seeded levels, Play goes straight to SmoothLanding. With two unlocked, it opens
        // the LevelScene chooser and sets the current level to 1.
        Assert.Contains("== SmoothLanding", Do("click Play"));

        Start(GameConstants.SCENE_MAIN_MENU, 2, 2);
        Assert.Contains("== LevelScene", Do("click Play"));
        Assert.Equal(1, GamePreferences.GetCurrentLevel());
        Start(GameConstants.SCENE_MAIN_MENU);
        Do("click Quit");
        Assert.False(EngineHost.running);
    }

    [Fact]
    public void LevelChooserStaysWithinUnlockedLevelsAndGoesToTheChosenOne()
    {
        Start(GameConstants.SCENE_MAIN_MENU, 3, 1);
        // Starting from max 3, current 1: Prev at 1 stays at 1, three Nexts stop at 3, Prev gives
        // 2, and Go loads level 2.
        Assert.Contains("LevelText: Level: 1", Do("click Play", "click Prev"));
        Assert.Contains("LevelText: Level: 3", Do("click Next", "click Next", "click Next"));
        Assert.Contains("LevelText: Level: 2", Do("click Prev"));
        Assert.Contains("LevelText: Level: 2", Do("click Go"));
        Assert.Equal(2, GamePreferences.GetCurrentLevel());
        Assert.Equal(2000.2f, Rocket.maxFuel, 2);
    }

    [Fact]
    public void HeldControlsSetThrustAndTiltAndTheInstrumentsFollow()
    {
        Start(GameConstants.SCENE_GAME_PLAY);
        Vector3 start = Rocket.transform.position;
        // Three seconds of Up must raise the craft by more than 0.5 and burn more than 0.5 fuel.
        Do("hold Up", "wait 3");
        Assert.Equal(15.1f, Rocket.jetpackForce, 1);
        Assert.True(Rocket.transform.position.y > start.y + 0.5f);
        Assert.True(Rocket.fuel < Rocket.maxFuel - 0.5f);
        Assert.Equal("15.00", Text("EngineText"));
        // A clockwise turn of 75 degrees reads back from eulerAngles as 360 - 75.
        Assert.Equal(360 - 75, Named("EngineArrow")[0].transform.eulerAngles.z, 1);
        // Particle size and engine volume both follow the force over 60: 15.1 / 60 is about 0.25.
        Assert.Equal(15.1f / 60, Object.FindObjectOfType<ParticleSystem>().startSize, 2);
        Assert.Equal(15.1f / 60, Rocket.GetComponent<AudioSource>().volume, 2);
        // Turning sound off while flying takes effect by the next short wait, with volume 0.
        GamePreferences.SetIsSoundOn(false);
        Do("wait 0.02");
        Assert.Equal(0, Rocket.GetComponent<AudioSource>().volume);

        // One second of Down lowers the force from about 15.1 to 10.1.
        Do("release Up", "hold Down", "wait 1", "release Down");
        Assert.Equal(10.1f, Rocket.jetpackForce, 1);
        // 0.38 s of Right tilts the craft to 340, that is -20 degrees. The same time on Left
        // brings it back; the % 360 accepts either 0 or 360.
        Do("hold Right", "wait 0.38", "release Right");
        Assert.Equal(340, Rocket.transform.eulerAngles.z, 1);
        Do("wait 1");
        // With the right tilt held, the test expects a rightward speed above 2 one second later.
        Assert.True(Rocket.rb.velocity.x > 2);
        Do("hold Left", "wait 0.38", "release Left");
        Assert.Equal(0, Rocket.transform.eulerAngles.z % 360, 1);
        // 700 direct calls show the force is capped near 60, the same 60 that volume and particle
        // size are divided by.
        for (int i = 0; i < 700; i++)
        {
            Rocket.addEngineForce();
        }
        Assert.InRange(Rocket.jetpackForce, 59.9f, 60.1f);
    }

    [Theory]
    [InlineData(0.9f, "battery4")]
    [InlineData(0.5f, "battery3")]
    [InlineData(0.2f, "battery2")]
    [InlineData(0.05f, "battery1")]
    public void FuelGaugeShowsTheBandAndTheLevelLabelTheLevel(float part, string battery)
    {
        Start(GameConstants.SCENE_GAME_PLAY, 3, 3);
        Do("wait 0.1");
        Assert.Equal("Level: 3", Text("LevelText"));
        // Level 3 starts with 3,000.30 fuel, shown with a leading space, a thousands separator and
        // two decimals.
        Assert.Equal(" 3,000.30", Text("FuelText"));
        GameController.instance.setFuel(0.03f, 1);
        // The cases put 90, 50, 20 and 5 percent into the bands battery4 down to battery1.
        GameController.instance.setFuel(part * 100, 100);
        Assert.Equal(battery, Object.FindObjectsOfType<Image>().Single(i => i.gameObject.name == "Battery").sprite.name);
        // The label shows the amount, not the fraction: part 0.5 of 100 gives " 50.00".
        Assert.Equal(string.Format(" {0:N2}", part * 100), Text("FuelText"));
    }

    [Fact]
    public void TouchingTheCeilingKillsTheCraftAndTheGameOverSceneLoadsASecondLater()
    {
        Start(GameConstants.SCENE_GAME_PLAY);
        Do("hold Up");
        // Holds Up until the craft dies. The 1000-frame bound makes a miss fail instead of looping
        // forever.
        for (int i = 0; i < 1000 && Rocket.isAlive; i++)
        {
            EngineHost.Frame();
        }
        Assert.False(Rocket.isAlive);
        // Dying above y 7 marks the ceiling as the cause.
        Assert.True(Rocket.transform.position.y > 7);
        AudioSource source = Rocket.GetComponent<AudioSource>();
        Assert.Equal("die", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.True(Rocket.GetComponent<Animator>().GetBool(GameConstants.ANIM_IS_DEAD));
        // The scene must still be GamePlay 48 frames after death and GameOver by frame 51, so the
        // switch falls within frames 49 to 51.
        Frames(48);
        Assert.Equal(GameConstants.SCENE_GAME_PLAY, EngineHost.sceneName);
        Frames(3);
        Assert.Equal(GameConstants.SCENE_GAME_OVER, EngineHost.sceneName);
    }

    [Fact]
    public void LandingOnTheFinishPadWinsLevelOne()
    {
        Start(GameConstants.SCENE_MAIN_MENU);
        // A fixed script of holds and waits flies level 1 from the menu onto the finish pad. Any
        // change to thrust, tilt speed or physics moves the path and breaks this test.
        string screen = Do("click Play", "hold Up", "wait 2.2", "release Up", "hold Right", "wait 0.4", "release Right", "wait 2",
            "hold Left", "wait 0.4", "release Left", "hold Down", "wait 0.5", "release Down", "wait 1.2", "hold Up", "wait 0.24",
            "release Up", "hold Left", "wait 0.4", "release Left", "wait 2.4", "hold Right", "wait 0.4", "release Right",
            "hold Down", "wait 0.2", "release Down", "wait 3");
        Assert.DoesNotContain("GameOverScene", screen);
        // The transition scene appears only after the landing and a further three seconds.
        Assert.Contains("== TransitionScene", Do("wait 3"));
    }

    [Fact]
    public void ACrashAfterTouchingThePadCancelsTheWin()
    {
        Start(GameConstants.SCENE_GAME_PLAY);
        Frames(2);
        // Puts the craft at (43, -7) for 10 frames, then at (48, -7.5). GameOver within four
        // seconds shows that an earlier touch of the pad does not save a later crash.
        Rocket.transform.position = new Vector3(43, -7);
        Frames(10);
        Rocket.transform.position = new Vector3(48, -7.5f);
        Do("wait 4");
        Assert.Equal(GameConstants.SCENE_GAME_OVER, EngineHost.sceneName);
    }

    [Fact]
    public void RoomsAreBuiltAheadThenTheWallAndPadAndTheCameraFollows()
    {
        Start(GameConstants.SCENE_GAME_PLAY, 2, 2);
        Frames(3);
        // At level 2, three rooms stand at x 0, 20 and 40, and there is no finish pad yet.
        Assert.Equal(new float[] { 0, 20, 40 }, Named("Room").Select(r => r.transform.position.x).OrderBy(x => x));
        Assert.Empty(Tagged(GameConstants.TAG_PLATFORM_FINISH));
        Assert.Equal(1.6f, Named("Background")[0].transform.localScale.x, 3);
        // Moving the craft to x 30 makes the camera follow and adds two rooms, five in all. The
        // finish pad appears at x 63 on PLATFORM_Y, and right walls at 80 and 100.
        Rocket.transform.position = new Vector3(30, 0);
        Frames(2);
        Assert.Equal(30, Camera.main.transform.position.x, 1);
        Assert.Equal(5, Named("Room").Length);
        Assert.Equal(new Vector2(63, GameConstants.PLATFORM_Y), (Vector2)Tagged(GameConstants.TAG_PLATFORM_FINISH).Single().transform.position);
        Assert.Equal(new float[] { 80, 100 }, Named("WallRight").Select(w => w.transform.position.x).OrderBy(x => x));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 1)]
    [InlineData(4, 2)]
    [InlineData(6, 3)]
    [InlineData(11, 4)]
    public void VolcanoesPerRoomFollowTheLevel(int level, int perRoom)
    {
        Start(GameConstants.SCENE_GAME_PLAY, level, level);
        Frames(3);
        // After three frames the test expects twice the per-room count; for example, level 6 gives
        // 3 a room, so 6 volcanoes.
        Assert.Equal(2 * perRoom, Object.FindObjectsOfType<Volcano>().Length);
    }

    [Theory]
    [InlineData(1, "bg_1_1")]
    [InlineData(7, "bg_1_7")]
    [InlineData(8, "bg_1_1")]
    [InlineData(9, "bg_1_2")]
    public void BackgroundFollowsTheLevel(int level, string background)
    {
        Start(GameConstants.SCENE_GAME_PLAY, level, level);
        Frames(3);
        // Backgrounds cycle every 7 levels: level 7 gives bg_1_7, 8 wraps to bg_1_1, and 9 gives
        // bg_1_2.
        Assert.All(Named("Room"), r => Assert.Equal(background, r.GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void VolcanoesThrowAsteroidsThatGoWhenTheyHitTheFloorOrFallAway()
    {
        Start(GameConstants.SCENE_GAME_PLAY, 2, 2);
        // Waits up to 400 frames for a first asteroid. NotEmpty then fails if none came.
        for (int i = 0; i < 400 && Object.FindObjectOfType<Asteroid>() == null; i++)
        {
            EngineHost.Frame();
        }
        Asteroid[] thrown = Object.FindObjectsOfType<Asteroid>();
        Assert.NotEmpty(thrown);
        EngineHost.Frame();
        Assert.True(thrown[0].GetComponent<Rigidbody2D>().velocity.y > 0);
        // Set at rest at y -8.7, the asteroid must hit the floor within 10 frames and start its
        // death animation, then be gone 50 frames later.
        thrown[0].transform.position = new Vector3(-2, -8.7f);
        thrown[0].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Frames(10);
        Assert.True(thrown[0].GetComponent<Animator>().GetBool(GameConstants.ANIM_IS_DEAD));
        Frames(50);
        Assert.DoesNotContain(thrown[0], Object.FindObjectsOfType<Asteroid>());

        var generator = Object.FindObjectOfType<GeneratorScript>();
        GameObject volcano = Object.FindObjectOfType<Volcano>().gameObject;
        // The volcano moves to x 200 before a direct throw of 3. No asteroid at x 0 means throws
        // start from the volcano, not the origin.
        volcano.transform.position = new Vector3(200, volcano.transform.position.y);
        generator.StartCoroutine(generator.ThrowAsteroidsRecursive(0, volcano, 3));
        Frames(1);
        Assert.DoesNotContain(Object.FindObjectsOfType<Asteroid>(), a => a.transform.position.x == 0);
        // The last BigAsteroid must head left. Sent to y -200, it must be removed within 52
        // frames, the fall-away case.
        Asteroid big = Object.FindObjectsOfType<Asteroid>().Last(a => a.gameObject.name == "BigAsteroid");
        Frames(1);
        Assert.True(big.GetComponent<Rigidbody2D>().velocity.x < 0);
        big.transform.position = new Vector3(0, -200);
        Frames(52);
        Assert.DoesNotContain(big, Object.FindObjectsOfType<Asteroid>());
    }

    [Fact]
    public void PauseFreezesTheGameAndItsPanelResumesTogglesSoundAndLeaves()
    {
        Start(GameConstants.SCENE_GAME_PLAY);
        Do("hold Up", "wait 3");
        Assert.DoesNotContain("Resume", Do("wait 0.1"));
        Assert.Contains("Resume (button): Resume", Do("click Pause"));
        Vector3 frozen = Rocket.transform.position;
        // With Time.timeScale at 0, two seconds of waiting leave the craft where it was.
        Do("wait 2");
        Assert.Equal(frozen, Rocket.transform.position);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Sound (button):  Sound", Do("click Sound"));
        Assert.False(GamePreferences.GetIsSoundOn());
        // Resume hides the panel, and the craft moves again within 0.1 s.
        Assert.DoesNotContain("Resume", Do("click Resume"));
        Do("wait 0.1");
        Assert.NotEqual(frozen, Rocket.transform.position);
        Do("click Pause");
        Assert.Contains("== MainMenu", Do("click Menu"));
        // Time.timeScale is static, so leaving the pause panel through Menu must set it back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResultsScreensGoOnRetryAndSetSound()
    {
        Start(GameConstants.SCENE_TRANSITION, 1, 1);
        // Next after level 1 loads level 2 and raises the max to 2.
        Assert.Contains("LevelText: Level: 2", Do("click Next", "wait 0.1"));
        Assert.Equal(2, GamePreferences.GetMaxLevel());
        Start(GameConstants.SCENE_GAME_OVER, 3, 2);
        Do("click SoundOff");
        Assert.False(GamePreferences.GetIsSoundOn());
        Do("click SoundOn");
        Assert.True(GamePreferences.GetIsSoundOn());
        // Retry at level 2 reloads level 2 and keeps the max at 3, so a retry never lowers it.
        Assert.Contains("LevelText: Level: 2", Do("click Retry", "wait 0.1"));
        Assert.Equal(3, GamePreferences.GetMaxLevel());
        Start(GameConstants.SCENE_TRANSITION, 1, 1);
        Assert.Contains("== MainMenu", Do("click Menu"));
        Do("click Quit");
        Start(GameConstants.SCENE_GAME_OVER);
        Do("click Quit");
        Assert.False(EngineHost.running);
    }

    [Fact]
    public void GameOverShowsAnInterstitialThreeSecondsLaterHalfTheTime()
    {
        // Seeding Random fixes the one-in-two choice: seed 0 shows an ad and seed 1 does not.
        UnityEngine.Random.InitState(0);
        Start(GameConstants.SCENE_GAME_OVER);
        // showCount is shared across tests and runs, so counts are compared with the value read
        // here.
        int shown = Advertisement.showCount;
        Assert.DoesNotContain("ad shown", Do("wait 2.9"));
        Assert.Equal("YOUR_ANDROID_GAME_ID", Advertisement.gameId);
        // No ad by 2.9 s, one ad by 3.1 s.
        Assert.Contains("ad shown", Do("wait 0.2"));
        Assert.Equal(shown + 1, Advertisement.showCount);

        UnityEngine.Random.InitState(0);
        Start(GameConstants.SCENE_GAME_OVER);
        // Leaving for the menu within the three seconds must keep the ad from showing.
        Do("wait 1", "click Menu", "wait 3");
        Assert.Equal(shown + 1, Advertisement.showCount);

        UnityEngine.Random.InitState(1);
        Start(GameConstants.SCENE_GAME_OVER);
        Do("wait 4");
        Assert.Null(Advertisement.gameId);
        Assert.Equal(shown + 1, Advertisement.showCount);
    }

    [Fact]
    public void MobileAdsInitializeReachesTheClientFromTheFactory()
    {
        MobileAds.Initialize("app-id");
        // The app id must reach the client the factory hands out. The cast also requires that
        // client to be a MobileAdsClient.
        Assert.Equal("app-id", ((MobileAdsClient)GoogleMobileAdsClientFactory.MobileAdsInstance()).AppId);
    }

    [Fact]
    public void SettingsDefaultAndLastInTheirFile()
    {
        Start(GameConstants.SCENE_MAIN_MENU);
        // A new file gives max 1, current 1 and sound on.
        Assert.Equal(1, GamePreferences.GetMaxLevel());
        Assert.Equal(1, GamePreferences.GetCurrentLevel());
        Assert.True(GamePreferences.GetIsSoundOn());
        GamePreferences.SetMaxLevel(5);
        GamePreferences.SetCurrentLevel(4);
        GamePreferences.SetIsSoundOn(false);
        string saved = PlayerPrefs.file;
        // Another path shows a fresh set. Switching back makes PlayerPrefs reread the saved file,
        // so the values come from disk.
        PlayerPrefs.file = saved + "-other";
        Assert.Equal(1, GamePreferences.GetMaxLevel());
        PlayerPrefs.file = saved;
        Assert.Equal(5, GamePreferences.GetMaxLevel());
        Assert.Equal(4, GamePreferences.GetCurrentLevel());
        Assert.False(GamePreferences.GetIsSoundOn());
    }
}
