/*
 * Keeps per-scene game values and references, found in Awake before any Start runs.
 */
using UnityEngine;

public class GameVariables : MonoBehaviour {

	public GameObject player;
	public GameObject cameraObject;


	public Color fogColor;
	public int MAX_BULLETS=6;


	public int MAX_HEALTH = 5;
	public int health = 5;
	public int bullets = 6;


	void Awake(){
		player = GameObject.FindGameObjectWithTag ("Player");
		cameraObject = GameObject.FindGameObjectWithTag ("MainCamera");
		// Captures the scene's starting fog colour so MovingData.startFromLastCheckpoint can
		// restore it.
		fogColor = RenderSettings.fogColor;
	}
		
	// Update is called once per frame
	void Update () {

	}
}
