/*
 * Pins the object to the screen's upper-left area in the orthographic camera's view.
 */
using UnityEngine;

public class PauseToCorner : MonoBehaviour {

	public Camera orthoCamera;

	// Use this for initialization
	void Start () {

		float width = Screen.width;
		float height = Screen.height;

		// The point is one fourteenth of the width from the left, one eighth of the height below
		// the top, and one unit in front of orthoCamera.
		transform.position = orthoCamera.ScreenToWorldPoint (new Vector3 (width/14, height - height/8, 1f));
	}
}
