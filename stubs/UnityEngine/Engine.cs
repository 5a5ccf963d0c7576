// Stand-in for the Unity engine: levels, input and the frame loop, with its own small driver (Engine).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Application
    {
        internal static int pendingLevel = -1;

        public static int loadedLevel { get; internal set; } = -1;

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => pendingLevel = index;
        /// <summary>
        /// An unknown name gives index -1 here, which loads nothing and reports nothing; Unity logs
        /// an error for a level that is not in the build.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(Engine.levels.FindIndex(level => level.name == name));
    }

    public static class Input
    {
        static readonly ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
        static readonly List<string> lines = new List<string>();
        static TextReader console;

        // True for the one frame after a console line holding that name was read.
        public static bool GetKeyDown(string name)
        {
            if (console != Console.In)
            {
                var reader = console = Console.In;
                new Thread(() =>
                {
                    for (string line; (line = reader.ReadLine()) != null;) typed.Enqueue(line);
                }) { IsBackground = true }.Start();
            }
            // Unity makes this true in the frame a key goes down. Here it is true when any console
            // line read for this frame contains the name as a substring, so one line can press
            // several keys.
            return lines.Exists(line => line.Contains(name));
        }

        internal static void NextFrame()
        {
            lines.Clear();
            while (typed.TryDequeue(out var line)) lines.Add(line);
        }
    }

    // The driver: the levels in build order, one frame, and a real-time run.
    public static class Engine
    {
        public static readonly List<(string name, Action build)> levels = new List<(string name, Action build)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroying = new List<(Object obj, float time)>();
        internal static float time;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step()
        {
            Input.NextFrame();
            AwakePending();
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            // FixedUpdate runs exactly once per frame here, just before physics; Unity may run it
            // zero or several times a frame to keep a fixed timestep.
            foreach (var script in Scripts()) Send(script, "FixedUpdate");
            Physics2D.Step();
            foreach (var script in Scripts()) Send(script, "Update");

            time += Time.deltaTime;
            var due = destroying.FindAll(d => d.time <= time);
            destroying.RemoveAll(d => d.time <= time);
            due.ForEach(d => Remove(d.obj));
            if (Application.pendingLevel >= 0) Load();
        }

        public static void Run(Action afterFrame)
        {
            var clock = Stopwatch.StartNew();
            for (long frame = 1; ; frame++)
            {
                Step();
                afterFrame();
                var wait = frame * 20 - clock.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }
        }

        static void Load()
        {
            objects.ToList().ForEach(Remove);
            destroying.Clear();
            Physics2D.ignored.Clear();
            Physics2D.touching.Clear();
            Application.loadedLevel = Application.pendingLevel;
            Application.pendingLevel = -1;
            levels[Application.loadedLevel].build();
            AwakePending();
        }

        static void Remove(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
            if (obj is not GameObject o) return;
            objects.Remove(o);
            o.components.ForEach(c => c.destroyed = true);
            objects.FindAll(child => ReferenceEquals(child.transform.parent, o.transform)).ForEach(Remove);
        }

        // Awake goes once to every component, enabled or not, when its object is first active.
        internal static void AwakePending()
        {
            foreach (var component in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        // The enabled scripts of active objects, each checked again when its turn comes.
        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled && s && s.gameObject.activeInHierarchy);

        internal static void SendToScripts(GameObject o, string message, object argument)
        {
            foreach (var script in o.GetComponents<MonoBehaviour>()) Send(script, message, argument);
        }

        static void Send(Component component, string message, params object[] arguments)
        {
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
