using UnityEngine;

public class RestartFromCheckpoint : MonoBehaviour  
{	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown()
	{
		Debug.Log ("click restart");
		// Only resumes from the last checkpoint; nothing else gets reset.
		GameObject.Find ("Main Camera").GetComponent<MovingData> ().startFromLastCheckpoint ();

	}
}
