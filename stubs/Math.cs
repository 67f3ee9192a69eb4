// Stands in for the Unity engine: Vector2, Vector3, Color, Mathf and Random (plain math).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        /// <summary>
        /// Prints each float in full, while Unity rounds each to a fixed number of decimals, so the
        /// text can differ from Unity's.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear => new Color(0, 0, 0, 0);
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int Abs(int value) => Math.Abs(value);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Max(params int[] values) => values.Length == 0 ? 0 : System.Linq.Enumerable.Max(values);
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>Fixes the sequence (tests).</summary>
        public static void InitState(int seed)
        {
            // A seeded System.Random gives the same sequence for the same seed, but not the
            // numbers that Unity's own generator gives for that seed.
            random = new System.Random(seed);
        }

        /// <summary>min to max - 1; min when max is not above min.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        /// <summary>min to max, both included.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
