using UnityEngine;

/// <summary>
/// Scene 4, Buggy Drift.
/// </summary>
public static class BuggyDriftScene
{
    public static void Build()
    {
    }
}
