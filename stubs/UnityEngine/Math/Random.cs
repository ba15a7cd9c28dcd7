// Stand-in for the Unity engine: Random on System.Random (fixed start seed so runs repeat), real maths.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        static readonly object gate = new object();

        public static void InitState(int seed) { lock (gate) rng = new System.Random(seed); }

        // min inclusive, max exclusive; min when they are equal; (max, min] when max < min, as Unity.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            lock (gate)
                return minInclusive < maxExclusive
                    ? rng.Next(minInclusive, maxExclusive)
                    : minInclusive - rng.Next(0, minInclusive - maxExclusive);
        }

        // Both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // In [0, 1], both ends inclusive.
        public static float value
        {
            get { lock (gate) return (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); }
        }
    }
}
