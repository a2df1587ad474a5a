/*
 * Loops an idle show on the main-menu model. It starts asleep, and every repeatAnimationTime
 * seconds ToggleAnimation queues a wake, eat, attack and lie-down sequence that ends back in
 * Sleep, while FixedUpdate adds the roar sound.
 */
using UnityEngine;

public class MainMenuAnimationToggle : MonoBehaviour {
	
	public AudioClip roarSound;
	
	public float repeatAnimationTime = 20;
	
	void Start () {		
		GetComponent<Animation>().wrapMode = WrapMode.Once;
		GetComponent<Animation>().Play("Sleep");				
	}
	
	void ToggleAnimation(){
		
		// PlayNow starts Wake UP at once. Each CompleteOthers clip waits until all other clips
		// have finished, so the chain plays in this order.
		GetComponent<Animation>().PlayQueued("Wake UP",QueueMode.PlayNow);
		GetComponent<Animation>().PlayQueued("Eating",QueueMode.CompleteOthers);
		GetComponent<Animation>().PlayQueued("Start Idle",QueueMode.CompleteOthers);
		GetComponent<Animation>().PlayQueued("Attack",QueueMode.CompleteOthers);		
		GetComponent<Animation>().PlayQueued("Fight Idle",QueueMode.CompleteOthers);	
		GetComponent<Animation>().PlayQueued("Fight Idle01",QueueMode.CompleteOthers);	
		GetComponent<Animation>().PlayQueued("Idle",QueueMode.CompleteOthers);	
		GetComponent<Animation>().PlayQueued("Lie Down",QueueMode.CompleteOthers);	
		GetComponent<Animation>().PlayQueued("Sleep",QueueMode.CompleteOthers);	
	}
	
	void FixedUpdate(){
		
		// Starts the roar while either clip plays, unless it is still sounding, so it plays through.
		if((GetComponent<Animation>().IsPlaying("Attack") || GetComponent<Animation>().IsPlaying("Wake UP")) && !GetComponent<AudioSource>().isPlaying){
			
			GetComponent<AudioSource>().clip = roarSound;
			GetComponent<AudioSource>().Play();
		}
	}
	
	void OnEnable() {		
		print ("script was enabled");		
		// The first call has no delay, then one follows every repeatAnimationTime seconds (20 by
		// default) until OnDisable cancels it.
		InvokeRepeating("ToggleAnimation", 0f, repeatAnimationTime);
	}
	void OnDisable() {		
		print ("invoke canceled");
		CancelInvoke();
	}		
	
}
