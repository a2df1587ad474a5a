/*
 * When the player collides with this object, plays aniClip once and the attached audio, then
 * disables any SphereCollider so the sphere no longer collides.
 */
using UnityEngine;

public class AnimationOnTrigger : MonoBehaviour {

    public AnimationClip aniClip;
	   
	void OnCollisionEnter( Collision other ){
		if(other.gameObject.tag == "Player" ){
	
			GetComponent<Animation>()[aniClip.name].wrapMode = WrapMode.Once;
			GetComponent<Animation>().Play(aniClip.name);
            GetComponent<AudioSource>().Play();
            if (gameObject.GetComponent<SphereCollider>())
			{				
				gameObject.GetComponent<SphereCollider>().enabled = false;				
			}
		}
	}
}
