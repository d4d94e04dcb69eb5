// A stand-in for the Unity engine, not its code: the frame loop, scenes, time, input and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The host's side: the start registers the scene builders, holds keys and steps frames.
    public static class Engine
    {
        internal const float FrameTime = 0.02f;
        public static Action[] Scenes = { };
        public static readonly HashSet<KeyCode> Held = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> behaviours = new();
        internal static readonly List<(Object obj, double at)> doomed = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> routines = new();
        internal static HashSet<KeyCode> now = new(), before = new();
        internal static bool hold;
        internal static int? pending;
        internal static int scene;
        internal static double time, realtime;
        static long frame;

        public static IEnumerable<GameObject> Objects => objects;

        public static void Frame()
        {
            if (pending is int index)
            {
                pending = null;
                Load(index);
            }
            (before, now) = (now, new HashSet<KeyCode>(Held));
            for (var due = Due(); due.Length > 0; due = Due())
                foreach (var b in due) { b.started = true; b.Call("Start"); }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            foreach (var c in routines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.ready())
                {
                    routines.Remove(c);
                    Run(c.owner, c.routine);
                }
            }
            foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                Object.Destroy(d.obj);
            }
            time += FrameTime * Time.timeScale;
            realtime += FrameTime;
            frame++;
        }

        static MonoBehaviour[] Due() => behaviours.Where(b => b.on && !b.started).ToArray();

        static void Each(string message)
        {
            foreach (var b in behaviours.ToList())
                if (b.on && b.started && b.enabled) b.Call(message);
        }

        // The old scene is disabled and destroyed, the builder makes the new one, and only then is it awakened.
        static void Load(int index)
        {
            foreach (var g in objects.ToList()) { g.active = false; g.RefreshSelf(); }
            while (objects.Count > 0) Object.Destroy(objects[0]);
            routines.Clear();
            doomed.Clear();
            scene = index;
            hold = true;
            Scenes[index]();
            hold = false;
            foreach (var g in objects.ToList()) g.RefreshSelf();
        }

        // Runs the routine to its next yield, and keeps it with the condition that resumes it.
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            long f = frame;
            double t = time, r = realtime;
            Func<bool> ready = routine.Current switch
            {
                WaitForSeconds w => () => time >= t + w.seconds - 1e-6,
                WaitForSecondsRealtime w => () => realtime >= r + w.seconds - 1e-6,
                _ => () => frame > f,
            };
            routines.Add((owner, routine, ready));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public enum KeyCode { None, Space, A, D, E, I, S, W, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.now.Contains(key) && !Engine.before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.now.Contains(key) && Engine.before.Contains(key);

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => Engine.now.Contains(key) || Engine.now.Contains(arrow) ? 1 : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}
