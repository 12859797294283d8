/*
 * Exercises the colour-switch game in scene 6: menus, level select, playing, dying and finishing,
 * with progress read back from PlayerPrefs and on-screen texts. Helpers fake contacts between the
 * player and named objects, press virtual buttons for one frame and advance game time with Run.
 * Each test reloads from Scenes.Boot, then drives SFGameController directly or through its
 * buttons.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static UnityEngine.EngineHost;

public class ColourSwitchTests
{
    static GameObject Find(string path) => FindAny(path);
    static bool On(string path) => Find(path).activeSelf;
    static GameObject Player => Find("Player");
    static SFPlayerControl Pc => Player.GetComponent<SFPlayerControl>();
    static string Label(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Parsing with the invariant culture reads a label such as 1.00 the same on any machine.
    /// </summary>
    static float Timer => float.Parse(Label("gameGUI/Time"), CultureInfo.InvariantCulture);
    static float Pref(string key) => PlayerPrefs.GetFloat(key);
    static Vector3 Pos(string path) => Find(path).transform.position;
    /// <summary>
    /// Panels sit in level order under Content, so level n is child n - 1.
    /// </summary>
    static Transform Panel(int level) => Find("Content").transform.GetChild(level - 1);
    /// <summary>
    /// A panel part counts as shown when its localScale is one, compared with the tolerant Vector3
    /// ==.
    /// </summary>
    static bool Shown(int level, string part) => Panel(level).Find(part).localScale == Vector3.one;
    static int Count(string line) => Printed.Count(l => l == line);
    static int Ads => Printed.Count(l => l.StartsWith("ad "));
    static int Int(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// With no stored LevelUnlock, level 1 counts as unlocked.
    /// </summary>
    static int Unlocked => PlayerPrefs.GetInt("LevelUnlock", 1);
    /// <summary>
    /// EngineHost.Click must return null, or the test fails.
    /// </summary>
    static void Click(Component c) => Assert.Null(EngineHost.Click(c.GetComponent<Button>()));
    static void Click(string path) => Click(Find(path).transform);
    /// <summary>
    /// Hit starts a collision and Enter a trigger contact between the player and the object at the
    /// path.
    /// </summary>
    static void Hit(string path) => BeginCollision(Player, Find(path));
    static void Enter(string path) => BeginTrigger(Player, Find(path));

    static SFGameController gc;

    static void Load(float wait = 0.6f)
    {
        Scenes.Boot();
        LoadScene(6);
        // The default 0.6 s gets past the launch screen, which is still up at 0.4 s.
        Run(wait);
        gc = Object.FindObjectOfType<SFGameController>();
    }

    static void Press(string button)
    {
        CrossPlatformInputManager.SetButtonDown(button);
        // The button stays down for exactly one frame, so the game sees a single press.
        Frame();
        CrossPlatformInputManager.SetButtonUp(button);
    }

    static void Play(int level, float seconds, bool switched = false, params string[] pickups)
    {
        // The order is start, an optional single switch, pickups, then time, then LevelEnd, so
        // seconds sets the level's run time.
        gc.PlayGame(level);
        if (switched) Press("Fire2");
        foreach (string p in pickups) Enter($"Level{level}/{p}");
        Run(seconds);
        Enter($"Level{level}/LevelEnd");
    }

    [Fact]
    public void LaunchScreenThenMenusAndLevelSelect()
    {
        Load(0.4f);
        Assert.True(On("LaunchScreen") && !On("mainMenuGUI"));
        Run(0.2f);
        // The main menu replaces the launch screen and lists five level panels.
        Assert.True(!On("LaunchScreen") && On("mainMenuGUI") && Find("Content").transform.childCount == 5);
        // For level 2, stored best 12.50, one orb and the no-switch flag give the texts below.
        // LevelUnlock 3 keeps level 4 locked.
        PlayerPrefs.SetInt("LevelUnlock", 3);
        PlayerPrefs.SetFloat("LevelTime2", 12.5f);
        PlayerPrefs.SetInt("LevelOrbs2", 1);
        PlayerPrefs.SetInt("LevelNoSwitch2", 1);
        Click("mainMenuGUI/Play");
        Assert.Equal(new[] { "Level 2", "Best Time: 12.50", "Last Time: 0.00", "Orbs: 1/2", "Cubes: 0/1", "No switches: Complete" },
            new[] { "Level", "Best Time", "Last Time", "Orbs", "Cubes", "No Switch" }.Select(t => Panel(2).Find(t).GetComponent<Text>().text));
        Assert.True(On("levelSelectGUI") && !On("mainMenuGUI") && Shown(3, "Play") && Shown(4, "Lock") && !Shown(4, "Play"));
        Click("levelSelectGUI/Back");
        Assert.True(On("mainMenuGUI") && !On("levelSelectGUI"));
        Click("mainMenuGUI/Play");
        Click(Panel(3).Find("Play"));
        Assert.True(On("Level3") && !On("Level1"));
        Click("gameGUI/Exit");
        // Exit from a level shows one ad and returns to the menu with the player and game GUI
        // hidden.
        Assert.True(Ads == 1 && On("mainMenuGUI") && !On("Player") && !On("gameGUI"));

        AudioSource music = gc.GetComponent<AudioSource>();
        Click("mainMenuGUI/Music");
        // The first Music click pauses the music and the second resumes it.
        bool paused = !music.isPlaying;
        Click("mainMenuGUI/Music");
        Assert.True(paused && music.isPlaying);
        // Exit loads level 0 on the next frame.
        Click("mainMenuGUI/Exit");
        Frame();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PlayingALevel()
    {
        Load();
        Click("mainMenuGUI/Play");
        // A level starts at StartPosition, facing yaw 90, in colour 1 with the first help text.
        Assert.Equal(Pos("Level1/StartPosition"), Pos("Player"));
        Assert.Equal(Quaternion.Euler(0, 90, 0), Player.transform.rotation);
        Assert.True(Pc.PlayerColor == 1 && Label("gameGUI/HelpText") == "Tap right to jump!");
        Run(1);
        // After 1 s the timer reads at least 1, neither particle system emits, and the trail
        // shows.
        Assert.True(Timer >= 1 && !Pc.ps1.enableEmission && !Pc.ps2.enableEmission && Pc.Trail.activeSelf);

        Hit("Level1/Ground1");
        // Fire1 on ground jumps: ps1 emits, the trail hides, and one Jump sound plays.
        Press("Fire1");
        Assert.True(Pc.ps1.enableEmission && !Pc.ps2.enableEmission && !Pc.Trail.activeSelf && Count("sound Jump") == 1);
        EndCollision(Player, Find("Level1/Ground1"));
        // Fire2 switches to colour 2, clears noSwitches and adds a SwapEffect under the player.
        Press("Fire2");
        Assert.True(Pc.PlayerColor == 2 && !Pc.noSwitches && Count("sound Switch") == 1 && Player.transform.Find("SwapEffect(Clone)"));

        foreach (string p in new[] { "Orb1", "Cube", "Turbo" })
        {
            Enter("Level1/" + p);
            // TrimEnd turns Orb1 into the Orb sound name. Each pickup shrinks its Shape to zero.
            Assert.True(Count("sound " + p.TrimEnd('1')) == 1 && Find($"Level1/{p}/Shape").transform.localScale == Vector3.zero);
        }
        // Starting a level keeps the current colour but restores collected shapes.
        gc.PlayGame(2);
        Assert.Equal(2, Pc.PlayerColor);
        gc.PlayGame(1);
        Assert.Equal(Vector3.one, Find("Level1/Orb1/Shape").transform.localScale);

        gc.PlayGame(3);
        // Wind gives upward velocity within a frame.
        Enter("Level3/Wind");
        Frame();
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y > 0);
    }

    [Fact]
    public void DeathRestartsAtTheLastCheckpointKeepingTheTime()
    {
        Load();
        Click("mainMenuGUI/Play");
        // After the Reset32 checkpoint, Ground2 kills 0.5 s later: the player hides, Death sounds
        // and a DeathEffect spawns.
        Enter("Level1/Reset32");
        Run(0.5f);
        Hit("Level1/Ground2");
        Assert.True(!On("Player") && Count("sound Death") == 1 && Find("DeathEffect(Clone)"));
        // The timer freezes while dead. Between 1.4 and 1.6 s the player returns at Reset32 in
        // colour 2 with that help text.
        float died = Timer;
        Run(1.4f);
        Assert.True(Timer == died && !On("Player"));
        Run(0.2f);
        Assert.True(On("Player") && Timer > died);
        Assert.Equal(Pos("Level1/Reset32"), Pos("Player"));
        Assert.True(Pc.PlayerColor == 2 && Label("gameGUI/HelpText") == "Jump then switch color!");
        // After Reset21, a Wall contact leaves colour 1 once the player returns.
        Enter("Level1/Reset21");
        Hit("Level1/Wall");
        Run(1.6f);
        Assert.Equal(1, Pc.PlayerColor);
    }

    [Fact]
    public void CompletingALevelSavesTheRunAndUnlocksTheNext()
    {
        Load();
        Play(1, 1, false, "Orb1");
        // The stored time is about 1 s, to one decimal. A first run sets best equal to last and
        // records one orb and no switches.
        Assert.Equal(1f, Pref("LevelTime1"), 1);
        Assert.True(Pref("LevelTime1") == Pref("LevelLastTime1") && Int("LevelOrbs1") == 1 && Int("LevelNoSwitch1") == 1);
        // Finishing unlocks level 2 with no ad and returns to level select.
        Assert.True(Count("sound Finish") == 1 && Unlocked == 2 && Ads == 0 && On("levelSelectGUI") && !On("gameGUI") && !On("Player"));
        Assert.True(Shown(1, "Replay") && Shown(1, "OK") && !Shown(1, "Play") && Shown(2, "Play"));
        // OK slides the panel list to x -1040 within 0.8 s.
        Click(Panel(1).Find("OK"));
        Run(0.8f);
        Assert.Equal(-1040, Find("Content").transform.localPosition.x, 1);
    }

    [Fact]
    public void UnlockNeedsStoredOrbsOrCubesOrNoSwitchNeverPastTheLast()
    {
        Load();
        // Stored 2 orbs and 1 cube for levels 1 to 3. One orb with a switch unlocks nothing, shows
        // an ad and hides OK, while both orbs, the cube, or a no-switch run unlock the next level.
        for (int n = 1; n <= 3; n++)
        {
            PlayerPrefs.SetInt("LevelOrbs" + n, 2);
            PlayerPrefs.SetInt("LevelCubes" + n, 1);
        }
        Play(1, 0.5f, true, "Orb1");
        Assert.True(Unlocked == 1 && Ads == 1 && !Shown(1, "OK"));
        Play(1, 0.5f, true, "Orb1", "Orb2");
        Assert.Equal(2, Unlocked);
        Play(2, 0.5f, true, "Cube");
        Assert.Equal(3, Unlocked);
        Play(3, 0.5f);
        Assert.True(Unlocked == 4 && Int("LevelNoSwitch3") == 1 && Ads == 1);
        // Finishing level 5 keeps LevelUnlock at 5 and shows an ad.
        PlayerPrefs.SetInt("LevelUnlock", 5);
        Play(5, 0.5f);
        Assert.True(Unlocked == 5 && Ads == 2);
    }

    [Fact]
    public void BestTimeIsKeptUntilBeaten()
    {
        // A slower run updates only LevelLastTime1, while a faster run lowers LevelTime1.
        Load();
        Play(1, 0.5f);
        float first = Pref("LevelTime1");
        Play(1, 1);
        Assert.True(Pref("LevelTime1") == first && Pref("LevelLastTime1") > first);
        Play(1, 0.2f);
        Assert.True(Pref("LevelTime1") < first);
    }

    [Fact]
    public void WrongColourKillsOnLandingAndWhileStanding()
    {
        Load();
        foreach (int level in new[] { 1, 2 })
        {
            // On each level the player survives 0.5 s on its ground, then dies within a frame of
            // switching. Landing on Level2/Ground1 kills at once.
            gc.PlayGame(level);
            Hit($"Level{level}/Ground{level}");
            Run(0.5f);
            Assert.True(On("Player"));
            Press("Fire2");
            Frame();
            Assert.False(On("Player"));
        }
        gc.PlayGame(2);
        Hit("Level2/Ground1");
        Assert.False(On("Player"));
    }

    [Fact]
    public void DeathEffectStopsItsParticlesOnceEachTimeItIsEnabled()
    {
        Load();
        // Parent and child particles stop about effectDuration after starting. Replayed, they keep
        // playing, and toggling the object arms the stop again.
        GameObject fx = Object.Instantiate(gc.deathEffectPrefab);
        ParticleSystem ps = fx.GetComponent<ParticleSystem>(), child = fx.transform.GetChild(0).GetComponent<ParticleSystem>();
        float d = fx.GetComponent<CFX_AutoStopLoopedEffect>().effectDuration;
        for (int i = 0; i < 2; i++)
        {
            Run(d - 0.05f);
            Assert.True(ps.isPlaying && child.isPlaying);
            Run(0.1f);
            Assert.False(ps.isPlaying || child.isPlaying);
            ps.Play(true);
            Run(d);
            Assert.True(ps.isPlaying && child.isPlaying);
            fx.SetActive(false);
            fx.SetActive(true);
        }
    }
}
