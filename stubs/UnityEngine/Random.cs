// Stand-in for UnityEngine.Random (Unity engine): starts from a fixed seed, so a run repeats.

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rnd = new System.Random(1);

        internal static void ResetAll() { rnd = new System.Random(1); }

        /// <summary>Integer range: max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rnd.Next(min, max);

        /// <summary>Float range: both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)rnd.NextDouble();

        public static float value => (float)rnd.NextDouble();
    }
}
