// Stand-in for the Unity player loop: it holds the loaded scene's objects and, like Unity, calls
// Awake, then Start (an IEnumerator Start runs as a coroutine), then Update each frame on active
// components, and resumes coroutines. Time is simulated: the host calls Frame to advance it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static double now;

        public static IEnumerable<GameObject> Objects => objects;
        public static double Now => now;

        internal static void Add(GameObject go) => objects.Add(go);

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        public static T FindComponent<T>() where T : class => objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>Unloads the scene: its objects, their scripts and coroutines are dropped.</summary>
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
        }

        /// <summary>Calls Awake on every script of an active object that has not had it yet.</summary>
        public static void AwakeAll()
        {
            foreach (var mb in behaviours.ToList())
            {
                if (mb.awoken || !mb.gameObject.activeInHierarchy) continue;
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        /// <summary>Awake, then Start, for the active scripts that have not had them yet: as in Unity, before any input of the frame.</summary>
        public static void StartAll()
        {
            AwakeAll();
            foreach (var mb in behaviours.Where(mb => !mb.started && mb.enabled && mb.gameObject.activeInHierarchy).ToList())
            {
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator start) StartCoroutine(start);
            }
        }

        /// <summary>One frame: Awake/Start for scripts that need them, Update, then coroutines.</summary>
        public static void Frame(float dt = FrameTime)
        {
            now += dt;
            Time.deltaTime = dt;
            StartAll();
            foreach (var mb in behaviours.Where(mb => mb.enabled && mb.gameObject.activeInHierarchy).ToList()) Call(mb, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.wait_for != null && !co.wait_for.done) continue;
                if (!co.next_frame && co.wait_for == null && now + 1e-6 < co.wake_at) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            Input.EndFrame();
            SceneManagement.SceneManager.EndFrame();
        }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void Run(double seconds)
        {
            for (var end = now + seconds - 1e-6; now < end;) Frame();
        }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.next_frame = false;
            co.wait_for = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine("error: " + e); break; }
                if (!more) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.wake_at = now + w.seconds; return;
                    case Coroutine other when !other.done: co.wait_for = other; return;
                    case Coroutine _: continue;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    default: co.next_frame = true; return;
                }
            }
            co.done = true;
        }

        static object Call(MonoBehaviour mb, string method)
        {
            for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { return m.Invoke(mb, null); }
                catch (TargetInvocationException e) { Console.Error.WriteLine("error: " + e.InnerException); return null; }
            }
            return null;
        }
    }
}
