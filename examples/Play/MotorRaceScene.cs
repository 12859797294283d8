/*
 * Builds the race scene shared by levels 1 and 2 and wires it into one GameController.
 * GameController comes first, then the road with its decals, the terrain, the wall and the
 * waypoints. Next come the ragdoll and explosion prefabs that CollisionDetect on the player car
 * refers to. The player car gets a CarController with four wheel colliders plus its GUI, reset and
 * collision scripts. Three AI cars each follow their own Target, the camera rig gets two views,
 * and the GameController fields are filled last, once every object they point at exists.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Scene 1 and 2, the motorbike race (one builder for both tracks; Application.loadedLevel picks the music).
/// A straight road along z: waypoints every 50 units, a wall on its right, three AI cars ahead of the
/// player, and the effect, ragdoll and decal parts.
/// </summary>
public static class MotorRaceScene
{
    public static void Build()
    {
        GameController gc = Kit.Obj<GameController>("GameController");
        gc.gameObject.AddComponent<AudioSource>().clip = Kit.Clip("Music");
        gc.BGtexture = new Texture2D();
        gc.darkTex = new Texture2D();
        gc.Buttonclicksound = Kit.Clip("ButtonClick");
        gc.CrashSound = Kit.Clip("Crash");
        // Each chained line shares one GUIStyle object among all its fields, so changing one
        // field's style changes the others on that line.
        gc.plybtnstyle = gc.MoreGamebtnstyle = gc.SoundBtnstyle = gc.SoundBtnstyle2 = new GUIStyle();
        gc.musicOn = gc.musicOff = gc.scorestyle = gc.scorestyle2 = new GUIStyle();
        gc.playagainbutton = gc.gamecenterbutton = gc.homebutton = gc.freegames = new GUIStyle();

        GameObject road = Kit.Obj("Road");
        road.AddComponent<DS_Decals>();
        Transform group = Kit.Obj<DS_DecalProjectorGroup>("DecalGroup", road.transform).transform;
        Kit.Obj<DS_DecalProjector>("DecalProjector", group, new Vector3(0, 0, 20));

        // The terrain is 400 x 1 x 400 at y -1, so its top is at y -0.5 and it spans z -100 to 300
        // under the road.
        Kit.Box(Kit.Obj("Terrain", null, new Vector3(0, -1, 100)), new Vector3(400, 1, 400));
        // The wall stands at x 6 and is 300 long, centred at z 100, so it runs from z -50 to 250;
        // it carries the tag "wall".
        Kit.Box(Kit.Obj("Wall", null, new Vector3(6, 1, 100), "wall"), new Vector3(1, 3, 300));
        Transform wayPoints = Kit.Obj("wayPoints").transform;
        // The waypoints sit at z 0, 50, 100 and 150.
        for (int i = 0; i < 4; i++) Kit.Obj("WayPoint" + i, wayPoints, new Vector3(0, 0, 50 * i));

        GameObject ragdoll = Kit.Prefab("Ragdoll");
        ragdoll.AddComponent<Rigidbody>();
        GameObject explosion = Kit.Prefab("ExplosionPrefab");
        explosion.AddComponent<ParticleSystem>();
        // The explosion effect stops after 0.5 and moves at speed 2.
        explosion.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 0.5f;
        explosion.AddComponent<CFX_Demo_Translate>().speed = 2;
        CFX_Demo_RandomDir randomDir = explosion.AddComponent<CFX_Demo_RandomDir>();
        randomDir.min = new Vector3(0, 0, 0);
        // Its random direction varies only about y, from 0 to 360.
        randomDir.max = new Vector3(0, 360, 0);
        Kit.Particles("Sparks", explosion.transform);

        GameObject car = Kit.Obj("Player Car", null, new Vector3(0, 1, 0));
        car.AddComponent<Rigidbody>();
        Kit.Box(car, new Vector3(1, 1, 2));
        CarController controller = car.AddComponent<CarController>();
        controller.m_WheelColliders = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
            controller.m_WheelColliders[i] = Kit.Obj<WheelCollider>("Wheel" + i, car.transform, new Vector3(i % 2 - 0.5f, -0.5f, i < 2 ? 0.8f : -0.8f));
        CollisionDetect detect = car.AddComponent<CollisionDetect>();
        car.AddComponent<ObjectResetter>();
        MotorGUI meter = car.AddComponent<MotorGUI>();
        // The time limit is set to 90.
        meter.timeLimit = 90;
        meter.timestyle = new GUIStyle();
        // CollisionDetect is given the meter, ragdoll, explosion and waypoints built above.
        detect.meterscript = meter;
        detect.Ragdoll = ragdoll;
        detect.ExplosionPrefab = explosion;
        detect.wayPoints = wayPoints;
        MeshRenderer body = Kit.Obj<MeshRenderer>("Body", car.transform);
        // The body gets two materials, Paint first and Chrome second.
        body.materials = new[] { new Material("Paint"), new Material("Chrome") };
        body.gameObject.AddComponent<CarColor>().carColor = new Color(1, 0, 0);
        GameObject rider = Kit.Obj("Rider", car.transform, new Vector3(0, 0.8f, 0));
        rider.AddComponent<SkinnedMeshRenderer>().material = new Material("Rider");
        rider.AddComponent<DS_SkinnedDecals>();
        Transform skinGroup = Kit.Obj<DS_SkinnedDecalProjectorGroup>("SkinnedDecalGroup", rider.transform).transform;
        Kit.Obj<DS_SkinnedDecalProjector>("SkinnedDecalProjector", skinGroup);

        GameObject controls = Kit.Obj("CarControls");
        controls.AddComponent<CarNewGUI>();
        // The accelerator's inset starts at x 900 and the brake's at x 20, both 100 by 100.
        Pad("CarAccelerator", controls.transform, new Rect(900, 20, 100, 100));
        Pad("CarBrake", controls.transform, new Rect(20, 20, 100, 100));

        GameObject[] paths = new GameObject[3], ais = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The AI cars' x alternates 2, -2, 2. The cars sit at z 20, 50 and 80 with their
            // targets at z 40, 70 and 100, each target 20 ahead, and all are in front of the
            // player at z 0.
            float x = i % 2 == 0 ? 2 : -2;
            paths[i] = Kit.Obj("path" + (i + 1));
            Transform target = Kit.Obj("Target", paths[i].transform, new Vector3(x, 0, 40 + 30 * i)).transform;
            GameObject ai = ais[i] = Kit.Obj("AICar" + (i + 1), null, new Vector3(x, 1, 20 + 30 * i), "AICar");
            ai.AddComponent<Rigidbody>();
            Kit.Box(ai, new Vector3(1, 1, 2));
            ai.AddComponent<WaypointProgressTracker>().target = target;
            ai.AddComponent<AIStuck>();
            ai.AddComponent<ObjectResetter>();
        }

        MotorCamera cams = Kit.Obj<MotorCamera>("Cameras");
        cams.car = controller;
        cams.GUISkin = new GUISkin();
        // The three button fields share one GUIStyle object.
        cams.pausebutton = cams.playbutton = cams.camswitch = new GUIStyle();
        cams.cameraSwitchView = new[]
        {
            Kit.Obj<Camera>("FirstPersonView", car.transform, new Vector3(0, 1.2f, 0.5f)).transform,
            Kit.Obj<Camera>("BehindView", car.transform, new Vector3(0, 3, -6)).transform,
        };
        // Only the first-person view carries the MainCamera tag.
        cams.cameraSwitchView[0].gameObject.tag = "MainCamera";

        // These fields are assigned after every object they point at has been built.
        gc.Car = car;
        gc.carscript = controller;
        gc.CarControls = controls;
        gc.path1 = paths[0];
        gc.path2 = paths[1];
        gc.path3 = paths[2];
        gc.AIcar1 = ais[0];
        gc.AIcar2 = ais[1];
        gc.AIcar3 = ais[2];
    }

    /// <summary>
    /// Makes a touch pad: a GUITexture with a new texture, placed at the given pixel inset, plus a
    /// ResizeGUITex component.
    /// </summary>
    static void Pad(string name, Transform parent, Rect inset)
    {
        GUITexture tex = Kit.Obj<GUITexture>(name, parent);
        tex.texture = new Texture2D();
        tex.pixelInset = inset;
        tex.gameObject.AddComponent<ResizeGUITex>();
    }
}
