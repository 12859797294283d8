// Stand-in for UnityEngine.Time (Unity engine): each frame is 1/60 of a second times timeScale.

namespace UnityEngine
{
    /// <summary>
    /// deltaTime is always timeScale/60 here, while Unity measures each real frame.
    /// </summary>
    public static class Time
    {
        internal static double exactTime;

        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60f;
        public static float time => (float)exactTime;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            exactTime += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void ResetAll()
        {
            exactTime = 0;
            timeScale = 1;
            timeSinceLevelLoad = 0;
            frameCount = 0;
        }
    }
}
