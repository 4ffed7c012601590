using UnityEngine;

public class ShakeShootingRange : MonoBehaviour
{	
	// Update is called once per frame
	void Update ()
	{
	    GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        // count stays 0, so the animation never plays.
        int count = 0;
		if (count > 1)
		    GetComponent<Animation>().Play();
    }
}
