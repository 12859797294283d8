/*
 * Exercises the split-screen level game in scene 3. Load reloads the scene and replaces the static
 * gc and mc fields, so each test calls it before using them. Locked also asserts that a level
 * slot's Lock icon shows exactly when its button is disabled. Players checks the x positions of
 * both players. The tests cover level menu pages and locks, playing a level, obstacle drops,
 * saving progress, game over and retry.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplitTests
{
    static GameControl gc;
    static MenuController mc;

    static void Load()
    {
        EngineHost.LoadScene(3);
        EngineHost.Frame();
        gc = Object.FindObjectOfType<GameControl>();
        mc = gc.GetComponent<MenuController>();
    }

    static GameObject Find(string path) => EngineHost.FindAny(path);
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    static void Click(string path) => Assert.Null(EngineHost.Click(Find(path).GetComponent<Button>()));

    static void Players(float left, float right)
    {
        Assert.Equal(left, Find("PlayerLeft").transform.position.x, 3);
        Assert.Equal(right, Find("PlayerRight").transform.position.x, 3);
    }

    static bool Locked(int i)
    {
        bool locked = Find("LevelMenuGUI/Grid/" + i + "/Lock").activeSelf;
        Assert.Equal(locked, !Find("LevelMenuGUI/Grid/" + i).GetComponent<Button>().enabled);
        return locked;
    }

    [Fact]
    public void LevelMenuStartsLevelOneAtOnceThenOpensOnThePageOfTheNextLevel()
    {
        Scenes.Boot();
        Load();
        // With nothing completed, Play starts level 1 at once instead of opening the menu.
        Click("MainGUI/PlayButton");
        Assert.True(Find("GameGUI").activeSelf);
        Assert.Equal("Level 1", Text("GameGUI/LevelText"));

        PlayerPrefs.SetInt("CompletedLevel", 17);
        // With 17 levels completed the newest open level is 18, so the menu opens on page 2. Slot
        // 1 is level 17, slot 2 (18) is open and slot 3 (19) is locked.
        Load();
        Click("MainGUI/PlayButton");
        Assert.True(Find("LevelMenuGUI").activeSelf);
        Assert.Equal("17", Text("LevelMenuGUI/Grid/1/Text"));
        Assert.False(Locked(2));
        Assert.True(Locked(3));
        Assert.False(Find("LevelMenuGUI/RightButton").activeSelf);
        // Page 1 holds levels 1 to 16, so slot 16 shows 16.
        Click("LevelMenuGUI/LeftButton");
        Assert.Equal("16", Text("LevelMenuGUI/Grid/16/Text"));
        Assert.False(Find("LevelMenuGUI/LeftButton").activeSelf);
        Click("LevelMenuGUI/Grid/5");
        Assert.Equal("Level 5", Text("GameGUI/LevelText"));

        mc.ShowLevelMenu(true);
        Click("LevelMenuGUI/BackButton");
        EngineHost.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Object.FindObjectOfType<GameControl>());
    }

    [Fact]
    public void PagesHoldSixteenLevelsAndLockPastTheNextOne()
    {
        Scenes.Boot();
        Load();
        // With 15 completed, level 16 is open in the last slot of page 1, and a Right button leads
        // on.
        PlayerPrefs.SetInt("CompletedLevel", 15);
        mc.ShowLevelMenu(true);
        Assert.Equal("16", Text("LevelMenuGUI/Grid/16/Text"));
        Assert.False(Locked(16));
        Assert.True(Find("LevelMenuGUI/RightButton").activeSelf);

        // With 16 completed, level 17 opens page 2 and level 18 is locked. NextLevelTab on the
        // last page stays there.
        PlayerPrefs.SetInt("CompletedLevel", 16);
        mc.ShowLevelMenu(true);
        Assert.Equal("17", Text("LevelMenuGUI/Grid/1/Text"));
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Assert.True(Find("LevelMenuGUI/LeftButton").activeSelf);
        mc.NextLevelTab();
        Assert.Equal("17", Text("LevelMenuGUI/Grid/1/Text"));

        // Sixteen levels leave no second page.
        gc.levels = gc.levels.Take(16).ToArray();
        mc.PreviousLevelTab();
        Assert.False(Find("LevelMenuGUI/RightButton").activeSelf);

        // In test mode the lock icon still shows, yet clicking slot 2 starts level 2.
        PlayerPrefs.SetInt("CompletedLevel", 0);
        mc.testMode = true;
        mc.ShowLevelMenu(false);
        Assert.False(Find("GameGUI").activeSelf);
        Assert.True(Find("LevelMenuGUI/Grid/2/Lock").activeSelf);
        Click("LevelMenuGUI/Grid/2");
        Assert.Equal("Level 2", Text("GameGUI/LevelText"));
    }

    [Fact]
    public void PlayingDropsTheLevelMovesThePlayersAndGoesOnToTheNextLevel()
    {
        Scenes.Boot();
        Load();
        Find("Road").transform.position = new Vector3(0, 5, 0);
        Click("MainGUI/PlayButton");
        // Start shifts the Road from y 5 back to 0 and shows 6, the number of obstacles level 1
        // has left.
        Assert.Equal(new[] { "sound Start", "sound Music" }, EngineHost.Printed.TakeLast(2));
        Assert.Equal(0f, Find("Road").transform.position.y, 3);
        Assert.Equal("6", Text("GameGUI/ScoreText"));
        // Obstacles first appear between 2.9 s and 3.1 s.
        EngineHost.Run(2.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
        EngineHost.Run(0.2f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Obstacle").Length);

        // Key a alone moves the players to -3.2 and -1.8, and adding d sends the right player to
        // 3.2. A touch at x 900 gives 1.8 and 3.2, and no input returns them to -0.7 and 0.7.
        EngineHost.SetKey("a", true);
        EngineHost.Run(0.5f);
        Players(-3.2f, -1.8f);
        EngineHost.SetKey("d", true);
        EngineHost.Run(0.5f);
        Players(-3.2f, 3.2f);
        EngineHost.SetKey("a", false);
        EngineHost.SetKey("d", false);
        EngineHost.SetTouches(900);
        EngineHost.Run(0.5f);
        Players(1.8f, 3.2f);
        EngineHost.SetTouches();
        EngineHost.Run(0.5f);
        Players(-0.7f, 0.7f);
        Assert.True(Find("Road").transform.position.y < -10);

        // Once one obstacle is left, the level text hides and then reads Level 2, and the camera
        // background moves to the second colour.
        EngineHost.Run(1.5f);
        Assert.Equal("1", Text("GameGUI/ScoreText"));
        Assert.False(Find("GameGUI/LevelText").activeSelf);
        EngineHost.Run(0.5f);
        Assert.Equal("Level 2", Text("GameGUI/LevelText"));
        Assert.True(Find("GameGUI/LevelText").activeSelf);
        EngineHost.Run(2f);
        Assert.Equal(gc.bgColors[1].r, Camera.main.backgroundColor.r, 3);
    }

    [Fact]
    public void FLAndRDropASecondObstacleThatDoesNotCount()
    {
        Scenes.Boot();
        Load();
        var drops = new (string letter, float[] xs)[] {
            ("F", new[] { -3f, 3f }), ("L", new[] { -3f, 0f }), ("R", new[] { 0f, 3f }), ("J", new[] { 0f }), ("M", new[] { 0f }) };
        foreach (var (letter, xs) in drops)
        {
            gc.currentLevelInt = 0;
            gc.levels[0] = letter;
            mc.GameStart();
            // At 3.05 s the letter's drops are on the road. F drops at -3 and 3, L at -3 and 0, R
            // at 0 and 3, and J and M once, at 0.
            EngineHost.Run(3.05f);
            Assert.Equal(xs, GameObject.FindGameObjectsWithTag("Obstacle").Select(o => o.transform.position.x).OrderBy(x => x));
            // Only the main obstacle counts: level 2 ("JLM") begins with none of its own passed.
            EngineHost.Run(1.6f);
            Assert.Equal("Level 2", Text("GameGUI/LevelText"));
            Assert.Equal("3", Text("GameGUI/ScoreText"));
        }
    }

    [Fact]
    public void ClearingALevelSavesItsNumberAndShowsTheNextLevelsCount()
    {
        Scenes.Boot();
        Load();
        mc.PressedLevelButton(5);
        Assert.Equal("3", Text("GameGUI/ScoreText"));
        // Level 5 starts with 3 obstacles. CompletedLevel is saved only between 5.9 s and 6.1 s.
        EngineHost.Run(5.9f);
        Assert.Equal("1", Text("GameGUI/ScoreText"));
        Assert.False(PlayerPrefs.HasKey("CompletedLevel"));
        EngineHost.Run(0.2f);
        Assert.Equal(5, PlayerPrefs.GetInt("CompletedLevel"));
        Assert.Equal("Level 6", Text("GameGUI/LevelText"));
        // levels[5] holds level 6, so its letter count is the new score text.
        Assert.Equal(gc.levels[5].Length.ToString(), Text("GameGUI/ScoreText"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));

        // The last level finishes on the level menu, its level still the newest one open.
        mc.PressedLevelButton(18);
        EngineHost.Run(7f);
        Assert.Equal(18, PlayerPrefs.GetInt("CompletedLevel"));
        Assert.Equal(GameState.Menu, gc.gameState);
        Assert.False(Find("GameGUI").activeSelf);
        Assert.False(gc.GetComponent<AudioSource>().isPlaying);
        // With 18 completed the menu shows page 2: 18 is open and 19 is locked.
        Assert.Equal("17", Text("LevelMenuGUI/Grid/1/Text"));
        Assert.False(Locked(2));
        Assert.True(Locked(3));
    }

    [Fact]
    public void OnlyTheFirstTouchEndsTheGameAndRetryStartsTheLevelClean()
    {
        Scenes.Boot();
        Load();
        Click("MainGUI/PlayButton");
        EngineHost.Run(4.6f);
        GameObject hit = Find("ObstacleMiddle(Clone)");
        Vector3 at = hit.transform.position;
        // Two contacts arrive, but only the first ends the game, printing one End sound and one
        // hit.
        Commands.Execute("enter PlayerLeft \"ObstacleMiddle(Clone)\"");
        Commands.Execute("enter PlayerRight \"ObstacleLeft(Clone)\"");
        Assert.Single(EngineHost.Printed, "sound End");
        Assert.Single(EngineHost.Printed, "hit");
        Assert.Equal(GameState.GameOver, gc.gameState);
        Assert.False(gc.GetComponent<AudioSource>().isPlaying);
        // At 4.6 s one of level 1's 6 obstacles is passed, leaving 5.
        Assert.Equal("5 / 6 remaining", Text("GameOverGUI/ScoreText"));
        EngineHost.Run(1f);
        // One second later the overlay reaches an alpha of 0.75, and the struck obstacle has not
        // moved.
        Assert.Equal(0.75f, Find("GameOverGUI").GetComponent<Image>().color.a, 3);
        Assert.Equal(at, hit.transform.position);

        // Retry clears all obstacles and restarts level 1 with all 6 left.
        Click("GameOverGUI/RetryButton");
        EngineHost.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
        Assert.Equal(GameState.Playing, gc.gameState);
        Assert.Equal("Level 1", Text("GameGUI/LevelText"));
        Assert.Equal("6", Text("GameGUI/ScoreText"));
    }
}
