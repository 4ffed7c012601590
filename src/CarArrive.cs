/*
 * Each frame slides the object toward finish at 2.4 units per second, stopping exactly on it.
 */
using UnityEngine;

public class CarArrive : MonoBehaviour {

	public Vector3 start;
	public Vector3 finish;
	
	void Start () {

	}

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, finish, Time.deltaTime * 2.4f);
	}
}
