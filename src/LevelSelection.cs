/*
 * Runs the level-select screen. Start gives each unlocked child button a LevelN message name. Each
 * LevelN handler saves its level to Preferences and loads the Game scene, where Sponning reads
 * that level to pick the spawn point. BackMainMenu slides back to the main menu and reactivates
 * the Player that MainMenuUI.Play switched off.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

    public GameObject pleaseWait;
    public GameObject mainMenu;
    public GameObject player;

    public int scoreMultiplier = 1200;

    void Awake()
    {
    }

    void Start()
    {
        pleaseWait.SetActive(false);

        foreach (Transform child in transform)
        {
            // Cleared first so that locked buttons carry no LevelN message name.
            child.GetComponent<tk2dButton>().messageNameTU = string.Empty;

            // Each child must be named by an integer; any other name makes int.Parse throw and
            // stops the loop.
            int levelNumber = int.Parse(child.name);

            if (levelNumber <= Preferences.Instance.LevelUnlock)
            {
                string playString = "Level" + levelNumber.ToString();
                child.GetComponent<tk2dButton>().messageNameTU = playString;

                Transform[] buttonParts = child.GetComponentsInChildren<Transform>();
                // Index 0 is the child itself, so this hides its first descendant, and only on
                // unlocked buttons.
                buttonParts[1].gameObject.SetActive(false);
            }

            // Level 1 is always wired, whatever LevelUnlock holds.
            if (child.name == "1")
            {
                child.GetComponent<tk2dButton>().messageNameTU = "Level1";
            }
        }
    }

    void Level1()
    {
        startDialog();
        pleaseWait.SetActive(true);
        // Level1 through Level8 differ only in the number saved. Setting Level writes it to
        // PlayerPrefs before the scene loads.
        Preferences.Instance.Level = 1;
        Application.LoadLevel("Game");
    }

    void BackMainMenu()
    {
        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.ShowInterstitial(0);

        iTween.MoveTo(GameObject.Find("SelectionScreen"), iTween.Hash("x", 10, "easeType", "linear"));
        // The oncomplete callback fires only after MainMenu reaches x = 0, so the player reappears
        // after the slide. MainMenuUI.Update also needs MainMenu at exactly x = 0 before it shows
        // the exit dialog.
        iTween.MoveTo(GameObject.Find("MainMenu"), iTween.Hash("x", 0, "easeType", "linear" , "oncomplete" , "CompleteBack"  , "oncompletetarget",this.gameObject));
    }

    void CompleteBack()
    {
        player.SetActive(true);
    }


    void Level2()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 2;
        Application.LoadLevel("Game");
    }

    void Level3()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 3;
        Application.LoadLevel("Game");
    }

    void Level4()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 4;
        Application.LoadLevel("Game");
    }

    void Level5()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 5;
        Application.LoadLevel("Game");
    }

    void Level6()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 6;
        Application.LoadLevel("Game");
    }

    void Level7()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 7;
        Application.LoadLevel("Game");
    }

    void Level8()
    {
        startDialog();
        pleaseWait.SetActive(true);

        Preferences.Instance.Level = 8;
        Application.LoadLevel("Game");
    }

    public static void startDialog()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
        Handheld.StartActivityIndicator();
    }
}
