/*
 * Drives the player rig along the waypoints held by a WayPointKeeper, with one MovingModel per
 * waypoint. Awake loads the current waypoint's speeds, pause and target. Update moves and turns
 * the rig toward that target, then advances the keeper's shared index in one of two ways: by
 * waiting out the pause, or, where the waypoint spawns enemies, by waiting until no Enemy-tagged
 * object remains. Cinematic waypoints enable a camera noise effect, hide the UI through UiChanger,
 * and draw letterbox bars with a caption in OnGUI. startFromLastCheckpoint resets the scene and
 * restarts from the keeper's index.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class MovingData : MonoBehaviour {

	WayPointKeeper wayPointKeeper;


	/// <summary>
	/// Seconds spent waiting at the reached waypoint; it is compared against pause and reset to
	/// zero on each advance.
	/// </summary>
	float startTime;
	float pause;
	Vector3 moveTo;
	Quaternion rotateTo;
	float moveSpeed;
	float rotateSpeed;


	/// <summary>
	/// True while the letterbox caption is shown; OnGUI clears it once cinematicLength reaches zero
	/// or below.
	/// </summary>
	bool cinematicUpdate;
	float cinematicLength;
	string cinematicPhrase;

	GUIStyle currentStyle;

	Camera orthoCamera;

	GameObject mainCameraObject;

	void Awake () {

		// Requires a Player-tagged object that has a PlayerHealth component, or this line fails.
		orthoCamera = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().orthoCamera;

		mainCameraObject = GameObject.Find ("Main Camera");
		wayPointKeeper = GameObject.Find("PlayerRoute").GetComponent<WayPointKeeper> ();


		// Speeds and pause come from the waypoint at getIndex(), while the position targets below
		// use index directly.
		MovingModel mm = wayPointKeeper.array [wayPointKeeper.getIndex ()];

		// With a non-zero index, the rig is placed straight on that waypoint instead of travelling
		// to it from its scene position.
		if (wayPointKeeper.index!=0) {
			this.transform.position = wayPointKeeper.array [wayPointKeeper.index].transform.position;
			this.transform.rotation = wayPointKeeper.array [wayPointKeeper.index].transform.rotation;
		}

		moveSpeed = mm.moveSpeed;
		rotateSpeed = mm.rotateSpeed;
		pause = mm.pause;

		moveTo = wayPointKeeper.array [wayPointKeeper.index].transform.position;
		rotateTo = wayPointKeeper.array [wayPointKeeper.index].transform.rotation;
		startTime = 0;
		Debug.Log ("wayPointKeeper.index=" + wayPointKeeper.index);
	}

	/// <summary>
	/// Set by doPause and cleared by unPause; it stops only Update, so a running cinematic timer in
	/// OnGUI keeps counting.
	/// </summary>
	bool isPaused;
	bool movedToDesiredPoint;
	// Update is called once per frame
	void Update () {

		if (isPaused) {
			return;
		}

		if (!movedToDesiredPoint) {
			// moveSpeed is in units per second; rotateSpeed is multiplied by ten degrees per
			// second, so a rotateSpeed of 1 turns the rig 10 degrees per second.
			this.transform.position = Vector3.MoveTowards (this.transform.position, moveTo, Time.deltaTime * moveSpeed);
			this.transform.rotation = Quaternion.RotateTowards (this.transform.rotation, rotateTo, Time.deltaTime * rotateSpeed*10f);

		}

		// Arrival needs the position within 0.05 units and the rotation within 0.3 degrees; after
		// that, movement stops until an advance clears the flag.
		if (Mathf.Abs(Vector3.Distance(this.transform.position,moveTo))<0.05f && Quaternion.Angle(this.transform.rotation,rotateTo)<0.3f) {

			movedToDesiredPoint = true;
		}


		// instantiate() is not a pure check: its first call for a waypoint spawns that waypoint's
		// enemies and sets instantiatePassed. This branch serves waypoints without spawn entries,
		// for which it returns false.
		if (movedToDesiredPoint && !wayPointKeeper.array[wayPointKeeper.index].instantiate()) {

			// Example: with a pause of 2 at 60 fps, each frame adds about 0.0167, so the rig
			// advances roughly 120 frames after arriving.
			if (startTime < pause) {
				startTime+= Time.deltaTime;

			} 
		
			if (startTime >= pause && !wayPointKeeper.array[wayPointKeeper.index].instantiate() && wayPointKeeper.array[wayPointKeeper.index].instantiatePassed) {

				Debug.Log ("следующая");

				// The index is advanced first so that the MovingModel and transforms read below
				// belong to the next waypoint.
				wayPointKeeper.index++;
				movedToDesiredPoint = false;
				wayPointKeeper.checkForCheckPoint();
				Debug.Log ("wayPointKeeper.index=" + wayPointKeeper.index);

				MovingModel mm = wayPointKeeper.array [wayPointKeeper.index];

				if (mm.isCinematic) {
					initCinematic (mm.cinematicPhrase);
					// The cinematic gets a fixed five seconds, which OnGUI counts down.
					cinematicLength = 5f;
				}
				moveSpeed = mm.moveSpeed;
				rotateSpeed = mm.rotateSpeed;
				pause = mm.pause;
					
				moveTo = wayPointKeeper.array [wayPointKeeper.index].transform.position;
				rotateTo = wayPointKeeper.array [wayPointKeeper.index].transform.rotation;
				
				startTime = 0;
			}
		} else if (wayPointKeeper.array [wayPointKeeper.index].instantiate () && wayPointKeeper.array [wayPointKeeper.index].instantiatePassed && !aliveRemained()) {
			// This branch is reached for waypoints that spawn, even while the rig is still moving,
			// because the first condition needs arrival. Its instantiate() call therefore spawns
			// the enemies on the waypoint's first frame, and the rig advances, skipping the pause,
			// as soon as no Enemy-tagged object is found.
			Debug.Log ("всех убили - след");

			movedToDesiredPoint = false;
			wayPointKeeper.index++;
			wayPointKeeper.checkForCheckPoint();
			Debug.Log ("wayPointKeeper.index=" + wayPointKeeper.index);

			MovingModel mm = wayPointKeeper.array [wayPointKeeper.index];
			moveSpeed = mm.moveSpeed;
			rotateSpeed = mm.rotateSpeed;
			pause = mm.pause;

			moveTo = wayPointKeeper.array [wayPointKeeper.index].transform.position;
			rotateTo = wayPointKeeper.array [wayPointKeeper.index].transform.rotation;

			startTime = 0;
		}




	}

	/// <summary>
	/// Determines whether any enemy is still alive.
	/// </summary>
	/// <returns><c>true</c> if an enemy remains; otherwise, <c>false</c>.</returns>
	private bool aliveRemained(){
		// Enemies are counted by tag alone, so a spawned object must carry the Enemy tag to hold
		// the rig at its waypoint.
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("Enemy");

		if (gos.Length==0) {
			return false;
		}
		return true;
	}
	
	public void initCinematic(string phrase){
		Debug.Log ("initCinematic");

		// Requires a NoiseAndScratches effect on the object named Main Camera.
		mainCameraObject.GetComponent<NoiseAndScratches> ().enabled = true;
		cinematicUpdate = true;
		cinematicPhrase = phrase;

		UiChanger.enable (false);
	}

	void OnGUI(){

		initStyles ();

		if (cinematicUpdate) {
			// OnGUI runs several times per frame for layout and repaint events, so deltaTime is
			// subtracted only on Repaint, once per frame.
			if (Event.current.type == EventType.Repaint) cinematicLength -= Time.deltaTime;

			if (cinematicLength <= 0) {
				cinematicUpdate = false;
				mainCameraObject.GetComponent<NoiseAndScratches> ().enabled = false;
				UiChanger.enable (true);
			}

			// Both bars are one seventh of the screen tall: on a 1080-pixel screen the integer
			// result is 154, so the caption box starts at y 926 and the top bar covers 0 to 154.
			// The bottom box's height runs past the screen and is clipped.
			GUI.Box (new Rect (0, Screen.height - Screen.height / 7, Screen.width, Screen.height), cinematicPhrase, currentStyle);
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height / 7), string.Empty, currentStyle);
		}
	}

	void initStyles(){

		// The style is built once, on the first OnGUI call, because GUI.skin can only be used
		// inside OnGUI.
		if (currentStyle == null) {
			currentStyle = new GUIStyle (GUI.skin.box);
			currentStyle.normal.background = MakeTex (2, 2, Color.black);
			currentStyle.alignment = TextAnchor.UpperCenter;
			currentStyle.fontSize = 40;
			currentStyle.font = (Font)Resources.Load ("MyriadPro-Cond");
		}

	}

	private Texture2D MakeTex(int width, int height, Color col)
	{
		// Fills a width-by-height texture with a single colour; here it makes a 2-by-2 black
		// background for the boxes.
		Color[] pix = new Color[width * height];
		for(int i = 0; i < pix.Length; i++)
			pix[i] = col;
		
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(pix);
		result.Apply();
		return result;
	}

	public void startFromLastCheckpoint(){

		// Restores normal time so frame-scaled movement and timers run again.
		Time.timeScale = 1;
		Destroy (GameObject.Find ("restart(Clone)"));
		GameObject[] deathEnemies = GameObject.FindGameObjectsWithTag ("Enemy");

		foreach (GameObject go in deathEnemies) {
			Destroy (go);
		}

		GameObject[] waypoints = GameObject.FindGameObjectsWithTag ("Player Waypoint");

		// Clearing instantiatePassed on every waypoint makes each one spawn its enemies again when
		// reached.
		foreach (GameObject wp in waypoints) {
			 wp.GetComponent<MovingModel>().instantiatePassed=false;
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<PlayerHealth> ().die = false;

		RenderSettings.fogDensity = 0.05f;

		RenderSettings.fogColor = GameObject.Find ("gm").GetComponent<GameVariables> ().fogColor;



		MovingModel mm = wayPointKeeper.array [wayPointKeeper.getIndex ()];

		// Unlike Awake, this snaps the rig onto the index waypoint even when the index is zero.
		this.transform.position = wayPointKeeper.array [wayPointKeeper.index].transform.position;
		this.transform.rotation = wayPointKeeper.array [wayPointKeeper.index].transform.rotation;

		moveSpeed = mm.moveSpeed;
		rotateSpeed = mm.rotateSpeed;
		pause = mm.pause;

		moveTo = wayPointKeeper.array [wayPointKeeper.index].transform.position;
		rotateTo = wayPointKeeper.array [wayPointKeeper.index].transform.rotation;
		startTime = 0;

		// The remaining resets are delegated to PlayerHealth, the main camera's AudioSource and
		// ShootControl on gm.
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().resetLife();
		GameObject.Find ("Main Camera").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("gm").GetComponent<ShootControl> ().reload ();
	}

	public void doPause(){
		isPaused = true;
	}
	public void unPause(){
		isPaused = false;
	}

}
