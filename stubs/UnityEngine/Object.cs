// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only the members this project's scripts call. Unity itself can't be
// had here; Player.cs beside this file runs the scripts the way the Unity player does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps scene objects as plain lists: each GameObject registers with Player and gets its
    /// Transform before any other component.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, GameObject parent = null, bool active = true)
        {
            this.name = name;
            this.active = active;
            transform = AddComponent<Transform>();
            if (parent != null) transform.SetParent(parent.transform);
            Player.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, which runs Awake inside AddComponent on an active object, this stub leaves
        /// Awake to Player's next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Player.Register(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }

        public void SetParent(Transform p) => parent = p;

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parent) if (t == p) return true;
            return false;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of iterators and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double wake_at;
        internal Coroutine wait_for;
        internal bool next_frame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Unlike Unity, the coroutine is not tied to this script, so deactivating its object does
        /// not stop it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(routine);
    }

    public class ScriptableObject : Object { }
}
