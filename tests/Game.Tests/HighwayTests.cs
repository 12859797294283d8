/*
 * Drives the highway game through EngineHost. Play boots, loads scene 5, runs one frame and clicks
 * MenuGUI/Start, then returns the HEGameController that the tests read. The helpers find objects
 * by path, click buttons, read UI text and stage trigger contacts. The tests cover the four joined
 * track pieces, scoring, steering and boost, coins, hits and the cover after a hit, game over, the
 * high score and the enemies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class HighwayTests
{
    static HEGameController Play()
    {
        Scenes.Boot();
        EngineHost.LoadScene(5);
        EngineHost.Frame();
        Click("MenuGUI/Start");
        return Object.FindObjectOfType<HEGameController>();
    }

    /// <summary>
    /// A click only counts as passed when EngineHost.Click returns null.
    /// </summary>
    static void Click(string path) => Assert.Null(EngineHost.Click(EngineHost.FindAny(path).GetComponent<Button>()));

    static bool Active(string path) => EngineHost.FindAny(path).activeInHierarchy;

    static string Text(string path) => EngineHost.FindAny(path).GetComponent<Text>().text;

    /// <summary>
    /// Opens and closes a trigger contact between Player and the Car child of EnemyN in the same
    /// frame, so one call is one hit.
    /// </summary>
    static void Hit(int enemy)
    {
        GameObject player = EngineHost.FindAny("Player"), car = EngineHost.FindAny("Enemy" + enemy + "/Car");
        EngineHost.BeginTrigger(player, car);
        EngineHost.EndTrigger(player, car);
    }

    // Three hits by enemies first, first+1, first+2, 2.1 s apart, then `after` seconds.
    static void LoseAllLives(int first, float after)
    {
        for (int i = first; i < first + 3; i++)
        {
            Hit(i);
            // The first two waits of 2.1 s outlast the two seconds of cover that follow a hit, so
            // each later hit takes a life; only the last wait is the caller's.
            EngineHost.Run(i < first + 2 ? 2.1f : after);
        }
    }

    static void Near(Vector3 a, Vector3 b, float within = 0.01f) => Assert.True((a - b).magnitude < within, a + " vs " + b);

    [Fact]
    public void StartLaysFourJoinedPiecesAndSeatsEveryone()
    {
        HEGameController gc = Play();
        Assert.True(Active("GameGUI") && !Active("MenuGUI") && !Active("GameOverGUI"));
        Assert.Equal(4, gc.paths.Count);
        // Each piece must start where the previous one ends, and point(0.999f) stands for the end
        // within the 0.01 tolerance.
        for (int i = 1; i < 4; i++) Near(gc.paths[i].point(0), gc.paths[i - 1].point(0.999f));
        var markers = Object.FindObjectsOfType<Transform>().Where(t => t.name == "RoadMarker(Clone)").ToList();
        Assert.Equal(300, markers.Count);
        // Of the 300 markers, 60 are expected below y = -500, off the road.
        Assert.Equal(240, markers.Count(t => t.position.y > -500));
        int coins = Object.FindObjectsOfType<Transform>().Count(t => t.name == "Coin(Clone)");
        // Coins come in whole groups of 15.
        Assert.True(coins > 0 && coins % 15 == 0);
        // Enemies 1 to 3 ride the second piece and enemies 4 to 6 ride the third, not the first.
        Assert.All(new[] { gc.enemy1, gc.enemy2, gc.enemy3 }, e => Assert.Same(gc.paths[1], e.path));
        Assert.All(new[] { gc.enemy4, gc.enemy5, gc.enemy6 }, e => Assert.Same(gc.paths[2], e.path));
        Near(gc.pc.transform.position, gc.paths[1].point(0.001f));
        Assert.Equal((3, 3f, 0f), (gc.pc.lives, gc.pc.currentSpeed, gc.score));
    }

    [Fact]
    public void ThePlayerRidesAPieceInThreeSecondsAndScoresTenASecond()
    {
        HEGameController gc = Play();
        LTBezierPath second = gc.paths[1], last = gc.paths[3];
        // At three seconds a piece, 1.5 s reaches halfway along the second piece and scores 1.5 ×
        // 10 = 15.
        EngineHost.Run(1.5f);
        Near(gc.pc.transform.position, second.point(0.5f), 0.05f);
        Assert.Equal("Score: 15", Text("GameGUI/ScoreText"));
        // At 3.1 s in total the first piece has been dropped, so the old second piece is now index
        // 0. The appended piece starts where the old last piece ended, and the score is 3.1 × 10 =
        // 31.
        EngineHost.Run(1.6f);
        Assert.Same(second, gc.paths[0]);
        Near(gc.paths[3].point(0), last.point(0.999f));
        Assert.Equal("Score: 31", Text("GameGUI/ScoreText"));
        // One second of Left takes the car to the -3 lane, while the camera follows only part of
        // the way, landing between -3 and -1.5.
        CrossPlatformInputManager.SetButtonDown("Left");
        EngineHost.Run(1);
        Transform cam = Camera.main.transform;
        Assert.Equal(-3, gc.pc.car.localPosition.x, 3);
        Assert.InRange(cam.localPosition.x, -3, -1.5f);
    }

    [Fact]
    public void PieceCountStaysAtFourAndNoEnemyHoldsADroppedPiece()
    {
        HEGameController gc = Play();
        var enemies = Object.FindObjectsOfType<HEEnemyControl>();
        // Forty seconds at 60 frames, with key a held for 300 frames and released for 300. Every
        // frame checks that there are exactly four pieces and that each enemy's path is one of
        // them.
        for (int i = 0; i < 60 * 40; i++)
        {
            EngineHost.SetKey("a", i % 600 < 300);
            EngineHost.Frame();
            Assert.Equal(4, gc.paths.Count);
            Assert.All(enemies, e => Assert.Contains(e.path, gc.paths));
        }
    }

    [Fact]
    public void TheOvershootOfAFrameCarriesIntoTheNextPiece()
    {
        HEGameController gc = Play();
        // 2.5 s on the second piece leaves 0.5 s on it.
        EngineHost.Run(2.5f);
        LTBezierPath next = gc.paths[2];
        Time.timeScale = 54; // one frame of 0.9 s: 0.4 s past the end of the piece
        EngineHost.Frame();
        Assert.Same(next, gc.paths[1]);
        // The 0.4 s of overshoot on a 3 s piece gives a position of 0.4 / 3 ≈ 0.133 along the next
        // piece, not its start.
        Near(gc.pc.transform.position, next.point(0.4f / 3));
    }

    [Fact]
    public void SteeringStaysWithinThreeAndBoostSpeedsUpUntilReleased()
    {
        HEGameController gc = Play();
        ParticleSystem burner = gc.pc.afterBurnPS;
        CrossPlatformInputManager.SetButtonDown("Right");
        EngineHost.Run(0.5f);
        // Half a second of Right already reaches 3, and another second stays exactly at 3, so the
        // offset is clamped.
        Assert.Equal(3, gc.pc.car.localPosition.x, 3);
        EngineHost.Run(1);
        Assert.Equal(3, gc.pc.car.localPosition.x);
        CrossPlatformInputManager.SetButtonUp("Right");
        CrossPlatformInputManager.SetButtonDown("Left");
        EngineHost.Run(2);
        Assert.Equal(-3, gc.pc.car.localPosition.x);
        Assert.False(burner.isPlaying);
        // Left is still held, so both buttons are down. That lights the after-burner, with a speed
        // value of 2 and an engine pitch of 1.5.
        CrossPlatformInputManager.SetButtonDown("Right");
        EngineHost.Run(2);
        Assert.Equal((2f, 1.5f), (gc.pc.currentSpeed, gc.pc.GetComponent<AudioSource>().pitch));
        Assert.True(burner.isPlaying && burner.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("sound AfterBurn", EngineHost.Printed);
        CrossPlatformInputManager.SetButtonUp("Left");
        CrossPlatformInputManager.SetButtonUp("Right");
        EngineHost.Run(1);
        Assert.False(burner.isPlaying);
        // After release the speed value climbs back, to 2.3 after one second; holding key a then
        // brings it to 2.
        Assert.Equal(2.3f, gc.pc.currentSpeed, 2);
        EngineHost.SetKey("a", true);
        EngineHost.Run(1);
        Assert.Equal(2f, gc.pc.currentSpeed, 2);
    }

    [Fact]
    public void ACoinPaysTenOnceAndAnEnemyCostsALife()
    {
        HEGameController gc = Play();
        GameObject coin = EngineHost.FindAny("Coin(Clone)");
        EngineHost.BeginTrigger(gc.pc.gameObject, coin);
        // The score rises to 10 during the trigger call itself.
        Assert.Equal(10, gc.score);
        EngineHost.Frame();
        // The coin is gone one frame later; Unity's overloaded == reports a destroyed object as
        // null.
        Assert.True(coin == null);
        Hit(1);
        Assert.Equal(2, gc.pc.lives);
        // A hit hides the Life3 icon, prints the Hit sound and spawns an explosion under Player.
        Assert.False(Active("GameGUI/Life3"));
        Assert.True(Active("GameGUI/Life2"));
        Assert.Contains("sound Hit", EngineHost.Printed);
        Assert.NotNull(EngineHost.FindAny("Player/Explosion(Clone)"));
        Quaternion before = gc.pc.car.localRotation;
        Vector3 cam = Camera.main.transform.localPosition;
        // Within 0.05 s both the car's rotation and the camera's height have moved.
        EngineHost.Run(0.05f);
        Assert.NotEqual(before, gc.pc.car.localRotation);
        Assert.NotEqual(cam.y, Camera.main.transform.localPosition.y);
    }

    [Fact]
    public void AHitGivesTwoSecondsOfCoverWithoutBoost()
    {
        HEGameController gc = Play();
        Hit(1);
        // Key a is held during the cover, yet the speed value stays at 3 with no after-burner, and
        // a second hit at 1.9 s costs no life.
        EngineHost.SetKey("a", true);
        EngineHost.Run(1.9f);
        Hit(2);
        Assert.Equal(2, gc.pc.lives);
        Assert.Equal(3f, gc.pc.currentSpeed);
        Assert.False(gc.pc.afterBurnPS.isPlaying);
        // By 2.1 s the cover is over, so the speed drops and the next hit takes a life.
        EngineHost.Run(0.2f);
        Assert.True(gc.pc.currentSpeed < 3);
        Hit(2);
        Assert.Equal(1, gc.pc.lives);
    }

    [Fact]
    public void AtNoLivesTheGameOverScreenShowsAndItsButtonsWork()
    {
        HEGameController gc = Play();
        // After the third hit and 1.9 s, the car's Fire is shown but the game over screen is still
        // hidden; 0.2 s more passes two seconds and shows it.
        LoseAllLives(1, 1.9f);
        Assert.True(Active("Player/Car/Fire"));
        Assert.False(Active("GameOverGUI"));
        EngineHost.Run(0.2f);
        Assert.True(Active("GameOverGUI") && !Active("GameGUI"));
        int score = Mathf.RoundToInt(gc.score);
        Assert.Equal("Score: " + score + "\nHigh Score: " + score, Text("GameOverGUI/ScoreText"));
        Assert.False(gc.pc.GetComponent<AudioSource>().isPlaying);
        int ads = EngineHost.Printed.Count(l => l.StartsWith("ad "));
        // The Menu button shows exactly one ad, counted by the printed lines that start with "ad
        // ".
        Click("GameOverGUI/Menu");
        Assert.True(Active("MenuGUI") && !Active("GameOverGUI"));
        Assert.Equal(ads + 1, EngineHost.Printed.Count(l => l.StartsWith("ad ")));
        Click("MenuGUI/Start");
        EngineHost.Run(0.5f);
        LoseAllLives(4, 2.1f);
        Click("GameOverGUI/Exit");
        EngineHost.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Object.FindObjectOfType<HEGameController>());
    }

    [Fact]
    public void TheHighScoreIsSavedOnlyWhenBeaten()
    {
        Play();
        // The high score is stored after the round starts; the round's lower score leaves it at
        // 1000, and that value is shown.
        PlayerPrefs.SetInt("HighScore", 1000);
        LoseAllLives(1, 2.1f);
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
        Assert.EndsWith("\nHigh Score: 1000", Text("GameOverGUI/ScoreText"));
    }

    [Fact]
    public void EnemiesRideTheirPiecesAndChangeLanes()
    {
        HEGameController gc = Play();
        HEEnemyControl e = gc.enemy1;
        LTBezierPath first = e.path;
        Assert.False(e.GetComponent<AudioSource>().isPlaying);
        EngineHost.Run(1);
        Assert.True(e.GetComponent<AudioSource>().isPlaying);
        // The expected point is (currentSpeed - pathCompletionTime) / currentSpeed along the
        // piece, so pathCompletionTime is taken as the seconds left on it.
        Near(e.transform.position, first.point((e.currentSpeed - e.pathCompletionTime) / e.currentSpeed));
        float lane = e.car.localPosition.x;
        Assert.Equal(3, Mathf.Abs(lane), 3);
        EngineHost.Run(1.5f);
        // By 2.5 s the enemy has moved to the next piece in the list.
        Assert.Same(gc.paths[gc.paths.IndexOf(first) + 1], e.path);
        EngineHost.Run(1.7f);
        Assert.NotEqual(lane, e.car.localPosition.x);
        // By 4.2 s the enemy has moved to another of the three lanes.
        Assert.Contains(e.car.localPosition.x, new[] { -3f, 0f, 3f });
    }
}
