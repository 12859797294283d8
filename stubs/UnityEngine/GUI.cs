// Stand-in for UnityEngine.GUI (Unity engine, immediate-mode GUI): Button answers true when the
// host's tap, taken through GUI.matrix, falls in its rect; Label records its text for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, nothing is drawn here: DrawTexture has an empty body, depth is ignored, and
    /// each host tap counts only for the first Button whose rect holds it.
    /// </summary>
    public static class GUI
    {
        internal static Vector2? nextTap;
        static Vector2? tap;
        internal static List<string> labels = new List<string>();
        static List<string> drawing = new List<string>();

        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;

        internal static void ResetAll()
        {
            nextTap = tap = null;
            labels = new List<string>();
            drawing = new List<string>();
            matrix = Matrix4x4.identity;
        }

        internal static void BeginPass()
        {
            tap = nextTap;
            nextTap = null;
            drawing = new List<string>();
            matrix = Matrix4x4.identity;
        }

        internal static void EndPass()
        {
            tap = null;
            labels = drawing;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (tap == null) return false;
            Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(tap.Value.x, tap.Value.y, 0));
            if (!position.Contains(new Vector2(p.x, p.y))) return false;
            tap = null;
            return true;
        }

        public static void Label(Rect position, string text, GUIStyle style) => drawing.Add(text);

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
