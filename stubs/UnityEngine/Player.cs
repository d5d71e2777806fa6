// Stand-in for the Unity player's loop, not Unity's code: it builds the host's scenes, wakes
// components (Awake, OnEnable, Start), runs frames (FixedUpdate with the physics step, Update,
// Invoke, coroutines), switches scenes and takes the pointer from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static (string name, Action build)[] buildOrder;
        internal static bool building;
        internal static SceneManagement.Scene activeScene;
        static int pendingScene = -1;
        static int fixedTicks;
        static double clock;

        /// <summary>Takes the build order and loads build index 0, with the physics steps in phase as at a fresh start.</summary>
        public static void Start((string name, Action build)[] scenes)
        {
            buildOrder = scenes;
            fixedTicks = 0;
            Load(0);
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                Frame();
        }

        public static void Press(float x, float y) => Input.Press(x, y);
        public static void MoveTo(float x, float y) => Input.MoveTo(x, y);
        public static void Release() => Input.Release();

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            clock += 1 / 60.0;
            foreach (var b in Live())
                if (b.on && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // A frame is 5 ticks of 1/300 s and a physics step 6, so 0.02 s steps follow the clock.
            Time.deltaTime = 0.02f;
            for (fixedTicks += 5; fixedTicks >= 6; fixedTicks -= 6)
            {
                foreach (var b in Live())
                    if (b.on && b.started)
                        Send(b, "FixedUpdate");
                foreach (var c in components.ToArray())
                    if (c.gameObject.activeInHierarchy)
                        c.Step(0.02f);
            }
            Time.deltaTime = 1 / 60f;
            foreach (var b in Live())
                if (b.on && b.started)
                    Send(b, "Update");
            foreach (var i in invokes.ToArray())
                if (clock >= i.due - 1e-6 && invokes.Remove(i))
                    Send(i.owner, i.method);
            foreach (var r in routines.ToArray())
                if (clock >= r.due - 1e-6 && routines.Remove(r))
                    Resume(r.owner, r.routine);
            Input.EndFrame();
            if (pendingScene >= 0)
                Load(pendingScene);
        }

        internal static void LoadLater(string name)
        {
            pendingScene = Array.FindIndex(buildOrder, s => s.name == name);
            // An unknown name throws here. Unity's SceneManager.LoadScene logs an error instead
            // and goes on.
            if (pendingScene < 0)
                throw new ArgumentException("Scene '" + name + "' is not in the build order");
        }

        static void Load(int index)
        {
            pendingScene = -1;
            var doomed = components.FindAll(c => !c.gameObject.Root.kept);
            foreach (var c in doomed)
            {
                components.Remove(c);
                c.destroyed = true;
            }
            foreach (var c in doomed)
                if (c is MonoBehaviour b && b.awoken)
                    Send(b, "OnDestroy");
            invokes.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            activeScene = new SceneManagement.Scene(index, buildOrder[index].name);
            building = true;
            try
            {
                buildOrder[index].build();
            }
            finally
            {
                building = false;
            }
            Refresh();
        }

        /// <summary>Wakes each component that has come active, and stops the coroutines of those gone inactive.</summary>
        internal static void Refresh()
        {
            if (building)
                return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (b.gameObject.activeInHierarchy)
                        Wake(b);
                    else if (b.on)
                    {
                        // Deactivating only clears the flag and drops the coroutines. OnDisable is
                        // never sent, here or at scene unload, where Unity sends it.
                        b.on = false;
                        routines.RemoveAll(r => r.owner == b);
                    }
                }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.on || building)
                return;
            b.on = true;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        internal static void Later(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, clock + delay));

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            // Any yield other than WaitForSeconds, a nested routine included, resumes with no
            // wait. A routine started during Start or Update also resumes again in that same
            // frame. Unity waits for nested routines and resumes yield null in the next frame.
            routines.Add((owner, routine, clock + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        static MonoBehaviour[] Live() => components.OfType<MonoBehaviour>().Where(b => b.on).ToArray();

        static void Send(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            try
            {
                // The return value is dropped, so a Start written as an IEnumerator never runs its
                // body. Unity runs such a Start as a coroutine.
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
