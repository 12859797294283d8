// Stand-in for Unity Standard Assets' CrossPlatformInputManager: virtual buttons pressed by on-screen controls (here, the host).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();

        public static bool GetButton(string name)
        {
            return held.Contains(name);
        }

        // True only during the frame after the press (presses arrive between frames).
        public static bool GetButtonDown(string name)
        {
            int frame;
            return downFrame.TryGetValue(name, out frame) && frame == Time.frameCount;
        }

        public static void SetButtonDown(string name)
        {
            if (held.Add(name)) downFrame[name] = Time.frameCount + 1;
        }

        public static void SetButtonUp(string name)
        {
            held.Remove(name);
        }

        internal static void ResetAll()
        {
            held.Clear();
            downFrame.Clear();
        }
    }
}
