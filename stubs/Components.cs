// Stand-in for the game engine's built-in components and services (Time, Input, Debug, Screen, GUI,
// textures, materials, sprites, particles, 2D colliders), which only exist inside the engine. The host
// sets the input and the screen's size and reads what GUI drew this frame; Debug prints on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s every frame, unlike Unity, where deltaTime is the measured frame time;
        /// time is frame / 50, so frame 100 reads 2 s.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return Engine.frame / 50f; } }
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();

        /// <summary>
        /// An axis not in the dictionary reads 0 here, whereas Unity throws for an axis the project
        /// does not define.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }

        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields the host can set, unlike Unity's read-only window size.
        /// </summary>
        public static int width = 800, height = 600;
    }

    public static class GUI
    {
        public static readonly List<(Rect rect, Color color, string text)> drawn = new List<(Rect, Color, string)>();

        public static void DrawTexture(Rect position, Texture2D image) { drawn.Add((position, image.shown[0], null)); }

        public static void Label(Rect position, string text) { drawn.Add((position, default(Color), text)); }
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Object
    {
        readonly int width;
        readonly Color[] pixels;
        internal Color[] shown;

        public TextureWrapMode wrapMode { get; set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
            shown = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        public void Apply() { shown = (Color[])pixels.Clone(); }
    }

    public class Font : Object { }

    public class Material : Object { }

    public class SpriteRenderer : Component
    {
        public Material material { get; set; }
    }

    public class ParticleSystem : Component
    {
        float duration = 5f;
        bool emitting;
        Vector3 shapeRotation;

        public MainModule main { get { return new MainModule { system = this }; } }
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public ShapeModule shape { get { return new ShapeModule { system = this }; } }

        public struct MainModule
        {
            internal ParticleSystem system;
            public float duration { get { return system.duration; } set { system.duration = value; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;
            public Vector3 rotation { get { return system.shapeRotation; } set { system.shapeRotation = value; } }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other) { gameObject = other; }
    }
}
