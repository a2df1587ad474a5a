/*
 * Scores the collisions of the object it sits on. Pickups tagged _1 to _9 add a fixed amount by
 * tag, and objects tagged animal play their death and add 149. Each score shows a spinning, rising
 * points label at the hit object and updates the total text. Scores go through Preferences.Score,
 * so each one is saved to PlayerPrefs. There is a single shared pointsMesh label, so each new hit
 * moves it to the new spot.
 */
using UnityEngine;

public class PlayerScore : MonoBehaviour {

    public GameObject scoreTextMesh;
    public GameObject pointsMesh;
    tk2dTextMesh scoreText;
    tk2dTextMesh pointsText;

	// Use this for initialization
	void Start () {
        scoreText = scoreTextMesh.GetComponent<tk2dTextMesh>();
        pointsText = pointsMesh.GetComponent<tk2dTextMesh>();
	}

    void OnCollisionEnter(Collision collision)
    {
        switch (collision.gameObject.tag)
        {
            // Points by tag rise from 30 for _1 to 120 for _9. For example, a score of 100 that
            // hits a _4 object becomes 157.
            case "_1":
                CollidedFun(collision, 30);
                break;
            case "_2":
                CollidedFun(collision, 42);
                break;
            case "_3":
                CollidedFun(collision, 43);
                break;
            case "_4":
                CollidedFun(collision, 57);
                break;
            case "_5":
                CollidedFun(collision, 71);
                break;
            case "_6":
                CollidedFun(collision, 92);
                break;
            case "_7":
                CollidedFun(collision, 95);
                break;
            case "_8":
                CollidedFun(collision, 110);
                break;
            case "_9":
                CollidedFun(collision, 120);
                break;
            // Untagged objects, including pickups that were already scored, only replay their
            // sound.
            case "Untagged":
                if (collision.gameObject.GetComponent<AudioSource>() != null)
                {
                    collision.gameObject.GetComponent<AudioSource>().Play();
                }
                break;
        }

        // Animals give a fixed 149 points, shown on the floating text at the animal.
        if (collision.gameObject.tag == "animal")
        {
            collision.gameObject.GetComponent<Animation>()["death"].wrapMode = WrapMode.Once;
            collision.gameObject.GetComponent<Animation>().Play("death");

            collision.gameObject.GetComponent<AudioSource>().Play();

            Preferences.Instance.Score += 149;
            pointsText.text = "149";
            pointsMesh.transform.position = collision.gameObject.transform.position;

            iTween.RotateTo(pointsMesh, iTween.Hash("y", 1080, "time", 2));
            iTween.MoveTo(pointsMesh, iTween.Hash( "y" , 2 , "time" , 2 , "oncomplete", "ResetLocation" , "oncompletetarget" , this.gameObject));

            scoreText.text = Preferences.Instance.Score.ToString();

            Destroy(collision.gameObject, 4);
            // Retagging the animal as died means later collisions before the 4-second destroy
            // neither rescore it nor match any case.
            collision.gameObject.tag = "died";
        }
    }

    void CollidedFun(Collision collision, int myPoints)
    {
        if (collision.gameObject.GetComponent<AudioSource>() != null)
        {
            collision.gameObject.GetComponent<AudioSource>().Play();
        }
        
        // Retagged before scoring, so a repeat collision lands in the Untagged case and only plays
        // the sound.
        collision.gameObject.tag = "Untagged";
        Preferences.Instance.Score += myPoints;
        pointsText.text = myPoints.ToString();
        // A child named Pivot, if present, sets where the label appears; otherwise the object's
        // own position is used.
        Transform myPivot = collision.gameObject.transform.Find("Pivot");
        if( myPivot != null ){
            pointsMesh.transform.position = myPivot.position;
        }
        else{
            pointsMesh.transform.position = collision.gameObject.transform.position;
        }
        // 1080 degrees is three full turns over 2 seconds while the label rises to y = 2.
        // ResetLocation then moves it to y = -1.
        iTween.RotateTo(pointsMesh, iTween.Hash("y", 1080, "time", 2));
        iTween.MoveTo(pointsMesh, iTween.Hash("y", 2, "time", 2, "oncomplete", "ResetLocation", "oncompletetarget", this.gameObject));

        scoreText.text = Preferences.Instance.Score.ToString();
    }

    void ResetLocation ()
    {
        iTween.MoveTo(pointsMesh, iTween.Hash("y", -1));
    }
}
