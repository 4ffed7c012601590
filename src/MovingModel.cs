/*
 * Data for one player waypoint: travel speeds, wait time, an optional cinematic caption and a list
 * of enemy spawns. MovingData reads the fields and calls instantiate() every frame.
 */
using UnityEngine;
using System.Collections.Generic;


public class MovingModel : MonoBehaviour {

	public float pause;
	public float moveSpeed=2.4f;
	public float rotateSpeed=1f;

	public bool instantiatePassed;

	public List<InstantiatableModel> instantiatableArray = new List<InstantiatableModel>();

	private float cinematicLength = 2f;

	public bool isCinematic;
	public string cinematicPhrase;

	public static Quaternion getRotation(Vector3 r){
		
		return Quaternion.Euler(r.x,r.y,r.z);
	}

	/// <summary>
	/// Spawning happens only on the first call, which sets instantiatePassed; every call returns
	/// true exactly when the list is non-empty. Each prefab needs a ZombieBehavior.
	/// </summary>
	public bool instantiate(){

		if (!instantiatePassed) {
			instantiatePassed = true;

			if (instantiatableArray.Count == 0) {
				return false;
			}

			foreach (InstantiatableModel im in instantiatableArray) {

				Transform transf = Instantiate (im.prefab, im.position, Quaternion.identity);
				transf.GetComponent<ZombieBehavior> ().endPosition = im.endPosition;
				transf.GetComponent<ZombieBehavior> ().isDownAtStart = im.isDownAtStart;
				transf.GetComponent<ZombieBehavior> ().dyingTime = im.dyingTime;

			}
			return true;
		}else {
			if (instantiatableArray.Count == 0) {
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Returns false only for a cinematic waypoint whose cinematicLength is still positive.
	/// </summary>
	public bool allowedToShoot(){

		if (isCinematic && cinematicLength>0) {
			return false;
		} else {
			return true;
		}
	}

	void Update () {
		
	}
}
