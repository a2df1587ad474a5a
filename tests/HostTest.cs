using UnityEngine;
using Xunit;

// The engine stand-in is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh menu with wiped PlayerPrefs, as a first run of the example would.
public abstract class HostTest
{
    protected readonly string opened;

    protected HostTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        Preferences.Instance.Reset();
        opened = Capture(Host.Setup);
    }

    protected static string Capture(Action act)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { act(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    // Runs the example's commands and returns what they printed.
    protected static string Run(params string[] lines) => Capture(() => { foreach (var l in lines) Host.Run(l); });

    protected static GameObject Obj(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    protected static Vector3 Pos(string name) => Obj(name).transform.position;
    protected static bool Shown(string name) => Obj(name).activeInHierarchy;
    protected static string Clip(string name) => Obj(name).GetComponent<Animation>().playing;
    protected static AudioSource Sound(string name) => Obj(name).GetComponent<AudioSource>();

    // Plays the level from the selection screen with the given unlock count, and closes the help screen.
    protected static void StartGame(int level, int unlock = 1, bool close = true)
    {
        Preferences.Instance.LevelUnlock = unlock;
        Capture(Host.Setup);
        Run("tap " + level);
        if (close) Run("send SceneUI closeButton");
    }
}
