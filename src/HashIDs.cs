/*
 * Precomputes Animator hash ids in Awake, so other scripts can set parameters and compare states
 * by int instead of by string.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{

	
	public int     idleBool;
	public int     idleState;
	public int     attackBool;
	public int     attackState;
	public int     deadBool;
	public int     deadState;
	public int     hitTrigger;
	public int     hitState;
	public int     walkbool;
	public int     walkState;
	public int     fakeDeadbool;
	public int     fakeDeadState;

	void Awake ()
	{
		
		// Parameter hashes use the bare parameter name and must match the Animator's names
		// exactly, including case.
		idleBool = Animator.StringToHash("idle");
		walkbool = Animator.StringToHash("Walk");
		deadBool = Animator.StringToHash("Dead");
		hitTrigger = Animator.StringToHash ("Hit");
		fakeDeadbool = Animator.StringToHash ("FakeDead");

		//Assign Animation Node hash keys from their paths
		walkState = Animator.StringToHash("Base Layer.Walk");
		// State hashes use the layer-qualified path; this one is hashed from the standup state,
		// not from a FakeDead state.
		fakeDeadState = Animator.StringToHash("Base Layer.standup");
		idleState = Animator.StringToHash("Base Layer.idle");
		hitState = Animator.StringToHash ("Base Layer.Hit");
		deadState = Animator.StringToHash ("Base Layer.Dead");
		attackBool = Animator.StringToHash ("Attack");

	}
}
