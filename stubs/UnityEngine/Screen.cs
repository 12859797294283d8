// Stand-in for UnityEngine.Screen (Unity engine): a 1024x768 screen.

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1024;
        public static int height => 768;
    }
}
