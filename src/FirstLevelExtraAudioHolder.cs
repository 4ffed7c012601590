/*
 * Publishes the first three AudioSources on this object, in component order, as static sounds for
 * other scripts.
 */
using UnityEngine;

public class FirstLevelExtraAudioHolder : MonoBehaviour {
	
	public static AudioSource kickedSound;
	public static AudioSource fallOnFloorSound;
	public static AudioSource ughSound;

	void Start () {
		// The object needs at least three AudioSources, or indexing fails.
		AudioSource[] audios =  GetComponents<AudioSource>();
		kickedSound = audios[0];
		fallOnFloorSound = audios[1];
		ughSound = audios[2];
	}
		
	void Update () {
	
	}
}
