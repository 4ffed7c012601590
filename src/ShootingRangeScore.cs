using UnityEngine;

public class ShootingRangeScore : MonoBehaviour {
	public static int score = 0;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Score is static, so it lasts across scene reloads for as long as the app is running.
        GetComponent<TextMesh>().text = string.Empty + score;
	}
	
	public static void add(int add_score){
		// Nothing here caps the total or guards against overflow.
		score += add_score;
	}
}
