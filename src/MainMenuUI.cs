/*
 * Runs the main menu. Start clears the time scale and audio pause, zeroes the score and, on every
 * third launch, shows the rate dialog. The button handlers slide dialogs in and out with iTween: a
 * dialog is on screen at x = 0.2 and hidden at x = -10. Whenever a dialog is shown, the play,
 * reset and moreGames buttons are deactivated, and each close handler reactivates them. Play hands
 * over to the level-select screen, which LevelSelection.BackMainMenu slides back.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour {

    public GameObject selectionScreen;
    GameObject play;
    GameObject reset;
    GameObject moreGames;
    GameObject player;

    void Start()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        ConsoliAds.Instance.HideBanner();

        Time.timeScale = 1;
        AudioListener.pause = false;

        Preferences.Instance.Score = 0;
        // Read before the increment below, so the check uses the count from earlier launches.
        int rateUsCount = Preferences.Instance.RateUs;

        // GameObject.Find returns only active objects, so these three buttons must be active when
        // Start runs.
        play = GameObject.Find("play");
        reset = GameObject.Find("reset");
        moreGames = GameObject.Find("moreGames");

        player = GameObject.Find("Player");

        Preferences.Instance.RateUs++;

        // Example: stored counts 0, 1 and 2 skip the dialog. A count of 3, on the fourth visit,
        // shows it, and so do 6, 9 and so on.
        if (rateUsCount % 3 == 0 && rateUsCount > 0)
        {
            play.SetActive(false);
            reset.SetActive(false);
            moreGames.SetActive(false);
            iTween.MoveTo(GameObject.Find("exitDialog"), iTween.Hash("x", -10));
            iTween.MoveTo(GameObject.Find("resetDialog"), iTween.Hash("x", -10));
            iTween.MoveTo(GameObject.Find("rateUsDialog"), iTween.Hash("x", 0.2));
        }
        else
        {
            iTween.MoveTo(GameObject.Find("rateUsDialog"), iTween.Hash("x", -10));
            play.SetActive(true);
            reset.SetActive(true);
            moreGames.SetActive(true);
        }

    }

    void Play()
    {
        // The player stays hidden while level select is shown; LevelSelection.CompleteBack turns
        // it back on.
        player.SetActive(false);
        ConsoliAds.Instance.ShowInterstitial(1);
        ConsoliAds.Instance.HideBanner();
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -10, "easeType", "linear"));
        iTween.MoveTo(selectionScreen, iTween.Hash("x", 0, "easeType", "linear" ));
    }

    void Reset()
    {
        play.SetActive(false);
        reset.SetActive(false);
        moreGames.SetActive(false);
        iTween.MoveTo(GameObject.Find("exitDialog"), iTween.Hash("x", -10));
        iTween.MoveTo(GameObject.Find("rateUsDialog"), iTween.Hash("x", -10));
        iTween.MoveTo(GameObject.Find("resetDialog"), iTween.Hash("x", 0.2));

       
    }

    void Yes()
    {
        //reset preferences and unlocked games..
        Preferences.Instance.Reset();
        iTween.MoveTo(GameObject.Find("resetDialog"), iTween.Hash("x", -10));
        
        play.SetActive(true);
        reset.SetActive(true);
        moreGames.SetActive(true);

        // Reloading the current scene reruns Start with the freshly reset preferences.
        Application.LoadLevel(Application.loadedLevel);
    }

    void No()
    {
        PlayerPrefs.Save();
        iTween.MoveTo(GameObject.Find("resetDialog"), iTween.Hash("x", -10));
        play.SetActive(true);
        reset.SetActive(true);
        moreGames.SetActive(true);
    }

    void MoreGames()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }


    void Update()
    {
        // GetKey is true on every frame the key is held, so the dialog moves restart each frame
        // until the key is released.
        if (Input.GetKey(KeyCode.Escape))
        {
            // This is an exact comparison, so the exit dialog opens only when the menu sits at
            // exactly x = 0, not while it slides or after Play has moved it away.
            if (GameObject.Find("MainMenu").transform.position.x == 0)
            {
                play.SetActive(false);
                reset.SetActive(false);
                moreGames.SetActive(false);
                iTween.MoveTo(GameObject.Find("resetDialog"), iTween.Hash("x", -10));
                iTween.MoveTo(GameObject.Find("rateUsDialog"), iTween.Hash("x", -10));
                iTween.MoveTo(GameObject.Find("exitDialog"), iTween.Hash("x", 0.2));
            }            
        }
    }

    void YesExit()
    {
        iTween.MoveTo(GameObject.Find("exitDialog"), iTween.Hash("x", -10));
        play.SetActive(true);
        reset.SetActive(true);
        moreGames.SetActive(true);

        Application.Quit();
        
    }

    void NoExit()
    {
        iTween.MoveTo(GameObject.Find("exitDialog"), iTween.Hash("x", -10));

        play.SetActive(true);
        reset.SetActive(true);
        moreGames.SetActive(true);
    }

    void Now()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.prisato.horse3Dsimulator&hl=en");

        iTween.MoveTo(GameObject.Find("rateUsDialog"), iTween.Hash("x", -10));

        play.SetActive(true);
        reset.SetActive(true);
        moreGames.SetActive(true);
    }

    void Later()
    {
        iTween.MoveTo(GameObject.Find("rateUsDialog"), iTween.Hash("x", -10));
        play.SetActive(true);
        reset.SetActive(true);
        moreGames.SetActive(true);
    }
}
