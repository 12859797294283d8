using UnityEngine;

/// <summary>
/// Scene 1 and 2, the motorbike race (one builder for both tracks; Application.loadedLevel picks the music).
/// </summary>
public static class MotorRaceScene
{
    public static void Build()
    {
    }
}
