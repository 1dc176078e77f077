// Stand-in for Unity's value types and math helpers (Vector3, Quaternion, Color, Gradient, Mathf,
// Random, Ray, Space): a plain replacement with only the members the game and its tests call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        internal float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 step = target - current;
            float distance = step.magnitude;
            return distance <= maxDistanceDelta ? target : current + step.normalized * maxDistanceDelta;
        }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    /// <summary>Holds Euler angles only: the stand-in composes rotations by adding them.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return default(Quaternion); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public static Color black { get { return new Color(0f, 0f, 0f); } }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public static Color red { get { return new Color(1f, 0f, 0f); } }

        public static Color green { get { return new Color(0f, 1f, 0f); } }

        public static Color blue { get { return new Color(0f, 0f, 1f); } }
    }

    public class Gradient
    {
    }

    public enum Space
    {
        World,
        Self
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static int Max(int a, int b) { return Math.Max(a, b); }

        public static float Sin(float f) { return MathF.Sin(f); }

        public static float Cos(float f) { return MathF.Cos(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// A seed gives System.Random's sequence, so the numbers drawn differ from Unity's for the
        /// same seed, though they repeat from run to run.
        /// </summary>
        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public struct Ray
    {
        public Vector3 origin;
    }
}
