// A plain stand-in for the Unity engine (not Unity): the frame loop, scenes, time, input, PlayerPrefs
// and the application calls. A host registers scenes, holds keys and runs frames.
using System.Collections;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Frame = 0.02f;

        internal class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public float repeat;
            public Action act;
        }

        public static readonly List<GameObject> objects = new();
        public static List<(string name, Action build)> scenes = new();
        public static bool quit;
        internal static int level, next = -1;
        internal static double time;
        internal static List<Timer> timers = new();
        static List<(IEnumerator routine, double due)> routines = new();

        // Builds the scene through the host's builder and starts its scripts.
        public static void Load(int index)
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            timers.Clear();
            routines.Clear();
            level = index;
            scenes[index].build();
            Each("Start");
        }

        // The turn about y, in degrees, of where the rotation faces.
        public static float Yaw(Quaternion rotation)
        {
            var forward = rotation * new Vector3(0, 0, 1);
            return MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
        }

        internal static void Later(float delay, Action act) => timers.Add(new Timer { due = time + delay, act = act });

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.transform.children.ToList()) Remove(c.gameObject);
        }

        // Runs a coroutine up to its next yield; a WaitForSeconds resumes it that much scaled time later.
        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, time + (routine.Current is WaitForSeconds w ? w.seconds : Frame)));
        }

        static void Each(string method)
        {
            foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                // Start once for each behaviour not yet started; the others only after it.
                if (!b.gameObject.activeInHierarchy || !b.enabled || b.started != (method != "Start")) continue;
                b.started = true;
                b.Call(method);
            }
        }

        // One frame of 0.02 s: scripts first, then what is due, then clips and sounds; a loaded level comes last.
        public static void RunFrame()
        {
            float dt = Time.deltaTime;
            Each("Start");
            if (Time.timeScale > 0) Each("FixedUpdate");
            Each("Update");
            time += dt;
            foreach (var t in timers.Where(t => t.due <= time + 1e-6).ToList())
            {
                if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
                t.act();
            }
            foreach (var r in routines.Where(r => r.due <= time + 1e-6).ToList())
            {
                routines.Remove(r);
                Step(r.routine);
            }
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
            {
                o.GetComponent<Animation>()?.Tick(dt);
                o.GetComponent<AudioSource>()?.Tick(Frame);
            }
            Input.down.Clear();
            if (next >= 0) { Load(next); next = -1; }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.Frame * timeScale;
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space, Escape }

    public static class Input
    {
        // down holds the keys pressed this frame; each frame's end clears it.
        public static readonly HashSet<KeyCode> held = new(), down = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    // Kept in a text file of key=value lines, at the path in PLAYERPREFS (default PlayerPrefs.txt).
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => Values.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Engine.level;
        public static void LoadLevel(int index) => Engine.next = index;
        public static void LoadLevel(string name) => Engine.next = Engine.scenes.FindIndex(s => s.name == name);
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public enum AndroidActivityIndicatorStyle { InversedLarge }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("Handheld: indicator style " + style);
        public static void StartActivityIndicator() => Console.WriteLine("Handheld: activity indicator started");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
