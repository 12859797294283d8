// Stand-in for UnityEngine.Input (Unity engine): keys and touches set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where the device supplies both values, a touch here takes its fingerId from
    /// its index and its y from half the screen height.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static float[] touches = new float[0];

        internal static void SetKey(string key, bool down)
        {
            if (down) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void SetTouches(float[] xs) { touches = xs; }

        internal static void ResetAll()
        {
            keys.Clear();
            touches = new float[0];
        }

        public static bool GetKey(string name) => keys.Contains(name);

        public static bool GetKey(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.LeftArrow: return GetKey("left");
                case KeyCode.RightArrow: return GetKey("right");
                default: return GetKey(key.ToString().ToLowerInvariant());
            }
        }

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) =>
            new Touch { fingerId = index, position = new Vector2(touches[index], Screen.height / 2f) };
    }
}
