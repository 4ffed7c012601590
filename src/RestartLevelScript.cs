using UnityEngine;

public class RestartLevelScript : MonoBehaviour
{
		
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}

	void OnMouseDown ()
	{
			Debug.Log ("click restart");
			// The route must be reset before resuming from the checkpoint.
			GameObject.Find ("PlayerRoute").GetComponent<WayPointKeeper> ().restartLevel ();
			GameObject.Find ("Main Camera").GetComponent<MovingData> ().startFromLastCheckpoint ();
	}

}
