// Stand-in for the game engine's object model (Object, GameObject, Component, Transform, MonoBehaviour),
// which only exists inside the engine: objects live in the current scene, prefabs are templates.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform place = (original as GameObject ?? (original as Component).gameObject).transform;
            return Instantiate(original, place.position, place.rotation);
        }

        // Copies the original's whole object into the scene; returns the copy of what was given.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Components are copied field by field, so a script's fields that refer to components
            // in the original's hierarchy still point there, unlike Unity, which remaps them to
            // the copy.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Copy(source, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Takes only GameObjects here; Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.dying.Add(((GameObject)obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool live = true;
        readonly List<GameObject> home = Engine.scene;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform.gameObject = this;
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(home); } }

        /// <summary>
        /// Matches whole names in the scene list, prefabs excluded, unlike Unity, which also
        /// accepts a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) { return Engine.scene.Find(o => o.name == name); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (live && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T found) return found;
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(System.Type type) { return gameObject.components.Find(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Transform GetChild(int index) { return children[index]; }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void SetParent(Transform p)
        {
            Vector3 at = position;
            Quaternion turn = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = at;
            rotation = turn;
        }
    }

    public class MonoBehaviour : Component
    {
        internal int state; // 0 a template's, 1 awake, 2 started

        public void StartCoroutine(string methodName) { Engine.StartRoutine(this, methodName); }

        public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
