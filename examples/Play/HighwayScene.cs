using UnityEngine;

/// <summary>
/// Scene 5, the highway racer.
/// </summary>
public static class HighwayScene
{
    public static void Build()
    {
    }
}
