using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 5, the highway racer: the controller with its road templates and prefabs, the menu, game and
/// game-over screens, the player's car, six enemy cars, a camera riding with the player, the sounds.
/// </summary>
public static class HighwayScene
{
    public static void Build()
    {
        GameObject audio = Kit.Obj("Audio");
        Kit.Sound("Hit", audio.transform);
        Kit.Sound("Coin", audio.transform);

        HEGameController gc = Kit.Obj<HEGameController>("HEGameController");
        gc.pathTemplates = new[] { Template("PathLeft", -1), Template("PathRight", 1), Template("PathS", 0) };
        gc.endPathPoint = Kit.Obj("EndPathPoint").transform;
        gc.RoadMarkerPrefab = Kit.Prefab("RoadMarker");
        gc.CoinPrefab = Kit.Prefab("Coin", "Coin");
        Kit.Box(gc.CoinPrefab, Vector3.one, true);

        gc.MenuGUI = Kit.UI("MenuGUI", null);
        Kit.Button("Start", gc.MenuGUI.transform, () => gc.StartNewGame());

        gc.GameGUI = Kit.UI("GameGUI", null);
        Kit.Text("ScoreText", gc.GameGUI.transform, "Score: 0");
        for (int i = 1; i <= 3; i++) Kit.UI("Life" + i, gc.GameGUI.transform).AddComponent<Image>();

        gc.GameOverGUI = Kit.UI("GameOverGUI", null);
        Kit.Text("ScoreText", gc.GameOverGUI.transform);
        Kit.Button("Menu", gc.GameOverGUI.transform, () => gc.ShowMainMenu(true));
        Kit.Button("Exit", gc.GameOverGUI.transform, () => gc.ExitGame());
        gc.GameGUI.SetActive(false);
        gc.GameOverGUI.SetActive(false);

        HEPlayerControl pc = Kit.Obj<HEPlayerControl>("Player");
        gc.pc = pc;
        Kit.Box(pc.gameObject, new Vector3(2, 1, 4));
        Loop(pc.gameObject, "Engine");
        pc.car = Kit.Obj("Car", pc.transform).transform;
        pc.afterBurnPS = Kit.Particles("AfterBurn", pc.car);
        pc.afterBurnPS.playOnAwake = false;
        Loop(pc.afterBurnPS.gameObject, "AfterBurn");
        pc.waterSpray = Kit.Particles("WaterSpray", pc.car);
        pc.fire = Kit.Particles("Fire", pc.car).gameObject;
        pc.explosionPrefab = Kit.Prefab("Explosion");
        pc.explosionPrefab.AddComponent<ParticleSystem>();
        pc.explosionPrefab.AddComponent<CFX_Demo_RandomDir>();

        Camera cam = Kit.MainCamera(new Vector3(0, 4, -9));
        cam.transform.SetParent(pc.transform, false);
        cam.transform.localRotation = Quaternion.Euler(15, 0, 0);

        // Enemies take from 3.5 to 4.75 s a piece, so the player (3 s at cruise) overtakes them all.
        var enemies = new HEEnemyControl[6];
        for (int i = 0; i < 6; i++)
        {
            HEEnemyControl e = enemies[i] = Kit.Obj<HEEnemyControl>("Enemy" + (i + 1));
            e.currentSpeed = 3.5f + 0.25f * i;
            Loop(e.gameObject, "EnemyEngine");
            e.car = Kit.Obj("Car", e.transform, default(Vector3), "Enemy").transform;
            Kit.Box(e.car.gameObject, new Vector3(2, 1, 4), true);
        }
        gc.enemy1 = enemies[0];
        gc.enemy2 = enemies[1];
        gc.enemy3 = enemies[2];
        gc.enemy4 = enemies[3];
        gc.enemy5 = enemies[4];
        gc.enemy6 = enemies[5];
    }

    // A road piece as two cubic segments (start, control 1, control 2, end): a straight run, then a
    // sharp turn to the side (-1 left, 1 right), or for 0 a sidestep right and back.
    static Transform Template(string name, int side)
    {
        float x = side == 0 ? 4 : 6 * side;
        Vector3[] points = side == 0
            ? new[] { V(0, 0), V(0, 6), V(x, 8), V(x, 14), V(x, 14), V(x, 20), V(0, 22), V(0, 28) }
            : new[] { V(0, 0), V(0, 8), V(0, 14), V(0, 20), V(0, 20), V(0, 26), V(x / 3, 30), V(x, 31) };
        LeanTweenPath path = Kit.Obj<LeanTweenPath>(name);
        for (int i = 0; i < points.Length; i++) Kit.Obj("P" + i, path.transform, points[i]);
        return path.transform;
    }

    static Vector3 V(float x, float z) => new Vector3(x, 0, z);

    static void Loop(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Kit.Clip(clip);
        source.loop = true;
    }
}
