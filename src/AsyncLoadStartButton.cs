using UnityEngine;

public class AsyncLoadStartButton : MonoBehaviour {

	private float ticker = 0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (GetComponent<Renderer>().enabled) {
			ticker+= Time.deltaTime;
		}
		// Once the button has been visible for ten seconds, the loaded scene activates without a
		// click.
		if (ticker >= 10f) {
			LoadLevel.asyncLoad.allowSceneActivation = true;
		}
	}
	void OnMouseDown() {
		if (!GetComponent<Renderer>().enabled) {
			return;
		}
		GetComponent<AudioSource>().Play();
		LoadLevel.asyncLoad.allowSceneActivation = true;
	}
}
