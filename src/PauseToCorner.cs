using UnityEngine;

public class PauseToCorner : MonoBehaviour {

	public Camera orthoCamera;

	// Use this for initialization
	void Start () {

		float width = Screen.width;
		float height = Screen.height;

		Vector3 worldPointWidth = new Vector3 (new Vector3(width/14,0,0).x, new Vector3(0,height - height/8,0).y, 1f);
		transform.position = orthoCamera.ScreenToWorldPoint (worldPointWidth);
	}
}
