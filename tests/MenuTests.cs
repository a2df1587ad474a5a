/*
 * These tests drive the example by feeding Host.Run commands (send, wait, tap, key, touch) and
 * then check object positions, visibility, PlayerPrefs and the printed output. Each test starts
 * from the base class's fresh menu. Some tests set Preferences and call Host.Setup again to act as
 * a later visit. The last test launches the example as a separate dotnet process several times
 * against one prefs file.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    /// <summary>
    /// These are the menu's three buttons, which an open dialog hides.
    /// </summary>
    static readonly string[] MenuButtons = { "play", "reset", "moreGames" };

    // An open dialog stands at x 0.2 with the menu's buttons hidden; a closed one at x -10 with them shown.
    static void AssertDialog(string dialog, bool open)
    {
        Assert.Equal(open ? 0.2f : -10f, Pos(dialog).x);
        Assert.All(MenuButtons, b => Assert.Equal(!open, Shown(b)));
    }

    [Fact]
    public void OpeningTheMenu_CountsTheVisit_AndAsksForARatingOnStoredCountsThreeSixNine()
    {
        // The output of the constructor's Setup call shows the menu's first ad calls.
        Assert.Contains("interstitial 0", opened);
        Assert.Contains("banner hidden", opened);
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
        // Wiped prefs hold a visit count of 0, so the first visit stores 1.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("rateUs"), PlayerPrefs.GetInt("score")));
        // At a stored count of 0, no dialog slides in even after 1.2 s.
        Run("wait 1.2");
        AssertDialog("rateUsDialog", false);

        // Count 3 is a first prompt and count 6 a repeat one; closing with "Now" or "Later" covers
        // both answers.
        foreach (var (count, close) in new[] { (3, "Now"), (6, "Later") })
        {
            Preferences.Instance.RateUs = count;
            Capture(Host.Setup);
            Run("wait 1.2");
            Assert.Equal(count + 1, PlayerPrefs.GetInt("rateUs"));
            AssertDialog("rateUsDialog", true);
            var output = Run("send MainMenu " + close, "wait 1.2");
            // Only "Now" opens an https address, and both answers slide the dialog back out.
            Assert.Equal(close == "Now", output.Contains("Application.OpenURL: https://"));
            AssertDialog("rateUsDialog", false);
        }
    }

    [Fact]
    public void Play_HidesTheCreature_AndSlidesToTheSelectionScreen()
    {
        Run("send MainMenu Play", "wait 1.1");
        Assert.False(Shown("Player"));
        Assert.Equal((-10f, 0f), (Pos("MainMenu").x, Pos("SelectionScreen").x));
    }

    [Fact]
    public void LevelSelection_OpensLevelsUpToTheUnlockCount_AndLoadsTheChosenOne()
    {
        Preferences.Instance.LevelUnlock = 3;
        Capture(Host.Setup);
        for (int n = 1; n <= 8; n++)
        {
            // With an unlock count of 3, levels 4 to 8 get an empty message name, so tapping them
            // does nothing, and they show their lock overlay.
            Assert.Equal(n <= 3 ? "Level" + n : "", Obj(n.ToString()).GetComponent<tk2dButton>().messageNameTU);
            Assert.Equal(n > 3, Shown("lock" + n));
        }
        Run("send MainMenu Play", "wait 1.1", "send SelectionScreen BackMainMenu", "wait 1.1");
        Assert.Equal((10f, 0f), (Pos("SelectionScreen").x, Pos("MainMenu").x));
        Assert.True(Shown("Player"));

        Run("tap 4");
        // The locked level 4 leaves scene 0 loaded and the stored level at 1.
        Assert.Equal((0, 1), (Application.loadedLevel, PlayerPrefs.GetInt("level")));
        Assert.Contains("activity indicator started", Run("tap 3"));
        // The unlocked level 3 loads scene 1 and stores 3.
        Assert.Equal((1, 3), (Application.loadedLevel, PlayerPrefs.GetInt("level")));
    }

    [Fact]
    public void Reset_WipesProgressOnYes_AndKeepsItOnNo()
    {
        Preferences.Instance.Level = 3;
        Preferences.Instance.LevelUnlock = 4;
        Run("send MainMenu Reset", "wait 1.1");
        AssertDialog("resetDialog", true);
        Run("send MainMenu No", "wait 1.1");
        AssertDialog("resetDialog", false);
        Assert.Equal((3, 4), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("levelUnlock")));

        // With no wait between the two sends, the dialog needs no time to open before Yes is
        // accepted.
        Run("send MainMenu Reset", "send MainMenu Yes");
        // The reloaded menu counts its own visit.
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("levelUnlock"), PlayerPrefs.GetInt("rateUs")));
        // After the reset only level 1 stays open, so level 2 has lost its message name again.
        Assert.Equal("", Obj("2").GetComponent<tk2dButton>().messageNameTU);
    }

    [Fact]
    public void Escape_AsksToExitOnlyFromTheMainMenu()
    {
        Run("key Escape 1", "wait 1.1");
        AssertDialog("exitDialog", true);
        Run("send MainMenu NoExit", "wait 1.1");
        AssertDialog("exitDialog", false);

        Run("send MainMenu Play", "wait 1.1", "key Escape 1", "wait 1.1");
        // From the selection screen, Escape leaves the exit dialog off-screen at -10.
        Assert.Equal(-10, Pos("exitDialog").x);
        Assert.Contains("Application.Quit", Run("send MainMenu YesExit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MoreGames_OpensTheAdServicesAddress()
    {
        Assert.Contains("Application.OpenURL: " + ConsoliAds.Instance.MoreFunURL(), Run("send MainMenu MoreGames"));
    }

    [Fact]
    public void Creature_PlaysItsRoutineEveryTwentySeconds_RoaringOnAttack_AndStopsWhileHidden()
    {
        var seen = new List<string>();
        // 500 steps of 0.02 s cover 10 s of play time.
        for (int i = 0; i < 500; i++)
        {
            var clip = Clip("Player");
            // An Attack clip already recorded on an earlier step means the roar should be playing
            // by now.
            if (clip == "Attack" && seen[^1] == "Attack") Assert.Equal(("roar", true), (Sound("Player").clip.name, Sound("Player").isPlaying));
            if (clip == "Idle") Assert.False(Sound("Player").isPlaying);
            // The roar of Wake UP plays through once and is over halfway into Eating.
            if (i == 75) Assert.Equal(("Eating", false), (clip, Sound("Player").isPlaying));
            if (clip != null && (seen.Count == 0 || seen[^1] != clip)) seen.Add(clip);
            Run("wait 0.02");
        }
        // One full routine fits into the first 10 s and ends back in Sleep, after which no clip
        // plays.
        Assert.Equal(new[] { "Sleep", "Wake UP", "Eating", "Start Idle", "Attack", "Fight Idle", "Fight Idle01", "Idle", "Lie Down", "Sleep" }, seen);
        Assert.Null(Clip("Player"));

        // Hidden at 10 s and shown again at 12.2 s: the routine restarts then and at 32.2 s, not at 20 s.
        Run("send MainMenu Play", "wait 1.1", "send SelectionScreen BackMainMenu", "wait 1.1");
        // Showing the creature again starts Wake UP at once.
        Assert.Equal("Wake UP", Clip("Player"));
        Run("wait 10");
        // At 22.2 s nothing plays, because the timer restarted when the creature was shown.
        Assert.Null(Clip("Player"));
        Run("wait 10");
        Assert.Equal("Wake UP", Clip("Player"));
    }

    [Fact]
    public void Progress_SurvivesARestartOfTheExample()
    {
        var prefs = Path.GetTempFileName();
        string Example(string input)
        {
            // The Host assembly runs as its own process and reads commands from stdin until that
            // stream is closed.
            var start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["PLAYERPREFS"] = prefs;
            using var p = Process.Start(start);
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            return p.StandardOutput.ReadToEnd();
        }
        var touches = string.Concat(Enumerable.Range(1, 9).Select(i => $"touch prop{i}\n")) + string.Concat(Enumerable.Range(1, 36).Select(i => $"touch animal{i}\n"));
        // The first run plays level 1, touches every prop and animal, and exits.
        Example("tap 1\nsend SceneUI closeButton\nwait 2.2\n" + touches + "wait 1.1\n");
        // A fresh process reads the stored level, the unlock count and two counted menu visits
        // back from the shared file.
        Assert.Contains("Level 1, Score 0, RateUs 2, LevelUnlock 2", Example("prefs\n"));
        Assert.Contains("lock2: inactive", Example("show lock2\n"));
        File.Delete(prefs);
    }
}
