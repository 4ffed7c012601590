/*
 * Scores a shot target by how long it stood, plays a clang and its exit animation, then removes
 * it.
 */
using UnityEngine;

public class TargetHit : MonoBehaviour {

	private float ticker=0;
	public string target_in;
	public string target_out;

	public void getShot () 
	{
		print ("hit me");
		GameObject.Find("metalBam").GetComponent<AudioSource>().Play();
		GetComponent<Animation>().Play (target_out);
		ShootingRangeScore.add (getScore());
		Destroy (gameObject, 0.1f);
	}

	void Update () {
		ticker+=Time.deltaTime;
	}

	private int getScore()
	{
		// For example, 2 s up gives 300, and past 5 s the score is 10.
		float s = 5 - ticker;
		if (s<0) return 10;
		s*=100;
		return (int) s;
	}
}
