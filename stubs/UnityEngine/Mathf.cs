// Stand-in for the Unity engine (UnityEngine): Mathf helpers and the seeded Random. Not Unity's code.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int v) => Math.Abs(v);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
        public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        /// <summary>Stand-in helper: angle in degrees mapped to [0,360).</summary>
        internal static float NormalizeAngle(float a)
        {
            a %= 360f; if (a < 0f) a += 360f; if (a >= 360f) a -= 360f;
            return a;
        }
    }

    /// <summary>UnityEngine.Random backed by a seeded System.Random, so runs repeat.</summary>
    public static class Random
    {
        public const int DefaultSeed = 12345;
        /// <summary>
        /// The seed is fixed, so every run draws the same numbers, while Unity seeds its generator
        /// from an arbitrary value at startup.
        /// </summary>
        static System.Random rng = new System.Random(DefaultSeed);
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max comes out only through float rounding, while Unity's
        /// float Range treats max as inclusive.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        internal static void Reset() => rng = new System.Random(DefaultSeed);
    }
}
