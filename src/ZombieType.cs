/*
 * Tags an enemy as walker, shooter or eater for ZombieBehavior.
 */
using UnityEngine;

public class ZombieType : MonoBehaviour {

	public Type zombieType;

	public enum Type
	{
		Walker,Shooter,Eater


    }
}
