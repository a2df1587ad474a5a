// A small replacement for the iTween tweening library: MoveTo and RotateTo over scaled time, eased,
// ending on the target and then sending "oncomplete". Written from the game's calls alone.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    class Tween
    {
        public Hashtable args;
        public float time, elapsed;
        public float[] from;
    }

    static readonly string[] Axes = { "x", "y", "z" };
    readonly Dictionary<string, Tween> tweens = new();

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, "move", args);

    public static void RotateTo(GameObject target, Hashtable args) => Begin(target, "rotate", args);

    // A call identical to one still running is ignored; another of the same kind replaces it.
    static void Begin(GameObject target, string kind, Hashtable args)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        if (tween.tweens.TryGetValue(kind, out var running) && running.args.Count == args.Count
            && args.Keys.Cast<object>().All(k => running.args.ContainsKey(k) && Equals(running.args[k], args[k])))
            return;
        tween.tweens[kind] = new Tween { args = args, time = args["time"] is object t ? Convert.ToSingle(t) : 1, from = tween.Get(kind) };
    }

    // Position, or the turn about y in degrees.
    float[] Get(string kind)
    {
        var p = transform.position;
        // Rotation is read only as the turn about y, so x and z tweens always start from 0 in this
        // stub, unlike iTween, which starts RotateTo from the object's current Euler angles on all
        // three axes.
        return kind == "move" ? new[] { p.x, p.y, p.z } : new[] { 0, Engine.Yaw(transform.rotation), 0 };
    }

    static float Ease(string type, float p) => type switch
    {
        "linear" => p,
        "easeInOutExpo" => p < 0.5f ? MathF.Pow(2, 20 * p - 10) / 2 : (2 - MathF.Pow(2, 10 - 20 * p)) / 2,
        _ => 1 - MathF.Pow(2, -10 * p),
    };

    void Update()
    {
        foreach (var (kind, tw) in tweens.ToList())
        {
            tw.elapsed += Time.deltaTime;
            float p = tw.time > 0 ? tw.elapsed / tw.time : 1;
            bool done = p >= 1 - 1e-4f;
            float eased = Ease(tw.args["easeType"] as string, p);
            var v = Get(kind);
            for (int i = 0; i < 3; i++)
            {
                if (!tw.args.ContainsKey(Axes[i])) continue;
                float to = Convert.ToSingle(tw.args[Axes[i]]);
                v[i] = done ? to : tw.from[i] + (to - tw.from[i]) * eased;
            }
            if (kind == "move") transform.position = new Vector3(v[0], v[1], v[2]);
            else transform.rotation = Quaternion.Euler(v[0], v[1], v[2]);
            if (!done) continue;
            tweens.Remove(kind);
            if (tw.args["oncomplete"] is string message)
                (tw.args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
        }
    }
}
