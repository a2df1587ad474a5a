/*
 * Places the player at a spawn point chosen by the saved level when the scene starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sponning : MonoBehaviour {

    GameObject targetPlayer;
    public List<Transform> mySpons = new List<Transform>();

	// Use this for initialization
	void Start () {
        int currentLevel = Preferences.Instance.Level;
        targetPlayer = GameObject.Find("Player");

        // Level n uses mySpons[n - 1], so level 3 takes the third entry. Levels outside 1 to 8
        // leave the player where it is. The list needs at least as many entries as the level, or
        // indexing throws.
        switch (currentLevel)
        {
            case 1:
                targetPlayer.transform.position = mySpons[0].transform.position;
                break;
            case 2:
                targetPlayer.transform.position = mySpons[1].transform.position;
                break;
            case 3:
                targetPlayer.transform.position = mySpons[2].transform.position;
                break;
            case 4:
                targetPlayer.transform.position = mySpons[3].transform.position;
                break;
            case 5:
                targetPlayer.transform.position = mySpons[4].transform.position;
                break;
            case 6:
                targetPlayer.transform.position = mySpons[5].transform.position;
                break;
            case 7:
                targetPlayer.transform.position = mySpons[6].transform.position;
                break;
            case 8:
                targetPlayer.transform.position = mySpons[7].transform.position;
                break;
        }
	}
}
