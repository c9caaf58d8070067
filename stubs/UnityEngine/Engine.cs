// Stand-in for the Unity engine: the frame loop, time, input, levels and prefs that the game's scripts use,
// and the host's part (Engine: Frame, Reset, Levels) that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new();
        internal static readonly HashSet<MonoBehaviour> awoken = new(), started = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new();
        static int frame;
        internal static string level;

        // The levels that Application.LoadLevel can load, each built by the host.
        public static readonly Dictionary<string, Action> Levels = new(StringComparer.OrdinalIgnoreCase);

        public static void Reset()
        {
            scene.Clear();
            awoken.Clear();
            started.Clear();
            routines.Clear();
            Levels.Clear();
            level = Application.loadedLevelName = null;
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.mousePosition = default;
            Input.pressed = new bool[3];
            Input.down = new bool[3];
        }

        // One frame: Start where due, Update, coroutines, then destroyed objects leave and a level asked for replaces the scene.
        public static void Frame(float seconds)
        {
            frame++;
            (Input.down, Input.pressed) = (Input.pressed, new bool[3]);
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours)
                if (Live(behaviour) && started.Add(behaviour) && behaviour.Call("Start") is IEnumerator start) behaviour.StartCoroutine(start);
            foreach (var behaviour in behaviours)
                if (Live(behaviour) && started.Contains(behaviour)) behaviour.Call("Update");
            foreach (var waiting in routines.ToList())
                if (frame > waiting.frame && Time.time >= waiting.at && routines.Remove(waiting)) Schedule(waiting.owner, waiting.routine);
            scene.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            if (level == null) return;
            scene.Clear();
            routines.Clear();
            (Application.loadedLevelName, level) = (level, null);
            Levels[Application.loadedLevelName]();
        }

        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeSelf;

        // Runs a coroutine to its next yield and keeps it until what it waits for has passed.
        internal static void Schedule(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), frame));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool[] pressed = new bool[3], down = new bool[3];
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => down[button];

        // The host's click: the button reads as down during the next frame.
        public static void PressMouseButton(int button) => pressed[button] = true;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    // Kept in PlayerPrefs.txt in the working folder, one key=value a line, so that a later launch finds them.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new();

        public static int GetInt(string key) => Load().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() => File.Delete(FileName);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name)
        {
            var registered = Engine.Levels.Keys.FirstOrDefault(key => Engine.Levels.Comparer.Equals(key, name));
            if (registered == null) Debug.Log($"Level '{name}' (-1) couldn't be loaded because it has not been added to the build settings.");
            else Engine.level = registered;
        }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }
}
