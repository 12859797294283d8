using UnityEngine;

/// <summary>
/// Scene 6, the colour-switch platformer.
/// </summary>
public static class ColourSwitchScene
{
    public static void Build()
    {
    }
}
