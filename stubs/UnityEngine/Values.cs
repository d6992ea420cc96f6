// Stand-in for Unity's value types and small services (Vector3, Color, Sprite, SpriteRenderer,
// Screen, Input, Time, Random, Debug, Application, AndroidJavaClass, the inspector attributes):
// only the members this project's scripts call. Screen and Input are set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Gives the scripts plain value types and small services; Input and Time change only through
    /// the host's taps and Player's frames.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Unlike Unity's Lerp, which clamps t to 0..1, this stub extrapolates: t = 2 from 0 to 1
        /// gives 2.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>The host's tap and tilt: a tap lasts one frame.</summary>
    public static class Input
    {
        static bool down;
        public static Vector3 acceleration { get; set; }
        /// <summary>
        /// This stub never sets mousePosition, so it stays at zero, unlike Unity, which reports the
        /// pointer's position.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }
        public static Object tapped { get; private set; }

        public static void Tap(Object target) { tapped = target; down = true; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        internal static void EndFrame() { down = false; tapped = null; }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>Like Unity's int overload: max is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("log: " + message);
        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);
    }

    /// <summary>There is no Android here: a static call is recorded and printed.</summary>
    public class AndroidJavaClass : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string class_name;
        public AndroidJavaClass(string class_name) { this.class_name = class_name; }

        public void CallStatic(string method, params object[] args)
        {
            Calls.Add(class_name + "." + method);
            Console.WriteLine("native call: " + class_name + "." + method);
        }

        public void Dispose() { }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int min, int max) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
}
