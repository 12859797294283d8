/*
 * Builds the Buggy Drift scene and wires every part into one GameControl. One explosion prefab is
 * made first and handed to the tracks, the item prefabs and the car, so they all share it. Track
 * builds each of the four track prefabs from the DrivingSurfaceType and ObstacleType enums, with
 * Setup adding colliders and Obstacle types and Barrel making explosive barrels. The menu buttons
 * are bound to GameControl methods. The car is built before the camera, which is given the car's
 * VehicleControl, and the audio sources named in Sounds come last.
 */
using System;
using BuggyDrift;
using UnityEngine;

/// <summary>
/// Scene 4, Buggy Drift: the game control with its menus and four track prefabs, the item
/// replacement and its prefabs, the car, the following camera and the sounds.
/// </summary>
public static class BuggyDriftScene
{
    /// <summary>
    /// Padded with a space at each end so that a lookup of " Name " matches whole names only. "
    /// Mine " is found, but " Explosive " is not, since only Explosive1 and Explosive2 are listed.
    /// </summary>
    const string Sounds = " Bumper Barrel Explosive1 Explosive2 Rocket Shield Mine Missile Laser ";

    public static void Build()
    {
        // The single explosion prefab, reused by every ExplosiveControl set up here and by the
        // car's VehicleControl.
        GameObject boom = Kit.Prefab("Explosion");
        boom.AddComponent<ParticleSystem>();
        boom.AddComponent<CFX_Demo_RandomDir>();

        var gc = Kit.Obj<BuggyDrift.GameControl>("GameControl");
        gc.skidMarksPrefab = Kit.Prefab("SkidMarks");
        gc.skidMarksPrefab.AddComponent<Skidmarks>();
        gc.tracks = new GameObject[4];
        // The tracks are built before the menu so the loop below can add one button per track.
        for (int i = 0; i < gc.tracks.Length; i++) gc.tracks[i] = Track(i, boom);

        gc.MenuGUI = Kit.UI("MenuGUI", null);
        // The track buttons sit three levels down: MenuGUI, then ScrollPanel, then LevelsPanel.
        Transform levels = Kit.UI("LevelsPanel", Kit.UI("ScrollPanel", gc.MenuGUI.transform).transform).transform;
        for (int i = 0; i < gc.tracks.Length; i++)
        {
            // The index is copied so each lambda captures its own value; otherwise all of them
            // would share the loop variable and call BeginGame(4) once the loop ends.
            int n = i;
            Kit.Button("Track" + i, levels, () => gc.BeginGame(n));
        }
        gc.gameGUI = Kit.UI("gameGUI", null);
        Kit.Button("Pause", gc.gameGUI.transform, () => gc.TogglePause());
        Kit.Button("Restart", gc.gameGUI.transform, () => gc.RestartLevel());
        gc.GameOverGUI = Kit.UI("GameOverGUI", null);
        Kit.Button("Menu", gc.GameOverGUI.transform, () => gc.ShowMainMenu());

        ItemReplacement items = Kit.Obj<ItemReplacement>("ItemReplacement");
        items.ExplosivePrefab = Kit.Prefab("BarrelModel");
        items.SpikesPrefab = Kit.Prefab("SpikesModel");
        items.SpikesPrefab.AddComponent<ExplosiveControl>().explosionPrefab = boom;
        // The trap gets a trigger cube of side 6, and the spike it fires gets a solid cube of side
        // 1; both are typed as SnowSpikes obstacles.
        GameObject trap = Setup(Kit.Prefab("SnowSpikesTrap"), ObstacleType.SnowSpikes, true, 6);
        GameObject spike = Setup(Kit.Prefab("ShootingSpike"), ObstacleType.SnowSpikes, false, 1);
        spike.AddComponent<ShootingSpikeControl>();
        // The spike is finished before the trap refers to it, so the trap's field points at a
        // complete prefab.
        trap.AddComponent<SnowSpikesControl>().shootingSpikePrefab = spike;
        items.SnowSpikesPrefab = trap;

        GameObject car = Kit.Obj("Car", null, new Vector3(0, 0.5f, 0));
        Transform t = car.transform;
        car.AddComponent<Rigidbody>().mass = 10;
        Kit.Box(car, new Vector3(2, 1, 3));
        // This one chained assignment both stores the VehicleControl on GameControl and keeps it
        // in vc.
        VehicleControl vc = gc.vc = car.AddComponent<VehicleControl>();
        AnimationControl ac = car.AddComponent<AnimationControl>();
        vc.engineSound = Kit.Sound("Engine", t);
        ac.skidSound = Kit.Sound("Skid", t);
        // The chained assignment makes both the engine and skid sources loop.
        vc.engineSound.loop = ac.skidSound.loop = true;
        vc.smokePS = Kit.Particles("Smoke", t);
        vc.turboPS = Kit.Particles("Turbo", t);
        vc.dustLeftPS = Kit.Particles("DustLeft", t);
        vc.dustRightPS = Kit.Particles("DustRight", t);
        vc.dustLeft1PS = Kit.Particles("DustLeft1", t);
        vc.dustRight1PS = Kit.Particles("DustRight1", t);
        vc.shieldEffect = Kit.Obj("ShieldEffect", t);
        // The shield effect starts hidden under the car.
        vc.shieldEffect.SetActive(false);
        vc.explosionPrefab = boom;
        // Wheels and skid anchors hang under the visual model rather than the car root. The root
        // sits at y 0.5 and its box is 1 high, so its base is at y 0, the top of the track
        // surfaces. The skid anchors at local y -0.5 and z -1 therefore sit on that base at the
        // rear, at x -1 and x 1.
        ac.visualModel = Kit.Obj("Model", t).transform;
        ac.frontLeftWheel = Kit.Obj("FrontLeftWheel", ac.visualModel, new Vector3(-1, 0, 1));
        ac.frontRightWheel = Kit.Obj("FrontRightWheel", ac.visualModel, new Vector3(1, 0, 1));
        ac.skidMarksLeft = Kit.Obj("SkidLeft", ac.visualModel, new Vector3(-1, -0.5f, -1)).transform;
        ac.skidMarksRight = Kit.Obj("SkidRight", ac.visualModel, new Vector3(1, -0.5f, -1)).transform;

        // The camera starts 12 up and 10 behind, while its stored initial offset is only (0, 0,
        // -10).
        CameraControl cam = Kit.MainCamera(new Vector3(0, 12, -10)).gameObject.AddComponent<CameraControl>();
        cam.vc = vc;
        cam.initialOffsetPos = new Vector3(0, 0, -10);

        Transform audio = Kit.Obj("Audio").transform;
        // The string is trimmed first so Split yields exactly the nine names, with no empty
        // entries from the padding spaces.
        foreach (string s in Sounds.Trim().Split(' ')) Kit.Sound(s, audio);
    }

    /// <summary>
    /// Track n: a StartPoint on the road (x = n), the surfaces one after another along z, and a
    /// row of obstacles 15 apart at x 15, one of each type, named after it (`...Item` where a
    /// sound has the name), with two more barrels beside the first (one in explosion range of it,
    /// one out of range of both). Track 2's spikes are a model of their own, which
    /// ItemReplacement leaves in place.
    /// </summary>
    static GameObject Track(int n, GameObject boom)
    {
        Transform t = Kit.Prefab("Track" + n).transform;
        t.gameObject.AddComponent<TrackControl>();
        // The StartPoint's x equals the track index (for example x 2 on track 2), and it sits 0.5
        // up to match the car's height above the surface.
        Kit.Obj("StartPoint", t, new Vector3(n, 0.5f, 0));
        int k = 0;
        // Surfaces follow the enum order. Each is a 10 x 1 x 40 box centred at z 40k with its top
        // at y 0, so piece 0 covers z -20 to 20 and piece 1 covers z 20 to 60, with no gap between
        // them.
        foreach (DrivingSurfaceType s in Enum.GetValues(typeof(DrivingSurfaceType)))
        {
            GameObject piece = Kit.Obj(s.ToString(), t, new Vector3(0, -0.5f, 40 * k++));
            Kit.Box(piece, new Vector3(10, 1, 40));
            piece.AddComponent<DrivingSurface>().drivingSurfaceType = s;
        }
        k = 0;
        foreach (ObstacleType type in Enum.GetValues(typeof(ObstacleType)))
        {
            // Obstacles stand at x 15, beside the surfaces that span x -5 to 5, one every 15 units
            // along z in enum order.
            Vector3 at = new Vector3(15, 0.5f, 15 * k++);
            // Trigger colliders go to every type at or after Mine in the enum's order, plus
            // MovingBumper and WhirlPool; every other obstacle gets a solid collider.
            bool trigger = type >= ObstacleType.Mine || type == ObstacleType.MovingBumper || type == ObstacleType.WhirlPool;
            // Mine becomes "MineItem" and Rocket becomes "RocketItem", while Explosive stays
            // "Explosive".
            GameObject o = Kit.Obj(type + (Sounds.Contains(" " + type + " ") ? "Item" : ""), t, at);
            // FallingRoad's parent gets no collider and no Obstacle; its three pieces get them
            // below.
            if (type != ObstacleType.FallingRoad) Setup(o, type, trigger, 2);
            switch (type)
            {
                case ObstacleType.Cones:
                case ObstacleType.Tires:
                    o.AddComponent<Rigidbody>().mass = 20;
                    break;
                case ObstacleType.CoinGold:
                case ObstacleType.CoinSilver:
                    o.AddComponent<RandomSpin>();
                    break;
                case ObstacleType.Explosive:
                    Barrel(o, boom);
                    // The extra barrels stand 6 and 18 units to the right of the first one, at x
                    // 21 and x 33. They have solid colliders and the same Obstacle type.
                    Barrel(Setup(Kit.Obj("Explosive2", t, at + Vector3.right * 6), type, false, 2), boom);
                    Barrel(Setup(Kit.Obj("Explosive3", t, at + Vector3.right * 18), type, false, 2), boom);
                    break;
                case ObstacleType.Spikes:
                case ObstacleType.SnowSpikes:
                    o.AddComponent<MeshRenderer>();
                    // Only track 2's Spikes get an ExplosiveControl.
                    if (n == 2 && type == ObstacleType.Spikes) o.AddComponent<ExplosiveControl>().explosionPrefab = boom;
                    break;
                case ObstacleType.MovingBumper:
                    // The parent holds a trigger cube, and its Body child holds a solid one; both
                    // are typed MovingBumper.
                    Setup(Kit.Obj("Body", o.transform), type, false, 2);
                    break;
                case ObstacleType.FallingRoad:
                    // Three cubes of side 4 at local z 0, 4 and 8 meet edge to edge.
                    for (int i = 0; i < 3; i++) Setup(Kit.Obj("Piece" + i, o.transform, new Vector3(0, 0, 4 * i)), type, false, 4);
                    break;
                case ObstacleType.Rocket:
                    o.AddComponent<LeanTweenPath>();
                    // i % 3 == 0 holds only for P0 and P3, so the points run (0,0,0), (0,3,10),
                    // (0,3,20), (0,0,30): ground level, two raised points, then ground level
                    // again.
                    for (int i = 0; i < 4; i++) Kit.Obj("P" + i, o.transform, new Vector3(0, i % 3 == 0 ? 0 : 3, 10 * i));
                    break;
                case ObstacleType.WaterMine:
                    o.AddComponent<ExplosiveControl>().explosionPrefab = boom;
                    break;
                case ObstacleType.RoadRazor:
                    MovingObstacle mo = o.AddComponent<MovingObstacle>();
                    // The RoadRazor moves 6 units along x, with timeToMove set to 2.
                    mo.finalPositionOffSet = new Vector3(6, 0, 0);
                    mo.timeToMove = 2;
                    break;
                case ObstacleType.Teleport:
                    // The exit's local (-15, 0, 20), added to the teleport's x of 15, lands at
                    // track x 0 (the centre of the surfaces), 20 units further along z, and it is
                    // turned 90° about y.
                    Kit.Obj("Exit", o.transform, new Vector3(-15, 0, 20)).transform.localRotation = Quaternion.Euler(0, 90, 0);
                    break;
            }
        }
        return t.gameObject;
    }

    /// <summary>A cube collider of this size and an Obstacle of this type.</summary>
    static GameObject Setup(GameObject go, ObstacleType type, bool trigger, float size)
    {
        // Setup returns the object so calls can be nested, as the extra barrels do.
        Kit.Box(go, Vector3.one * size, trigger);
        go.AddComponent<Obstacle>().obstacleType = type;
        return go;
    }

    /// <summary>
    /// Gives a barrel a Rigidbody of mass 20, a renderer, and an ExplosiveControl that points at
    /// the shared explosion.
    /// </summary>
    static void Barrel(GameObject o, GameObject boom)
    {
        o.AddComponent<Rigidbody>().mass = 20;
        o.AddComponent<MeshRenderer>();
        o.AddComponent<ExplosiveControl>().explosionPrefab = boom;
    }
}
