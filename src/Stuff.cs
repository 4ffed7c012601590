using UnityEngine;

public class Stuff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Flings the body upward with a random spin-free velocity; requires a Rigidbody, while the
	/// AudioSource is optional.
	/// </summary>
	void getShot () 
		{
		        GetComponent<Rigidbody>().velocity = new Vector3 (Random.Range (0f, 3f), Random.Range (3f, 10f), Random.Range (0f, 3f));
				AudioSource sc = GetComponent<AudioSource>();
				if (null!=sc) sc.Play();
			}
}
