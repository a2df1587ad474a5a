// The host's part of the two scenes: their objects built in code, with the game's scripts added and
// their fields wired as the editor would. No art: clips and sounds are names.
using UnityEngine;

public static class Scenes
{
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A clip is only a name here, with the stub's default length of one second.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The source gets its clip but is not started, so isPlaying stays false until a script calls
    /// Play.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip)
    {
        var s = go.AddComponent<AudioSource>();
        s.clip = Clip(clip);
        return s;
    }

    public static void Menu()
    {
        // The level screen is built at x 10 and the three menu dialogs at x -10, while MainMenu
        // sits at the origin.
        var selection = Obj("SelectionScreen", 10);
        var mainMenu = Obj("MainMenu");
        mainMenu.AddComponent<MainMenuUI>().selectionScreen = selection;
        foreach (var n in new[] { "play", "reset", "moreGames" }) Obj(n, parent: mainMenu);

        var creature = Obj("Player");
        creature.AddComponent<Animation>();
        creature.AddComponent<AudioSource>();
        creature.AddComponent<MainMenuAnimationToggle>().roarSound = Clip("roar");

        foreach (var n in new[] { "exitDialog", "resetDialog", "rateUsDialog" }) Obj(n, -10);

        var levels = selection.AddComponent<LevelSelection>();
        levels.pleaseWait = Obj("Please Wait");
        levels.mainMenu = mainMenu;
        levels.player = creature;
        // Eight level buttons named 1 to 8 stand at x 1 to 8, each aiming its tk2dButton at the
        // selection screen and holding a child named lock1 to lock8. Their message name stays
        // empty unless a script sets it, and until then tap does nothing.
        for (int i = 1; i <= 8; i++)
        {
            var button = Obj(i.ToString(), i, parent: selection);
            button.AddComponent<tk2dButton>().targetObject = selection;
            Obj("lock" + i, parent: button);
        }
    }

    public static void Game()
    {
        Obj("Main Camera").AddComponent<Camera>();

        // The player is tagged Player and has a CharacterController, which touch uses as the
        // player's collider; the tests find it at a spawn point once a level starts.
        var player = Obj("Player", tag: "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<Animation>();
        player.AddComponent<AudioSource>();
        Obj("backPivot", z: -1, parent: player);
        var control = player.AddComponent<PlayerControll>();
        control.runClip = Clip("run");
        control.walkClip = Clip("walk");
        var score = player.AddComponent<PlayerScore>();
        score.scoreTextMesh = Obj("Score");
        score.scoreTextMesh.AddComponent<tk2dTextMesh>();
        // Points begins one unit below the origin, at y -1, where Scoring expects it again once
        // shown points are done.
        score.pointsMesh = Obj("Points", y: -1);
        score.pointsMesh.AddComponent<tk2dTextMesh>();
        var timer = Obj("Timer");
        // The countdown text starts at 60 seconds.
        timer.AddComponent<tk2dTextMesh>().text = "60";

        foreach (var n in new[] { "Please Wait", "Game UI", "HelpScreen" }) Obj(n);
        var ui = Obj("SceneUI").AddComponent<SceneUI>();
        ui.timerMesh = timer;
        ui.nextUnlockDialog = Obj("unlockDialog");
        ui.gameOverClip = Clip("gameOver");
        // The four game dialogs start at x -10, where the tests treat them as hidden; when shown
        // they sit at x 0.
        foreach (var n in new[] { "pauseDialog", "levelFinishDialog", "gameOverDialog", "gameCompleteDialog" }) Obj(n, -10);

        var spawns = Obj("Spawns").AddComponent<Sponning>();
        // Spawn n sits at (100 × (n - 1), 1, 0), so level 3 puts the player at (200, 1, 0), as
        // GameStart checks.
        for (int i = 0; i < 8; i++) spawns.mySpons.Add(Obj("spawn" + (i + 1), 100 * i, 1).transform);

        var joystick = Obj("Joystick");
        // The player's stick is the scene's only JoystickCircle, which the host's stick command
        // pushes.
        control.joystickCircle = joystick.AddComponent<JoystickCircle>();
        var wake = Obj("Wake");
        var intro = wake.AddComponent<Animation>();
        // Wake loops Sleeping from the first frame; WakeIntro expects Wake Up to replace it about
        // a second in.
        intro["Sleeping"].wrapMode = WrapMode.Loop;
        intro.Play("Sleeping");
        var wakeDeath = wake.AddComponent<WakeDeath>();
        wakeDeath.joystickHandle = joystick;
        wakeDeath.guiWorking = Obj("GUI");
        wakeDeath.cameraWake = Obj("Wake Camera").AddComponent<Camera>();
        // The wake roar's source is on the wake camera, which WakeIntro expects to play it and
        // later be hidden.
        Sound(wakeDeath.cameraWake.gameObject, "wakeRoar");
        wakeDeath.pauseButton = Obj("pauseButton");
        wakeDeath.attackButton = Obj("attackButton");

        // Props _1 to _9 (9 with a "Pivot" child), and animals, 660 + 40 x 149 points in all.
        for (int i = 1; i <= 9; i++)
        {
            // Prop n stands at (3n, 0, 10) with tag _n and a collider that is not a trigger, so
            // touch sends OnCollisionEnter to both sides. prop3 at x 9 is where Scoring expects
            // the Points text.
            var prop = Obj("prop" + i, 3 * i, 0, 10, tag: "_" + i);
            Sound(prop, "prop" + i);
            prop.AddComponent<Collider>();
            // Only prop9 has the Pivot child; at local (1, 1.5, 0) under a prop at (27, 0, 10), it
            // is at world (28, 1.5, 10).
            if (i == 9) Obj("Pivot", 1, 1.5f, parent: prop);
        }
        for (int i = 1; i <= 40; i++)
        {
            // Animal n stands at (3n, 0, 20), all tagged animal, with an Animation for the death
            // clip and a collider that is not a trigger.
            var animal = Obj("animal" + i, 3 * i, 0, 20, tag: "animal");
            animal.AddComponent<Animation>();
            Sound(animal, "cry");
            animal.AddComponent<Collider>();
        }

        var statue = Obj("Statue", -5, 0, 5);
        statue.AddComponent<Animation>();
        Sound(statue, "bell");
        // The statue's SphereCollider is not a trigger, so touch sends collisions; the Props test
        // expects the Shake clip after a touch.
        statue.AddComponent<SphereCollider>();
        statue.AddComponent<AnimationOnTrigger>().aniClip = new AnimationClip { name = "Shake" };

        var elephant = Obj("Elephant", 5, 0, 5);
        elephant.AddComponent<AudioSource>();
        // The elephant alone has a trigger collider, so touch sends OnTriggerEnter to it and to
        // the player instead.
        elephant.AddComponent<Collider>().isTrigger = true;
        elephant.AddComponent<PlayElephantSound>().elephantClip = Clip("trumpet");
    }
}
