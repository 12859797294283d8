using UnityEngine;

/// <summary>
/// The game's scenes by build index, registered with the engine so that Application.LoadLevel and
/// the host's `load N` both reach them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, HubScene.Build);
        EngineHost.RegisterScene(1, MotorRaceScene.Build);
        EngineHost.RegisterScene(2, MotorRaceScene.Build);
        EngineHost.RegisterScene(3, SplitScene.Build);
        EngineHost.RegisterScene(4, BuggyDriftScene.Build);
        EngineHost.RegisterScene(5, HighwayScene.Build);
        EngineHost.RegisterScene(6, ColourSwitchScene.Build);
    }

    /// <summary>What the engine does at launch: a clean engine, then scene 0.</summary>
    public static void Boot()
    {
        EngineHost.Reset();
        Register();
        EngineHost.LoadScene(0);
    }
}
