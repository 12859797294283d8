/*
 * Drives the motorbike race scenes through a static import of EngineHost. Race boots, loads scene
 * 1, runs 0.2 s and returns the GameController. The helpers reach the player car, its
 * CollisionDetect and the bodies by path, and Press taps a screen point and then runs one frame.
 * The tests cover music, distance scoring, the time limit, crashes and respawning, the high score,
 * the screen buttons, pause, the camera views, stuck AI cars, colours, explosions and decals.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;

public class MotorRaceTests
{
    static GameController Race()
    {
        Scenes.Boot();
        LoadScene(1);
        Run(0.2f);
        return Object.FindObjectOfType<GameController>();
    }

    static GameObject Find(string path) => FindAny(path);
    static GameObject Car => Find("Player Car");
    static CollisionDetect Detect => Car.GetComponent<CollisionDetect>();
    static Rigidbody Body(string path = "Player Car") => Find(path).GetComponent<Rigidbody>();
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    /// <summary>
    /// Unity's Vector3 == compares within a small tolerance, so this is approximate equality.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True(want == got, got.ToString());
    static bool On(string view) => Find("Player Car/" + view).activeSelf;
    static int Count(string line) => Printed.Count(l => l == line);
    static int Ads => Printed.Count(l => l.StartsWith("ad "));

    static void Press(float x, float y)
    {
        Tap(x, y);
        Frame();
    }

    [Fact]
    public void RoundPlaysItsMusicAndScoresDistance()
    {
        Scenes.Boot();
        PlayerPrefs.SetInt("sound", 1);
        LoadScene(2);
        Run(0.2f);
        AdsControl music = AdsControl.Instance;
        Assert.True(music.lvl2music.isPlaying && !music.lvl1music.isPlaying);
        Assert.Contains("screen Game Play2", Printed);
        // Moving 20 units a second forward for one second shows "Score : 20", so the score follows
        // the distance.
        Body().velocity = V(0, 0, 20);
        Run(1);
        Assert.Contains("Score : 20", Labels);

        // With sound off, loading scene 1 stops both music sources held by AdsControl.
        PlayerPrefs.SetInt("sound", 0);
        LoadScene(1);
        Frame();
        Assert.False(music.lvl1music.isPlaying || music.lvl2music.isPlaying);
    }

    [Fact]
    public void TimeLimitEndsTheRoundOnce()
    {
        var gc = Race();
        Body().velocity = V(0, 0, 10);
        Car.GetComponent<MotorGUI>().timeLeft = 1;
        Run(0.5f);
        Assert.Contains("Time : 1", Labels);
        // 1.1 s in total runs past the one second limit; at 10 units a second the score is about
        // 10.
        Run(0.6f);
        Assert.Equal(1, PlayerPrefs.GetInt("Outoftime"));
        Assert.InRange(gc.score, 9, 11);
        Assert.Equal(gc.score, PlayerPrefs.GetInt("HighScore"));
        Assert.False(Find("CarControls").activeSelf || Find("path2").activeSelf || Find("AICar3").activeSelf);
        Assert.Contains("Highscore :", Labels);
        int score = gc.score;
        Run(1);
        // A second Timeover changes neither the score nor the count of Game Over screens.
        gc.Timeover();
        Assert.Equal(score, gc.score);
        Assert.Equal(1, Count("screen Game Over"));
    }

    [Fact]
    public void ThreeCrashesEndTheRound()
    {
        var gc = Race();
        Car.transform.position = V(0, 1, 90);
        Body().velocity = V(0, 0, 5);
        // A crash at z 90 puts the car at the nearest waypoint, (0, 1, 100), with its velocity
        // zeroed.
        Car.SendMessage("terraincollision");
        Near(V(0, 1, 100), Car.transform.position);
        Assert.Equal(Vector3.zero, Body().velocity);
        Assert.True(Find("ExplosionPrefab(Clone)"));
        Run(1.1f);
        Assert.Null(Find("ExplosionPrefab(Clone)"));

        var wheel = Find("Player Car/Wheel0").GetComponent<WheelCollider>();
        // A wheel grounded on Wall for one frame counts as the second crash.
        SetWheelGround(wheel, Find("Wall").GetComponent<Collider>());
        Frame();
        SetWheelGround(wheel, null);
        Assert.Equal(2, Detect.hits);

        // The third crash, on Wall at 15, records a time, hides the car, sets gameover and spawns
        // a ragdoll.
        BeginCollision(Car, Find("Wall"), 15);
        string time = gc.recordTime;
        Assert.Matches(@"^00:01:\d\d$", time);
        Assert.False(Car.activeSelf);
        Assert.True(Car.GetComponent<MotorGUI>().gameover && Find("Ragdoll(Clone)"));
        Assert.Equal(4, Count("sound Crash"));
        // The state is still Play at 1.9 s, and the recorded time appears on screen by 2.1 s.
        Run(1.9f);
        Assert.Equal("Play", gc.GameState);
        Run(0.2f);
        Assert.Contains(time, Labels);
        Run(1);
        Assert.Null(Find("Ragdoll(Clone)"));
    }

    [Fact]
    public void OnlyWallOrAICarContactsFasterThanTenCrash()
    {
        Race();
        // Speed 10 is not enough, since the contact must be faster than 10, and Terrain never
        // counts, even at 30.
        BeginCollision(Car, Find("Wall"), 10);
        BeginCollision(Car, Find("Terrain"), 30);
        Assert.Equal(0, Detect.hits);
        BeginCollision(Car, Find("AICar1"), 10.5f);
        Assert.Equal(1, Detect.hits);
    }

    [Fact]
    public void CrashPutsTheCarAboveTheNearestWayPoint()
    {
        Race();
        Car.transform.position = V(3, 4, 70);
        // Z 70 is 20 from the waypoint at 50 and 30 from the one at 100, so it goes to 50; z 80 is
        // nearer 100.
        Detect.terraincollision();
        Near(V(0, 1, 50), Car.transform.position);
        Car.transform.position = V(0, 1, 80);
        Detect.terraincollision();
        Near(V(0, 1, 100), Car.transform.position);
    }

    [Fact]
    public void HighScoreIsKeptOnlyWhenBeaten()
    {
        // A stored value of -1 means no key is set. The high score is replaced only when the score
        // is greater, so 50 versus 50 keeps 50.
        foreach (var (stored, score, kept) in new[] { (-1, 0, 0), (50, 30, 50), (50, 50, 50), (50, 80, 80) })
        {
            var gc = Race();
            if (stored >= 0) PlayerPrefs.SetInt("HighScore", stored);
            gc.scoreFloat = score;
            gc.Timeover();
            Assert.Equal(kept, gc.highscore);
            Assert.Equal(kept, PlayerPrefs.GetInt("HighScore", -1));
        }
    }

    [Fact]
    public void GameOverButtons()
    {
        Race().Timeover();
        Press(100, 700);
        Assert.Equal(0, Application.loadedLevel);
        int home = 0, again = 0;
        for (int i = 0; i < 30; i++)
        {
            LoadScene(1);
            Frame();
            Object.FindObjectOfType<GameController>().Timeover();
            int ads = Ads;
            // This button either shows an ad and returns to level 0, or restarts the race. Over 30
            // tries both outcomes must occur, with home the more frequent.
            Press(700, 600);
            bool ad = Ads > ads;
            Assert.Equal(ad, Application.loadedLevel == 0);
            if (ad) home++; else again++;
        }
        Assert.True(home > again && again > 0);
    }

    [Fact]
    public void TitleButtons()
    {
        var gc = Race();
        gc.GameState = "Title";
        // The point (100, 650) toggles the sound setting and the controller's audio.
        Press(100, 650);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(gc.GetComponent<AudioSource>().isPlaying);
        Press(100, 650);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.False(gc.GetComponent<AudioSource>().isPlaying);
        // The point (700, 700) shows one ad, and (700, 500) starts play.
        Press(700, 700);
        Assert.Equal(1, Ads);
        Press(700, 500);
        Assert.Equal("Play", gc.GameState);
    }

    [Fact]
    public void PauseAndCameraSwitch()
    {
        Race();
        // The point (60, 80) toggles pause. The camera button does nothing while paused, and
        // unpausing moves the car to its nearest waypoint.
        Press(60, 80);
        Assert.True(Time.timeScale == 0 && AudioListener.volume == 0 && PlayerPrefs.GetInt("pause") == 1);
        Press(60, 180);
        Assert.Equal(0, Object.FindObjectOfType<MotorCamera>().Switch);
        Car.transform.position = V(3, 4, 70);
        Press(60, 80);
        Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && PlayerPrefs.GetInt("pause") == 0);
        Near(V(0, 1, 50), Car.transform.position);
        Press(60, 180);
        Assert.True(On("BehindView") && !On("FirstPersonView"));
        Press(60, 180);
        Assert.True(On("FirstPersonView") && !On("BehindView"));
    }

    [Fact]
    public void StuckAICarsGoBackToTheirTarget()
    {
        Race();
        // AICar2, at 0.1, is placed one unit above path2/Target with its velocity zeroed; AICar1,
        // at 1, keeps driving.
        Body("AICar1").velocity = V(0, 0, 1);
        Body("AICar2").velocity = V(0, 0, 0.1f);
        Run(6);
        Near(Find("path2/Target").transform.position + Vector3.up, Find("AICar2").transform.position);
        Assert.Equal(Vector3.zero, Body("AICar2").velocity);
        Assert.InRange(Find("AICar1").transform.position.z, 25.9f, 26.1f);
    }

    [Fact]
    public void CarColorAndGUITextures()
    {
        Race();
        var body = Find("Player Car/Body").GetComponent<Renderer>();
        Assert.Equal(new Color(1, 0, 0), body.materials[0].color);
        // Setting carColor recolours only the first material one frame later, and the second
        // material stays white.
        body.GetComponent<CarColor>().carColor = new Color(0, 0, 1);
        Frame();
        Assert.Equal(new Color(0, 0, 1), body.materials[0].color);
        Assert.Equal(Color.white, body.materials[1].color);
        foreach (var (pad, x) in new[] { ("Accelerator", 132), ("Brake", 20) })
            Assert.Equal(new Rect(x, 20, 100, 100), Find("CarControls/Car" + pad).GetComponent<GUITexture>().pixelInset);
    }

    [Fact]
    public void ExplosionStopsOncePerEnable()
    {
        Race();
        GameObject fx = Object.Instantiate(Detect.ExplosionPrefab);
        var ps = fx.GetComponent<ParticleSystem>();
        // The explosion plays for 0.4 s and is stopped by 0.6 s, child included, at a position
        // other than the origin.
        Run(0.4f);
        Assert.True(ps.isPlaying);
        Run(0.2f);
        Vector3 at = fx.transform.position;
        Assert.True(ps.isStopped && fx.transform.GetChild(0).GetComponent<ParticleSystem>().isStopped && at != Vector3.zero);
        // Replaying it does not stop it again or move it; only disabling and re-enabling the
        // object makes it stop once more.
        ps.Play();
        Run(0.6f);
        Assert.True(ps.isPlaying);
        Near(at, fx.transform.position);
        fx.SetActive(false);
        fx.SetActive(true);
        Run(0.6f);
        Assert.True(ps.isStopped);
    }

    [Fact]
    public void ExplosionWakesTurnedAtRandom()
    {
        Race();
        var turns = new int[3].Select(_ => Object.Instantiate(Detect.ExplosionPrefab).transform.eulerAngles).ToArray();
        // X and z stay near zero while each instance gets a different y angle.
        Assert.All(turns, e => Assert.True(e.x + e.z < 0.01f));
        Assert.Equal(3, turns.Select(e => e.y).Distinct().Count());
    }

    [Fact]
    public void DecalsMakeTheGamesOwnRenderers()
    {
        Race();
        Assert.IsType<DS_DecalsMeshRenderer>(Find("Road").GetComponent<DS_Decals>().decalsMeshRenderer);
        Assert.IsType<DS_SkinnedDecalsMeshRenderer>(Find("Player Car/Rider").GetComponent<DS_SkinnedDecals>().skinnedDecalsMeshRenderer);
    }
}
