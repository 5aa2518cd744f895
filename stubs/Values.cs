// Stand-in for the Unity engine: the value types, maths, time, screen and application settings
// that the game's scripts and the host call.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float p_x, float p_y) { x = p_x; y = p_y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        /// <summary>
        /// Only an exact zero length gives zero here; Unity also gives zero below a small epsilon.
        /// </summary>
        public Vector2 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float p_x, float p_y, float p_z = 0) { x = p_x; y = p_y; z = p_z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float p_r, float p_g, float p_b, float p_a = 1) { r = p_r; g = p_g; b = p_b; a = p_a; }
        public static Color Lerp(Color c1, Color c2, float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            return new Color(c1.r + (c2.r - c1.r) * t, c1.g + (c2.g - c1.g) * t, c1.b + (c2.b - c1.b) * t, c1.a + (c2.a - c1.a) * t);
        }
        public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float p_x, float p_y, float p_width, float p_height) { x = p_x; y = p_y; width = p_width; height = p_height; }
        public override string ToString() { return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static int Clamp(int v, int min, int max) { return Math.Min(Math.Max(v, min), max); }
        public static float Clamp(float v, float min, float max) { return Math.Min(Math.Max(v, min), max); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
        public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max > min ? _random.Next(min, max) : min; }
    }

    public static class Time
    {
        /// <summary>
        /// Plain fields set by the host; Unity's are read-only and advanced by the engine.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object p_message) { Console.WriteLine(p_message); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        static string _path = "save";
        public static string persistentDataPath
        {
            // The getter creates the folder, "save" under the working directory unless set; Unity
            // has no setter.
            get { Directory.CreateDirectory(_path); return _path; }
            set { _path = value; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// Fixed at 1080 by 1920, where Unity reports the device's safe area.
        /// </summary>
        public static Rect safeArea { get { return new Rect(0, 0, 1080, 1920); } }
    }

    public class SpaceAttribute : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float p_min, float p_max) { }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        /// <summary>
        /// Drops the old name, which Unity keeps so it can read values saved under it.
        /// </summary>
        public FormerlySerializedAsAttribute(string p_oldName) { }
    }
}
