/*
 * Plays elephantClip at normal pitch when the player enters this trigger, unless the audio source
 * is already playing.
 */
using UnityEngine;

public class PlayElephantSound : MonoBehaviour {

    public AudioClip elephantClip;
	
	void Start () {
	
	}
	

	void Update () {

	}
	
	void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.tag == "Player" && GetComponent<AudioSource>().isPlaying == false )
        {
			GetComponent<AudioSource>().clip = elephantClip;
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().Play();
		}
	}
}
