/*
 * Empty component whose attribute makes Unity require an Animator on its object.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class DogRootMotion : MonoBehaviour {

}
