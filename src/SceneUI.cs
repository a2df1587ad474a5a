/*
 * Runs one level's in-scene UI. Start finds scene objects, hides the wait and game UI, resets the
 * score, freezes time and schedules a one-second countdown. Each tick reads and rewrites a text
 * mesh. At zero, the level either slides in the completion dialog or starts the game-over
 * coroutine. Dialogs move on and off screen by tweening their x position, and the completion
 * callbacks freeze time and pause audio. Button handlers restore time and audio before resuming,
 * reloading or advancing.
 */
using UnityEngine;
using System.Collections;

public class SceneUI : MonoBehaviour {

	public GameObject timerMesh; 
	public GameObject nextUnlockDialog; 
	private GameObject pleaseWait;

	private GameObject mainCamera;
	private GameObject gameUI;
	public AudioClip gameOverClip;
	/// <summary>
	/// Only gates the countdown; each tick replaces it with the number parsed from the text mesh,
	/// so the displayed text holds the real time left.
	/// </summary>
	private int remainingTime = 60;
	/// <summary>
	/// Timer keeps starting the coroutine every second until time freezes, so this flag lets the
	/// clip play once.
	/// </summary>
	private bool gameOverClipPending = true;

	private GameObject targetPlayer;

	void Start () {
		mainCamera = GameObject.Find("Main Camera");
		targetPlayer = GameObject.Find("Player");
		pleaseWait = GameObject.Find("Please Wait");
		gameUI = GameObject.Find("Game UI");


		pleaseWait.SetActive(false);
		gameUI.SetActive(false);

		// The unlock dialog stays only on the highest unlocked level, and never on level 8.
		if(Preferences.Instance.Level<Preferences.Instance.LevelUnlock || Preferences.Instance.Level==8){
			GameObject.Find("unlockDialog").SetActive(false);
		}

		Preferences.Instance.Score=0;

		InvokeRepeating("Timer",2,1);

		Debug.Log("level unlocked number "+Preferences.Instance.LevelUnlock);
		Debug.Log("level selected "+Preferences.Instance.Level);
		// Invoke respects timeScale, so Timer stays held until closeButton restores it to 1.
		Time.timeScale = 0f; 
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
			PauseDown();
		
		// Checked every frame; nextLevelComplete raises LevelUnlock, after which the
		// Level==LevelUnlock test fails.
		if(Preferences.Instance.Score>=6000){
			Debug.Log("level unlocked number "+Preferences.Instance.LevelUnlock);
			Debug.Log("level selected "+Preferences.Instance.Level);
			if(Preferences.Instance.LevelUnlock<8	&& Preferences.Instance.Level==Preferences.Instance.LevelUnlock){
				iTween.MoveTo(GameObject.Find("levelFinishDialog"),iTween.Hash("x",0,"easeType","easeInOutExpo","oncomplete","nextLevelComplete","oncompletetarget",gameObject));
			}
		}
	}

	void Timer(){
		if(remainingTime >0){
			// Text "60" parses to 60, is decremented and written back as "59".
			remainingTime = int.Parse(timerMesh.GetComponent<tk2dTextMesh>().text);
			remainingTime--;
			timerMesh.GetComponent<tk2dTextMesh>().text = remainingTime.ToString();

		}
		else if(Preferences.Instance.Level==8 && Preferences.Instance.Score>=6000){
			iTween.MoveTo(GameObject.Find("pauseDialog"),iTween.Hash("x",-10));
			iTween.MoveTo(GameObject.Find("gameCompleteDialog"),iTween.Hash("x",0,"easeType","easeInOutExpo","oncomplete","PauseMenuShowAnimateComplete","oncompletetarget",gameObject));
		}
		else
			StartCoroutine(WaitAndDoGameOver(2.1f));
	}

	IEnumerator WaitAndDoGameOver (float waitTime) {
		targetPlayer.SendMessage("AnimalDied",true);
		if(gameOverClipPending){
			targetPlayer.GetComponent<AudioSource>().clip = gameOverClip;
			targetPlayer.GetComponent<AudioSource>().Play();
			gameOverClipPending=false;
		}
		// Uses scaled time, so a freeze during the wait delays the dialog.
		yield return new WaitForSeconds(waitTime);
		AudioListener.pause=true;
		Debug.Log("animation stoped");
		iTween.MoveTo(GameObject.Find("pauseDialog"),iTween.Hash("x",-10));
		iTween.MoveTo(GameObject.Find("gameOverDialog"),iTween.Hash("x",0,"easeType","easeInOutExpo","oncomplete","PauseMenuShowAnimateComplete","oncompletetarget",gameObject));

	}

	void PauseDown(){
		ConsoliAds.Instance.ShowInterstitial(2);
		AudioListener.pause=true;
		iTween.MoveTo(GameObject.Find("pauseDialog"),iTween.Hash("x",0,"easeType","easeInOutExpo","oncomplete","PauseMenuShowAnimateComplete","oncompletetarget",gameObject));
	}

	void PauseMenuShowAnimateComplete(){
		// Freezing only after the slide finishes lets the dialog animate first.
		Time.timeScale = 0f; 
		AudioListener.pause=true;

	}

	void nextLevelComplete(){
		
		AudioListener.pause=true;
		Time.timeScale = 0f;
		Preferences.Instance.LevelUnlock++;
	}

	void Resume () {
		Time.timeScale = 1f;
		AudioListener.pause=false;
		iTween.MoveTo(GameObject.Find("pauseDialog"),iTween.Hash("x",-10));
	}

	void MainMenu () {
		Time.timeScale = 1f;
		AudioListener.pause=false;
		pleaseWait.SetActive(true);
		LevelSelection.startDialog();
		Application.LoadLevel(0);
	}

	void Retry () {
		Time.timeScale = 1f;
		AudioListener.pause=false;
		pleaseWait.SetActive(true);
		LevelSelection.startDialog();
		Application.LoadLevel(Application.loadedLevel);
		print("loaded");
	}

	void Next () {
		Time.timeScale = 1f;
		AudioListener.pause=false;
		// The same scene reloads and reads the raised Level.
		Preferences.Instance.Level++;
		iTween.MoveTo(GameObject.Find("levelFinishDialog"),iTween.Hash("x",-10));
		pleaseWait.SetActive(true);
		LevelSelection.startDialog();
		Application.LoadLevel(Application.loadedLevel);
	}

	void closeButton () {
		Time.timeScale = 1f;
		
		if(GameObject.Find("unlockDialog")){
			iTween.MoveTo(GameObject.Find("unlockDialog"),iTween.Hash("x",-10));
		}
		
		iTween.MoveTo(GameObject.Find("HelpScreen"),iTween.Hash("x",-10));
		gameUI.SetActive(true);
	}
}
