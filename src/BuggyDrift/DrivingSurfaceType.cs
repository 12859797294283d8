/*
 * Seven surface kinds; Road, listed first, is the enum's default value.
 */
namespace BuggyDrift
{
    public enum DrivingSurfaceType
    {
        Road,
        Dirt,
        Grass,
        Ice,
        Gravel,
        FinishLine,
        Water
    }
}
