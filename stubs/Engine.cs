// Stand-in for the game engine's player loop and scene host, the part that the engine itself runs: it
// builds scenes with the builders that the host registers, steps frames of fixed length and calls the
// scripts' messages by name, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static int frame;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static List<GameObject> scene = new List<GameObject>();
        internal static string pending;
        internal static readonly List<(GameObject go, float at)> dying = new List<(GameObject, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const float Slack = 0.001f;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float at;
        }

        public static IReadOnlyList<GameObject> Objects { get { return scene; } }

        // A template that no scene runs, for Instantiate to copy.
        public static GameObject Prefab(string name, Transform parent = null)
        {
            GameObject o = new GameObject(name) { live = false };
            scene.Remove(o);
            o.transform.SetParent(parent);
            return o;
        }

        // Clears the scene and builds the one that SceneManager.LoadScene asked for.
        public static void Load()
        {
            string name = pending;
            pending = null;
            GameObject[] old = scene.ToArray();
            // As in the engine, what the old scene's OnDestroy makes lands in the new scene.
            scene = new List<GameObject>();
            dying.Clear();
            routines.Clear();
            touching.Clear();
            foreach (GameObject o in old) Kill(o);
            // An unregistered name leaves an empty scene, because the old objects are already
            // gone; Unity instead keeps the current scene and logs an error.
            if (Scenes.TryGetValue(name, out Action build)) build();
        }

        /// <summary>
        /// Each frame adds exactly 0.02 s and runs FixedUpdate once, unlike Unity, where
        /// FixedUpdate runs zero or more times per frame.
        /// </summary>
        public static void Step()
        {
            frame++;
            GameObject[] objects = scene.ToArray();
            foreach (MonoBehaviour b in Behaviours(objects))
            {
                if (b.state == 1)
                {
                    b.state = 2;
                    Send(b, "Start");
                }
            }
            Call(objects, "FixedUpdate");
            Contacts(objects);
            Call(objects, "Update");
            foreach (Routine r in routines.ToArray()) if (routines.Contains(r) && r.at <= Time.time + Slack) Resume(r);
            GUI.drawn.Clear();
            Call(objects, "OnGUI");
            var due = dying.FindAll(d => d.at <= Time.time + Slack);
            dying.RemoveAll(due.Contains);
            foreach (var d in due) Kill(d.go);
            Input.buttonsDown.Clear();
            if (pending != null) Load();
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Skip(1))
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.state = 0;
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Wake(GameObject o)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
            foreach (Transform child in o.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.state = 1;
            Send(b, "Awake");
            Send(b, "OnEnable");
        }

        internal static void StartRoutine(MonoBehaviour b, string name)
        {
            Routine r = new Routine { owner = b, name = name, steps = (IEnumerator)Invoke(b, Method(b, name), null) };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (r.steps.MoveNext()) r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? Time.deltaTime);
            else routines.Remove(r);
        }

        static void Kill(GameObject o)
        {
            if (!o.live) return;
            o.live = false;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>()) if (b.state > 0) Send(b, "OnDestroy");
            foreach (Transform child in o.transform.children.ToArray()) Kill(child.gameObject);
            o.transform.parent?.children.Remove(o.transform);
            scene.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
        }

        // Colliders that start to overlap: triggers on either side tell both, else both collide.
        static void Contacts(GameObject[] objects)
        {
            // Only each object's first Collider2D counts, and overlap is centre distance against
            // circle radii, with other shapes counting 0; no Rigidbody2D is needed and only Enter
            // messages are sent, unlike Unity.
            List<Collider2D> colliders = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= Radius(a) + Radius(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a.gameObject, "OnTriggerEnter2D", b);
                        Tell(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Tell(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        Tell(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            touching = now;
        }

        static float Radius(Collider2D c) { return (c as CircleCollider2D)?.radius ?? 0f; }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] objects)
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Call(GameObject[] objects, string message)
        {
            foreach (MonoBehaviour b in Behaviours(objects)) if (b.state == 2) Send(b, message);
        }

        static void Tell(GameObject o, string message, object argument)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, argument);
        }

        // As in the engine, a script's exception is printed and the frame goes on.
        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo m = Method(b, message);
            try
            {
                if (m != null) Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (Exception e)
            {
                // Prints only the exception's message, with no stack trace, unlike Unity's
                // console.
                Console.WriteLine("exception in " + b.GetType().Name + "." + message + ": " + e.Message);
            }
        }

        static MethodInfo Method(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object[] arguments)
        {
            return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
