// Stand-in for UnityEngine.Application (Unity engine): LoadLevel loads the scene at the end of the frame.

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = 60;
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => EngineHost.pendingLoad = index;
    }
}
