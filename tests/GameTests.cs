/*
 * Plays the game scene through the host's commands and checks its rules: spawning under the help
 * screen, the wake intro, walking and running, scoring, the 60-second countdown, level unlocks,
 * pausing and prop reactions. Each test starts a level with StartGame, then moves time on with
 * wait, key, stick, send and touch commands at 0.02 s a frame. It then reads positions, playing
 * clips, sounds, text meshes and Preferences. Many timings are asserted just before and just after
 * a threshold, which pins it within a few frames.
 */
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
    /// <summary>
    /// The nine props and 36 of the 40 animals. At the per-object points Scoring shows (43 for
    /// prop3, 120 for prop9, 149 an animal) and the scene's 660 for all props, that is 660 + 36 ×
    /// 149 = 6024 points.
    /// </summary>
    static readonly string[] AllTouches = Enumerable.Range(1, 9).Select(i => "touch prop" + i).Concat(Enumerable.Range(1, 36).Select(i => "touch animal" + i)).ToArray();

    [Fact]
    public void GameStart_SpawnsForTheLevel_UnderTheHelpScreen_WithTheUnlockDialogOnlyOnTheHighestLevelBelowEight()
    {
        // Each case is (level, unlocked level, dialog expected): the unlock dialog shows only when
        // the level is the highest unlocked, as in (3, 3), and never on level 8.
        foreach (var (level, unlock, dialog) in new[] { (8, 8, false), (2, 3, false), (3, 3, true) })
        {
            StartGame(level, unlock, close: false);
            // Spawn n is at x 100 × (n - 1), so level 3 starts at (200, 1, 0) with time stopped
            // under the help screen.
            Assert.Equal(new Vector3(100 * (level - 1), 1, 0), Pos("Player"));
            Assert.Equal((0f, 0), (Time.timeScale, Preferences.Instance.Score));
            Assert.False(Shown("Game UI") || Shown("Please Wait"));
            Assert.Equal(dialog, Shown("unlockDialog"));
        }
        // Closing the help screen lets time run again and moves both the help screen and the
        // unlock dialog to x -10 within 1.1 s.
        Run("send SceneUI closeButton", "wait 1.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((-10f, -10f), (Pos("HelpScreen").x, Pos("unlockDialog").x));
        Assert.True(Shown("Game UI"));
    }

    [Fact]
    public void WakeIntro_PlaysAfterOneSecond_ThenShowsTheControls()
    {
        StartGame(1);
        Assert.All(new[] { "Joystick", "GUI", "pauseButton", "attackButton" }, c => Assert.False(Shown(c)));
        // The intro switches between 0.9 and 1.1 s: Sleeping before, Wake Up with the roar after.
        Run("wait 0.9");
        Assert.Equal("Sleeping", Clip("Wake"));
        Run("wait 0.2");
        Assert.Equal("Wake Up", Clip("Wake"));
        Assert.True(Sound("Wake Camera").isPlaying);
        Assert.False(Shown("Joystick") || Shown("GUI"));
        // The controls appear a second later, and the wake camera is hidden by then.
        Run("wait 1");
        Assert.True(Shown("Joystick") && Shown("GUI"));
        Assert.False(Shown("Wake Camera"));
    }

    [Fact]
    public void Movement_WalksByKeyOrStick_TurnsGradually_AndFallsToTheGround()
    {
        StartGame(1);
        Assert.False(Shown("Main Camera"));
        // Walking in the air falls as standing does: gravity once a tick, from y 1.
        Run("key UpArrow 5");
        Assert.Equal(1 - 0.008 * 21, Pos("Player").y, 3);
        Run("wait 2.2");
        Assert.Equal((0f, "Horse_Idle"), (Pos("Player").y, Clip("Player")));
        Run("key UpArrow 50");
        // 50 frames are one second, so walking covers 3 units a second.
        Assert.Equal(3, Pos("Player").z, 2);
        Assert.Equal(("Horse_Walk", "walk", 0.6f), (Clip("Player"), Sound("Player").clip.name, Sound("Player").pitch));
        Assert.True(Shown("Main Camera"));
        // A pure back pull of the stick leaves the player in place, while one with a small
        // sideways part walks it back 1.5 in a second.
        Run("stick 0 -0.9 10");
        Assert.Equal(3, Pos("Player").z, 2);
        Run("stick 0.1 -0.9 50");
        Assert.Equal(1.5, Pos("Player").z, 2);
        Run("stick 0.9 0 10");
        // Ten frames of a right push turn the player only 5 to 7 degrees, not straight to 90.
        Assert.InRange(Engine.Yaw(Obj("Player").transform.rotation), 5, 7);
        Assert.True(Pos("Player").x > 0);
    }

    [Fact]
    public void Running_GoesAtSevenAndAHalf_WithOneRunModeAtATime_AndStopsWhenTheAnimalDies()
    {
        StartGame(1);
        Run("wait 3");
        // The two sends run a frame each, and wait 0.96 runs 48 more: 50 frames, one second, for
        // 7.5 units.
        Run("send Player RunFastDown", "send Player ButtonADown", "wait 0.96");
        Assert.Equal(7.5, Pos("Player").z, 2);
        Assert.Equal(("Horse_Run", "run", 2.2f), (Clip("Player"), Sound("Player").clip.name, Sound("Player").pitch));
        // After the run buttons are released, holding Space for 10 frames gives the run sound at
        // pitch 1.2 instead of 2.2.
        Run("send Player RunFastUp", "send Player ButtonAUp", "wait 1.2", "key Space 10");
        Assert.Equal(("run", 1.2f), (Sound("Player").clip.name, Sound("Player").pitch));
        // Sent straight to the object, this runs no frame.
        Obj("Player").SendMessage("AnimalDied", true);
        var z = Pos("Player").z;
        // After the animal has died, neither the up key nor the run button moves the player.
        Run("key UpArrow 10", "send Player RunFastDown", "wait 0.2");
        Assert.Equal(z, Pos("Player").z);
    }

    [Fact]
    public void Scoring_AwardsEachPropOnce_ShowsItsPoints_AndKillsAnimals()
    {
        StartGame(1);
        Run("touch prop3");
        // The first touch of prop3 scores 43, shows it in both texts, clears the prop's tag and
        // moves Points to the prop's x, 3 × 3.
        Assert.Equal(("43", "43", "Untagged"), (Obj("Score").GetComponent<tk2dTextMesh>().text, Obj("Points").GetComponent<tk2dTextMesh>().text, Obj("prop3").tag));
        Assert.Equal(3 * 3, Pos("Points").x);
        // A second touch after 2.1 s scores nothing, though the prop's sound still plays.
        Run("wait 2.1", "touch prop3");
        Assert.Equal(43, Preferences.Instance.Score);
        Assert.True(Sound("prop3").isPlaying);

        Run("touch prop9", "wait 1.9");
        // prop9 is worth 163 - 43 = 120, and Points goes to its Pivot at (28, 10), rising to y 2
        // within 1.9 s and back to -1 after 1.2 s more.
        Assert.Equal((28f, 10f), (Pos("Points").x, Pos("Points").z));
        Assert.Equal(2, Pos("Points").y, 2);
        Assert.Equal(163, Preferences.Instance.Score);
        Run("wait 1.2");
        Assert.Equal(-1, Pos("Points").y);

        Run("touch animal1");
        // An animal adds 149, giving 163 + 149 = 312, plays death, is retagged died and shows its
        // points at its own position.
        Assert.Equal((312, "death", "died"), (Preferences.Instance.Score, Clip("animal1"), Obj("animal1").tag));
        Assert.Equal(("149", Pos("animal1").x, Pos("animal1").z), (Obj("Points").GetComponent<tk2dTextMesh>().text, Pos("Points").x, Pos("Points").z));
        Assert.True(Sound("animal1").isPlaying);
        // The dead animal is removed between 3.9 and 4.0 s after the touch.
        Run("wait 3.9");
        Assert.NotNull(Obj("animal1"));
        Run("wait 0.1");
        Assert.Null(Obj("animal1"));
    }

    [Fact]
    public void Countdown_RunsSixtySeconds_ThenGameOver_WithRetryAndMainMenu()
    {
        StartGame(1);
        Run("wait 2");
        // After 2 s the countdown reads 59; 59 s later it reads 0.
        Assert.Equal("59", Obj("Timer").GetComponent<tk2dTextMesh>().text);
        Run("wait 59");
        Assert.Equal("0", Obj("Timer").GetComponent<tk2dTextMesh>().text);
        Run("wait 1");
        // One second past zero the player's source plays the game-over clip, and the up key no
        // longer moves it.
        Assert.Equal(("gameOver", true), (Sound("Player").clip.name, Sound("Player").isPlaying));
        var z = Pos("Player").z;
        Run("key UpArrow 10");
        Assert.Equal(z, Pos("Player").z);
        // Two seconds later audio is paused; 1.1 s after that the game-over dialog is at x 0 with
        // time stopped.
        Run("wait 2");
        Assert.True(AudioListener.pause);
        Run("wait 1.1");
        Assert.Equal((0f, 0f), (Pos("gameOverDialog").x, Time.timeScale));

        // Retry reloads scene 1 with a full 60-second timer; MainMenu loads scene 0.
        Run("send SceneUI Retry");
        Assert.Equal(("60", 1), (Obj("Timer").GetComponent<tk2dTextMesh>().text, Application.loadedLevel));
        Run("send SceneUI MainMenu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LevelFinish_UnlocksExactlyOneLevel_AndNextPlaysIt()
    {
        StartGame(1);
        Run(AllTouches);
        Run("wait 1.1");
        // Finishing level 1 raises LevelUnlock from 1 to 2, and a second later it is still 2, not
        // 3.
        Assert.Equal((0f, 0f, 2), (Pos("levelFinishDialog").x, Time.timeScale, Preferences.Instance.LevelUnlock));
        Run("wait 1");
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
        Run("send SceneUI Next");
        Assert.Equal(2, Preferences.Instance.Level);
        // Next plays level 2, whose spawn is at x 100.
        Assert.Equal(new Vector3(100, 1, 0), Pos("Player"));
    }

    [Fact]
    public void LevelEight_CompletesTheGameWhenTimeIsOut()
    {
        StartGame(8, 8);
        Run(AllTouches);
        // On level 8 the time running out shows the complete dialog instead of game over, and
        // LevelUnlock stays 8.
        Run("wait 63");
        Assert.Equal((0f, -10f), (Pos("gameCompleteDialog").x, Pos("gameOverDialog").x));
        Assert.Equal(8, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void Pause_ShowsAnAd_FreezesTime_AndResumeLetsItRun()
    {
        StartGame(1);
        // One frame of Escape prints an interstitial request numbered 2 and pauses audio; within
        // 1.1 s the pause dialog is at x 0 with time stopped.
        Assert.Contains("interstitial 2", Run("key Escape 1"));
        Assert.True(AudioListener.pause);
        Run("wait 1.1");
        Assert.Equal((0f, 0f), (Pos("pauseDialog").x, Time.timeScale));
        Run("send SceneUI Resume", "wait 1.1");
        Assert.Equal((-10f, 1f, false), (Pos("pauseDialog").x, Time.timeScale, AudioListener.pause));
    }

    [Fact]
    public void Props_AnimateOnce_AndTheElephantTrumpetsWithoutRestarting()
    {
        StartGame(1);
        // A touch shakes the statue once, plays its bell and switches off its collider.
        Run("touch Statue");
        Assert.Equal(("Shake", true, false), (Clip("Statue"), Sound("Statue").isPlaying, Obj("Statue").GetComponent<SphereCollider>().enabled));
        // After 1.1 s the one-second clip has ended, and a second touch is refused for lack of an
        // enabled collider.
        Assert.Contains("no enabled collider", Run("wait 1.1", "touch Statue"));
        Assert.Null(Clip("Statue"));

        Run("touch Elephant");
        Assert.Equal(("trumpet", 1f, true), (Sound("Elephant").clip.name, Sound("Elephant").pitch, Sound("Elephant").isPlaying));
        // The first trumpet starts at the first touch, and after 1 + 25 + 1 + 25 frames, 1.04 s,
        // its one-second clip is over. Had the touch at 0.52 s restarted it, it would still play.
        Run("wait 0.5", "touch Elephant", "wait 0.5");
        Assert.False(Sound("Elephant").isPlaying);
    }
}
