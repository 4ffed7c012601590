using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitToMenuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown() {


		// Restore normal time before loading, as time scale carries across scene loads.
		Time.timeScale = 1;
		SceneManager.LoadScene("start");
	}
}
