// The example host: registers the menu and game scenes, loads the menu and runs the typed commands,
// one a line, until the input ends or the game quits.
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Resets what a previous run may have left (registered scenes, the quit flag, held keys) and
    /// loads scene 0, the menu, since it is listed first.
    /// </summary>
    public static void Setup()
    {
        Engine.scenes = new() { ("Menu", Scenes.Menu), ("Game", Scenes.Game) };
        Engine.quit = false;
        Input.held.Clear();
        Engine.Load(0);
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds inactive objects, so show can report a hidden
    /// dialog; with duplicate names the first one built wins.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    static void Frames(int count)
    {
        // Runs at least one frame even for a count of 0 or less, and stops early once a frame sets
        // quit.
        for (int i = 0; i < Math.Max(1, count) && !Engine.quit; i++) Engine.RunFrame();
    }

    // Runs one command, then at least one frame (a held key or stick runs its own frames).
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // For send, the object name is every word between the command and the last word, which is
        // the message: "send SceneUI closeButton" targets SceneUI with closeButton. Otherwise the
        // name is all words after the command, so "show Please Wait" looks up "Please Wait".
        var name = w[0] == "send" && w.Length > 2 ? string.Join(' ', w[1..^1]) : string.Join(' ', w.Skip(1));
        var target = Named(name);
        // Every command but key and stick ends by running frames. wait sets them to seconds /
        // 0.02, rounded, so wait 1.1 runs 55 frames, and a wait shorter than a frame still runs
        // one.
        int frames = 1;
        // An empty name means the command had no argument, which is reported as not a command
        // rather than as a missing object.
        if (w[0] is "send" or "tap" or "touch" or "show" && target == null)
            Console.WriteLine(name == "" ? "not a command: " + line : "no object named " + name);
        else if (w[0] == "send" && w.Length > 2) target.SendMessage(w[^1]);
        else if (w[0] == "tap") Press(target);
        else if (w[0] == "touch") Touch(target);
        else if (w[0] == "show") Show(target);
        else if (line == "prefs")
        {
            var p = Preferences.Instance;
            Console.WriteLine($"Level {p.Level}, Score {p.Score}, RateUs {p.RateUs}, LevelUnlock {p.LevelUnlock}");
        }
        else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], out var seconds))
            frames = (int)Math.Round(seconds / Engine.Frame);
        else if (w[0] == "key" && w.Length == 3 && Enum.TryParse<KeyCode>(w[1], out var key) && int.TryParse(w[2], out frames))
        {
            // The key is held for the whole count but counts as pressed only in the first frame,
            // since each RunFrame clears Input.down at its end.
            Input.held.Add(key);
            Input.down.Add(key);
            Frames(frames);
            // The key is released after its frames, and the return skips the extra frame at the
            // end of Run.
            Input.held.Remove(key);
            return;
        }
        else if (w[0] == "stick" && w.Length == 4 && float.TryParse(w[1], out var x) && float.TryParse(w[2], out var y) && int.TryParse(w[3], out frames))
        {
            // The first joystick among the objects is used; the menu has none, so there stick only
            // runs frames.
            var stick = Engine.objects.Select(o => o.GetComponent<JoystickCircle>()).FirstOrDefault(j => j != null);
            stick?.Push(x, y);
            Frames(frames);
            // The stick is recentred so the push lasts just for the given frames.
            stick?.Push(0, 0);
            return;
        }
        else Console.WriteLine("not a command: " + line);
        Frames(frames);
    }

    static void Press(GameObject o)
    {
        if (o.GetComponent<tk2dButton>() is tk2dButton button) button.Press();
        else Console.WriteLine(o.name + " has no button");
    }

    // The player meets the object: triggers on both sides where its collider is a trigger, else collisions.
    static void Touch(GameObject other)
    {
        var player = GameObject.Find("Player");
        var collider = other.GetComponent<Collider>();
        // A missing or disabled collider gets no message at all.
        if (collider == null || !collider.enabled) Console.WriteLine(other.name + " has no enabled collider");
        else if (collider.isTrigger)
        {
            // Each side gets the other's collider; the player's is its first Collider component,
            // its CharacterController in the game scene.
            other.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            player.SendMessage("OnTriggerEnter", collider);
        }
        else
        {
            // A collider that is not a trigger gets OnCollisionEnter on both sides, each Collision
            // naming the other object.
            other.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
            player.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
        }
    }

    static void Show(GameObject o)
    {
        var t = o.transform;
        var sound = o.GetComponent<AudioSource>();
        // Each "-" marks something absent: no Animation or no clip playing, no sound playing, or
        // no text mesh.
        Console.WriteLine($"{o.name}: {(o.activeInHierarchy ? "active" : "inactive")}, tag {o.tag}, position {t.position}, "
            + $"turned {Engine.Yaw(t.rotation):0.0} degrees, clip {o.GetComponent<Animation>()?.playing ?? "-"}, "
            + $"sound {(sound != null && sound.isPlaying ? sound.clip.name + " at pitch " + sound.pitch : "-")}, text {o.GetComponent<tk2dTextMesh>()?.text ?? "-"}");
    }

    public static void Main()
    {
        Setup();
        string line;
        // Reading stops when the input ends or a frame sets Engine.quit; blank lines run no frame.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (line.Trim() != "") Run(line.Trim());
    }
}
