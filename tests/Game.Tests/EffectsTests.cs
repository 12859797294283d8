/*
 * Checks two visual effects after booting the scenes. The hub camera must turn 30 degrees about
 * CameraCentre in one second of Run, keeping its height and distance, and must stop when the
 * static CFX_Demo_RotateCamera.rotating flag is cleared. Because that flag is shared by every
 * test, it is set back to true in a finally block. Two Noise instances must start at different
 * values and then drift smoothly within -1 to 1.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void TheHubCameraTurnsAboutItsCentreWhileRotating()
    {
        Scenes.Boot();
        Transform cam = Camera.main.transform, centre = EngineHost.FindAny("CameraCentre").transform;
        Vector3 before = cam.position - centre.position;
        EngineHost.Run(1);
        Vector3 after = cam.position - centre.position;
        // Only the x and z parts are compared, so the angle is the turn about the vertical axis,
        // to one decimal place.
        Assert.Equal(30f, Vector3.Angle(new Vector3(before.x, 0, before.z), new Vector3(after.x, 0, after.z)), 1);
        Assert.Equal(before.y, after.y, 3);
        Assert.Equal(before.magnitude, after.magnitude, 3);

        CFX_Demo_RotateCamera.rotating = false;
        try
        {
            EngineHost.Run(1);
            Assert.True(after == cam.position - centre.position);
        }
        finally
        {
            CFX_Demo_RotateCamera.rotating = true;
        }
    }

    [Fact]
    public void NoiseStartsAtARandomSeedAndChangesSmoothlyWithinOneAndMinusOne()
    {
        Scenes.Boot();
        Noise a = new Noise(1f), b = new Noise(1f);
        Assert.NotEqual(a.Update(), b.Update());
        float last = a.Update();
        bool changed = false;
        for (int i = 0; i < 600; i++)
        {
            EngineHost.Frame();
            float v = a.Update();
            Assert.InRange(v, -1f, 1f);
            // Each single frame moves the value by less than 0.1, and changed proves it is not
            // constant over the 600 frames.
            Assert.True(Mathf.Abs(v - last) < 0.1f);
            changed |= v != last;
            last = v;
        }
        Assert.True(changed);
    }
}
