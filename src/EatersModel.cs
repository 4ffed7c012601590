/*
 * While go is true, each frame eases the main camera toward a set position and Euler rotation.
 */
using UnityEngine;

public class EatersModel : MonoBehaviour {

	public Vector3 neededPosition;
	public Vector3 eulerRotation;
	public int index;
	public bool go;

	void Update () {
		if (go) {
			// Lerp with Time.deltaTime as the fraction closes a share of the remaining gap each
			// frame, so the camera slows as it nears the target.
			Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, neededPosition, Time.deltaTime);
			Camera.main.transform.eulerAngles = Vector3.Lerp (Camera.main.transform.eulerAngles, eulerRotation, Time.deltaTime);
		}
	}
}
