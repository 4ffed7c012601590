/*
 * Holds an inspector-assigned array of EatersModel components and has no logic of its own.
 */
using UnityEngine;

public class EatersHolder : MonoBehaviour {

	public EatersModel[] eaters;

}
