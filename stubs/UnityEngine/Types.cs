// Stand-in for the Unity engine's values and services that the game's scripts call: vectors, colours,
// interpolation, random numbers, time, input, logging and UI text. Not the engine itself.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t) => new Color(Mathf.Lerp(from.r, to.r, t),
            Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
    }

    public static class Mathf
    {
        /// <summary>
        /// Clamps t to 0..1.
        /// </summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        public static float value => (float)generator.NextDouble();

        /// <summary>
        /// The int overload excludes its maximum.
        /// </summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step: Engine.Frame runs 50 frames a second.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        internal static bool tapped;

        /// <summary>
        /// A tap is the left button: true in the frame of a tap.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }
}
