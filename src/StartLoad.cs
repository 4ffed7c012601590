using UnityEngine;
using UnityEngine.SceneManagement;

public class StartLoad : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// A bootstrap scene that jumps straight to "start", so that scene must be in the build
		// settings.
		SceneManager.LoadScene ("start");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
}
