/*
 * Holds the controls back while a wake-up intro plays. Start hides the buttons, joystick and GUI,
 * and WakeAni plays the Wake Up clip once after one second. Update restores the joystick and GUI
 * and turns off the wake camera whenever this object's Animation is not playing.
 */
using UnityEngine;

public class WakeDeath : MonoBehaviour {

    public GameObject joystickHandle;
    public GameObject guiWorking;
    public Camera cameraWake;
    public GameObject pauseButton;
    public GameObject attackButton;
	// Use this for initialization

    void Start()
    {
        AudioListener.pause = false;
        pauseButton.SetActive(false);
        attackButton.SetActive(false);
        joystickHandle.SetActive(false);
        guiWorking.SetActive(false);
        Debug.Log("start");
        
        Invoke("WakeAni", 1);
    }




    void Update()
    {
        // Checked every frame, so once playback ends these states are reapplied on each frame.
        if (!GetComponent<Animation>().isPlaying)
        {
            joystickHandle.SetActive(true);
            guiWorking.SetActive(true);
            cameraWake.gameObject.SetActive(false);
        }
    }


    void WakeAni ()
    {
        Debug.Log("wake up");

        this.gameObject.GetComponent<Animation>().Stop();
        this.gameObject.GetComponent<Animation>()["Wake Up"].wrapMode = WrapMode.Once;
        this.gameObject.GetComponent<Animation>().Play("Wake Up");
        cameraWake.GetComponent<AudioSource>().Play();
    }
}
