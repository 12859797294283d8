using UnityEngine;

/// <summary>
/// Scene 3, the split game.
/// </summary>
public static class SplitScene
{
    public static void Build()
    {
    }
}
