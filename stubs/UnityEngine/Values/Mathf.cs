// Stand-in for Unity's Mathf and UnityEngine.Random (see README).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only part of Unity's Mathf is here; Lerp and Floor, for example, are absent.
    /// </summary>
    public static class Mathf
    {
        public const float PI = MathF.PI, Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Abs(float f) => MathF.Abs(f);
        public static int Abs(int v) => Math.Abs(v);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Asin(float f) => MathF.Asin(f);
        public static float Acos(float f) => MathF.Acos(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Round(float f) => MathF.Round(f); // 与 Unity 同为“银行家舍入”
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0, 1);
    }

    public static class Random
    {
        /// <summary>
        /// Both Range overloads draw from one unseeded System.Random, with no InitState or state to
        /// reseed it as Unity's Random has.
        /// </summary>
        static readonly System.Random rng = new System.Random();
        // 整数版：max 不包含；浮点版：两端都包含
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive)
            : maxExclusive == minInclusive ? minInclusive : rng.Next(maxExclusive + 1, minInclusive + 1);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
    }
}
