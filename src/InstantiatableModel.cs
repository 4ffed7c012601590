/*
 * Serializable spawn entry edited in the inspector; MovingModel.instantiate copies its values onto
 * each spawned ZombieBehavior.
 */
using UnityEngine;

[System.Serializable()]
public class InstantiatableModel {

	public Vector3 position;
	public bool isDownAtStart;

	public Transform prefab;

	public Vector3 endPosition;
	public bool isProjectiler;
	public float dyingTime = 1.6f;

}
