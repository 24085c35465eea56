// Stand-ins for the engine's UI text and scene manager, the FMOD audio plug-in and the XInput pad
// library, which only run inside the engine: each shows on standard output what it would show or play.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;

        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown) Console.WriteLine(name + ": " + value);
                shown = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is swapped at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (Engine.pending != sceneName) Console.WriteLine("scene " + sceneName);
            Engine.pending = sceneName;
        }
    }

    // The scene an object was made in; it is no longer loaded once the next scene replaces it.
    public struct Scene
    {
        readonly List<GameObject> objects;

        internal Scene(List<GameObject> objects) { this.objects = objects; }

        public bool isLoaded { get { return objects == Engine.scene; } }
    }
}

namespace FMODUnity
{
    public static class RuntimeManager
    {
        public static void PlayOneShot(string path, Vector3 position = default(Vector3)) { Console.WriteLine("sound " + path + " at " + position); }
    }

    public class StudioEventEmitter : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetParameter(string name, float value)
        {
            if (parameters.TryGetValue(name, out float old) && old == value) return;
            parameters[name] = value;
            Console.WriteLine("music " + name + " = " + value);
        }
    }
}

namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }

    public static class GamePad
    {
        static readonly Dictionary<PlayerIndex, (float, float)> motors = new Dictionary<PlayerIndex, (float, float)>();

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            motors.TryGetValue(playerIndex, out var old);
            if (old == (leftMotor, rightMotor)) return;
            motors[playerIndex] = (leftMotor, rightMotor);
            Console.WriteLine("pad " + playerIndex + " vibration " + leftMotor + ", " + rightMotor);
        }
    }
}
