/*
 * Builds the colour-switch scene around one SFGameController. The player is made first, with its
 * particles, two colour materials and swap effect. The controller then gets looping music, a death
 * effect and five inactive levels from Level, which lays out each level with Block. Menus, in-game
 * texts and blinders all hang under one canvas, and their buttons call controller methods through
 * closures. A level-panel prefab and audio sources named after their clips finish the scene.
 */
using UnityEngine;

/// <summary>
/// Scene 6, the colour-switch platformer: the player, the game controller with its music, effects,
/// blinders and five levels, the menus on one canvas, the level-select panel prefab and the sounds.
/// </summary>
public static class ColourSwitchScene
{
    public static void Build()
    {
        SFPlayerControl pc = Kit.Obj<SFPlayerControl>("Player");
        Transform p = pc.transform;
        pc.gameObject.AddComponent<wsPlatformCharacter>();
        pc.gameObject.AddComponent<Rigidbody>();
        Kit.Box(pc.gameObject, Vector3.one);
        pc.ps1 = Kit.Particles("ps1", p);
        pc.ps2 = Kit.Particles("ps2", p);
        pc.ground1 = Kit.Particles("ground1", p);
        pc.ground2 = Kit.Particles("ground2", p);
        pc.wall = Kit.Particles("wall", p);
        pc.smr = Kit.Obj<SkinnedMeshRenderer>("Body", p);
        // These are the two named materials the player's colour swaps between.
        pc.Color1Mat = new Material("Colour1");
        pc.Color2Mat = new Material("Colour2");
        pc.SwapEffectPrefab = Kit.Prefab("SwapEffect");
        pc.SwapEffectPrefab.AddComponent<ParticleSystem>();
        pc.Trail = Kit.Obj("Trail", p);

        SFGameController gc = Kit.Obj<SFGameController>("SFGameController");
        AudioSource music = gc.gameObject.AddComponent<AudioSource>();
        music.clip = Kit.Clip("Music");
        // The music loops and starts as soon as the controller awakes.
        music.loop = music.playOnAwake = true;
        gc.deathEffectPrefab = Kit.Prefab("DeathEffect");
        gc.deathEffectPrefab.AddComponent<ParticleSystem>();
        gc.deathEffectPrefab.AddComponent<CFX_AutoStopLoopedEffect>();
        // Sparks is a child of the death-effect prefab, so it comes with every copy of that
        // prefab.
        Kit.Particles("Sparks", gc.deathEffectPrefab.transform);
        gc.levels = new GameObject[5];
        // Level numbers run from 1 to 5 and fill array indexes 0 to 4.
        for (int n = 1; n <= 5; n++) gc.levels[n - 1] = Level(n);

        Transform canvas = Kit.UI("Canvas", null).transform;
        Kit.UI("LaunchScreen", canvas);
        gc.mainMenuGUI = Kit.UI("mainMenuGUI", canvas);
        Kit.Button("Play", gc.mainMenuGUI.transform, () => gc.showLevelSelect());
        Kit.Button("Music", gc.mainMenuGUI.transform, () => gc.toggleMusic());
        Kit.Button("Exit", gc.mainMenuGUI.transform, () => gc.ExitMiniGame());
        gc.levelSelectGUI = Kit.UI("levelSelectGUI", canvas);
        Transform view = Kit.UI("Viewport", Kit.UI("Scroll View", gc.levelSelectGUI.transform).transform).transform;
        // The Content object is sized 400 by 800 inside the scroll view's viewport.
        Kit.UI("Content", view).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 800);
        Kit.Button("Back", gc.levelSelectGUI.transform, () => gc.showMainMenu());
        gc.gameGUI = Kit.UI("gameGUI", canvas);
        Kit.Text("Time", gc.gameGUI.transform, "0.00");
        Kit.Text("HelpText", gc.gameGUI.transform);
        Kit.Button("Exit", gc.gameGUI.transform, () => gc.ExitGame());
        gc.blinder1 = Kit.UI("blinder1", canvas);
        gc.blinder2 = Kit.UI("blinder2", canvas);

        gc.levelPanelPrefab = Kit.Prefab("LevelPanel");
        Transform panel = gc.levelPanelPrefab.AddComponent<RectTransform>();
        foreach (string text in new[] { "Level", "Best Time", "Last Time", "Orbs", "Cubes", "No Switch" }) Kit.Text(text, panel);
        // Passing null leaves these buttons without a listener, because Kit.Button adds one only
        // when an action is given.
        foreach (string button in new[] { "Play", "Replay", "OK" }) Kit.Button(button, panel, null);
        Kit.UI("Lock", panel);

        Transform audio = Kit.Obj("Audio").transform;
        foreach (string sound in new[] { "Start", "Death", "Finish", "Switch", "Jump", "Land", "Turbo", "Orb", "Cube" })
            Kit.Sound(sound, audio);
    }

    /// <summary>Level n, 100 apart along x and hidden until played: start, grounds of both colours, a
    /// wall, two orbs, a cube, a turbo, the end, level 1's and 5's checkpoints and level 3's wind.</summary>
    static GameObject Level(int n)
    {
        // Level n sits at x 100n, so level 1 is at x 100 and level 5 at x 500.
        GameObject level = Kit.Obj("Level" + n, null, new Vector3(100 * n, 0, 0));
        Transform t = level.transform;
        // The start position is tagged GroundType2 only on level 2; every other level tags it
        // GroundType1.
        Kit.Obj("StartPosition", t, new Vector3(0, 1, 0), n == 2 ? "GroundType2" : "GroundType1");
        Block("Ground1", t, 0, "GroundType1");
        Block("Ground2", t, 10, "GroundType2");
        Block("Wall", t, 20, "Wall");
        string[] pickups = { "Orb1", "Orb2", "Cube", "Turbo" };
        for (int i = 0; i < pickups.Length; i++)
            Kit.Obj("Shape", Block(pickups[i], t, 6 + 2 * i, pickups[i].TrimEnd('1', '2'), true).transform);
        Block("LevelEnd", t, 30, "LevelEnd", true);
        // Level 1 gets three reset points, level 5 gets two, and the other levels get none.
        string[] resets = n == 1 ? new[] { "Reset11", "Reset21", "Reset32" } : n == 5 ? new[] { "Reset12", "Reset22" } : new string[0];
        // The reset points go at x 4, 12 and 20.
        for (int i = 0; i < resets.Length; i++) Block(resets[i], t, 8 * i + 4, "ResetPoint", true);
        if (n == 3) Block("Wind", t, 15, "Wind", true);
        // Each level starts inactive, so none of them shows until it is switched on.
        level.SetActive(false);
        return level;
    }

    /// <summary>
    /// Trigger blocks are unit cubes raised to y 1, while solid blocks are 4 x 1 x 1 slabs at y 0,
    /// long along x.
    /// </summary>
    static GameObject Block(string name, Transform level, float x, string tag, bool trigger = false)
    {
        GameObject go = Kit.Obj(name, level, new Vector3(x, trigger ? 1 : 0, 0), tag);
        Kit.Box(go, trigger ? Vector3.one : new Vector3(4, 1, 1), trigger);
        return go;
    }
}
