using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 3, the split game: two pieces at the bottom slide apart and together to dodge obstacles
/// that the level letters drop; a level menu of 16 buttons a page, a game screen and a game-over screen.
/// </summary>
public static class SplitScene
{
    // Level 1 holds every kind of letter and is long enough for the level banner to hide; 18
    // levels make a second menu page.
    const string Levels = "FLRJMX JLM RFJ MMR LJF XRL FJM RRJ LMF JXR MFL RJL FMX LLJ RXF JMR FLJ MJX";

    public static void Build()
    {
        Camera cam = Kit.MainCamera(new Vector3(0, 0, -10));
        cam.backgroundColor = Color.black;

        GameObject obj = Kit.Obj("GameControl");
        GameControl gc = obj.AddComponent<GameControl>();
        MenuController mc = obj.AddComponent<MenuController>();
        AudioSource music = obj.AddComponent<AudioSource>();
        music.clip = Kit.Clip("Music");
        music.loop = true;
        gc.StartSound = Kit.Clip("Start");
        gc.EndSound = Kit.Clip("End");

        gc.levels = Levels.Split(' ');
        int n = gc.levels.Length;
        gc.cameraCodes = new string[n];
        gc.directionCodes = new string[n];
        gc.levelGameIntervals = new float[n];
        for (int i = 0; i < n; i++)
        {
            gc.cameraCodes[i] = i % 2 == 0 ? "N" : "F";
            gc.directionCodes[i] = i % 3 == 0 ? "U" : "D";
            gc.levelGameIntervals[i] = i == 0 ? 0.5f : 0.6f;
        }
        gc.bgColors = new[] { new Color(0.2f, 0.3f, 0.8f), new Color(0.8f, 0.3f, 0.2f), new Color(0.2f, 0.7f, 0.3f) };

        mc.MainGUI = Kit.UI("MainGUI", null);
        Kit.Button("PlayButton", mc.MainGUI.transform, () => mc.ShowLevelMenu(false));

        mc.LevelMenuGUI = Kit.UI("LevelMenuGUI", null);
        Transform grid = Kit.UI("Grid", mc.LevelMenuGUI.transform).transform;
        for (int i = 1; i <= 16; i++) LevelButton(mc, grid, i);
        Kit.Button("RightButton", mc.LevelMenuGUI.transform, mc.NextLevelTab);
        Kit.Button("LeftButton", mc.LevelMenuGUI.transform, mc.PreviousLevelTab);
        Kit.Button("BackButton", mc.LevelMenuGUI.transform, mc.ReturnToMain);

        mc.GameGUI = Kit.UI("GameGUI", null);
        Kit.Text("ScoreText", mc.GameGUI.transform);
        Kit.Text("LevelText", mc.GameGUI.transform);

        mc.GameOverGUI = Kit.UI("GameOverGUI", null);
        mc.GameOverGUI.AddComponent<Image>();
        Kit.Text("ScoreText", mc.GameOverGUI.transform);
        Kit.Button("RetryButton", mc.GameOverGUI.transform, mc.GameStart);
        Kit.Button("LevelsButton", mc.GameOverGUI.transform, () => mc.ShowLevelMenu(true));

        gc.PlayerLeft = Player("PlayerLeft", -0.7f);
        gc.PlayerRight = Player("PlayerRight", 0.7f);
        gc.ObstacleLeftPrefab = Obstacle("ObstacleLeft");
        gc.ObstacleRightPrefab = Obstacle("ObstacleRight");
        gc.ObstacleMiddlePrefab = Obstacle("ObstacleMiddle");
        gc.roadControl = Kit.Obj<RoadControl>("Road");
    }

    // A grid button starts the level its Text shows, which DrawLevelTab sets for the page.
    static void LevelButton(MenuController mc, Transform grid, int i)
    {
        Text label = null;
        Button b = Kit.Button(i.ToString(), grid, () => mc.PressedLevelButton(int.Parse(label.text)));
        label = Kit.Text("Text", b.transform, i.ToString());
        Kit.UI("Lock", b.transform).AddComponent<Image>();
    }

    static GameObject Player(string name, float x)
    {
        GameObject go = Kit.Obj(name, null, new Vector3(x, -3, 0));
        go.AddComponent<PlayerControl>();
        go.AddComponent<Collider2D>();
        return go;
    }

    static GameObject Obstacle(string name)
    {
        GameObject go = Kit.Prefab(name, "Obstacle");
        go.AddComponent<Collider2D>();
        return go;
    }
}
