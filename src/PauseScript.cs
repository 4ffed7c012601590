/*
 * Runs the pause overlay. Escape, a click on this object or the "resume" button toggles pause, and
 * while paused each left click is raycast through orthoCamera and matched by object name to a menu
 * button. Pausing pauses the main camera's audio, disables ShootControl on "gm", shows "pauseMenu"
 * and sends pause messages to Enemy-tagged objects, ShootControl and MovingData; unpausing
 * reverses each of these. Menus are object arrays faded by the appear and disappear coroutines,
 * several of which can run at once. Awake needs "Main Camera", "gm" and "ClickSound" in the scene
 * and orthoCamera assigned.
 */
using UnityEngine;
using System.Collections;

public class PauseScript : MonoBehaviour
{		
	public Camera orthoCamera;
	/// <summary>
	/// Flipped only at the end of pauseProcessing, so while pause or unPause runs it still holds
	/// the state from before the toggle.
	/// </summary>
	bool isPaused = false;
    public GameObject[] mainMenu;
    public GameObject[] purchaseMenu;
    public GameObject[] quitMenu;
    public GameObject[] restartMenu;
    AudioSource click;
	private GameObject gm;
    
    GameObject mainCam;

    void Awake(){
		mainCam = GameObject.Find ("Main Camera");
		gm = GameObject.Find ("gm");
        click = GameObject.Find("ClickSound").GetComponent<AudioSource>();
		// All four menus start fading out so they begin hidden; disappear ends with the renderer
		// off, which appear requires before it will fade an object in.
		StartCoroutine (disappear (mainMenu));
	    StartCoroutine(disappear(purchaseMenu));
        StartCoroutine(disappear(quitMenu));
        StartCoroutine(disappear(restartMenu));
	    // Puts this object near the top-left corner: on a 1000x600 screen the point is (1000/25,
	    // 600-40) = (40, 560) pixels, one unit in front of the ortho camera.
	    transform.position = orthoCamera.ScreenToWorldPoint(new Vector3(Screen.width / 25, Screen.height-Screen.height/15f, 1));
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			pauseProcessing ();
		} 
		
		// Escape is read even when not paused, but button clicks are handled only while paused.
		if (!isPaused)
			return;

		if (Input.GetMouseButtonDown (0))
		{
			Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, 100))
            {
				Debug.Log("pressed "+hit.transform.gameObject.name);
			    // An object whose Renderer is switched off is not treated as a button, even if its
			    // collider still takes the ray.
			    if (hit.transform.gameObject.GetComponent<Renderer>() != null && !hit.transform.gameObject.GetComponent<Renderer>().enabled)
			        return;
                // The name tests are separate ifs rather than else-ifs, so every test runs on each
                // hit; an object can match at most one of them.
                if (hit.transform.gameObject.name == "resume")
                {
                    click.Play();
                    pauseProcessing();
                }

                if (hit.transform.gameObject.name == "quit")
                {
                    click.Play();
                    // The quit confirmation fades in while the main menu fades out, with both
                    // coroutines running side by side.
                    StartCoroutine(appear(quitMenu));
                    StartCoroutine(disappear(mainMenu));
                }

                if (hit.transform.gameObject.name == "restart")
                {
                    click.Play();
                    StartCoroutine(appear(restartMenu));
                    StartCoroutine(disappear(mainMenu));
                }

                //confirmation quit
                //yes
                if (hit.transform.gameObject.name == "quit yes")
                {
                    click.Play();
                    // Loads scene index 0 straight from the paused state, using the older
                    // Application.LoadLevel API.
                    Application.LoadLevel(0);
                }

                //cancel
                if (hit.transform.gameObject.name == "quit cancel")
                {
                    click.Play();
                    StartCoroutine(disappear(quitMenu));
                    StartCoroutine(appear(mainMenu));
                }

                //confirmation restart
                //cancel
                if (hit.transform.gameObject.name == "restart cancel")
                {
                    click.Play();
                    StartCoroutine(disappear(restartMenu));
                    StartCoroutine(appear(mainMenu));
                }

                if (hit.transform.gameObject.name == "restart yes")
                {
                    click.Play();
                    StartCoroutine(disappear(restartMenu));
                    // unPause runs before startFromLastCheckpoint, so enemies, ShootControl and
                    // MovingData receive their unpause messages before the checkpoint restart.
                    pauseProcessing();
                    GameObject.Find("Main Camera").GetComponent<MovingData>().startFromLastCheckpoint();
                }
            }
		}
	}
	
	/// <summary>
	/// Fires only if this object has a collider; clicking it toggles pause just as Escape does.
	/// </summary>
	void OnMouseDown()
	{
		pauseProcessing ();
	}
	
	void pauseProcessing() {
        // Set on both pause and unpause; the next ShootControl.Update that sees it clears it and
        // returns early, so that frame's click fires no shot.
        ShootControl.pauseshoot = true;
		if (!isPaused)
			pause ();
	   else
			unPause ();
		
		isPaused = !isPaused;
	}
	
	void pause()
	{
		mainCam.GetComponent<AudioSource> ().Pause ();
        gm.GetComponent<ShootControl>().enabled = false;
		GameObject.Find ("pauseMenu").GetComponent<Renderer> ().enabled = true;
        // SendMessage uses the default require-receiver option, so every Enemy-tagged object is
        // expected to have a pause method.
        foreach (var e in getEnemies()) e.SendMessage ("pause");
		gm.GetComponent<ShootControl>().SendMessage ("pause"); 
		mainCam.GetComponent<MovingData>().SendMessage ("doPause");
		StartCoroutine (appear (mainMenu));
	    // The purchase menu shows only while the "Purchased" key is missing or holds a value other
	    // than 1.
	    if (!PlayerPrefs.HasKey("Purchased") || PlayerPrefs.GetInt("Purchased") != 1)
	        StartCoroutine(appear(purchaseMenu));
    }
	
	void unPause()
	{
		mainCam.GetComponent<AudioSource> ().UnPause ();
        gm.GetComponent<ShootControl>().enabled = true;
		GameObject.Find ("pauseMenu").GetComponent<Renderer> ().enabled = false;
        foreach (var e in getEnemies()) e.SendMessage ("unPause");
		gm.GetComponent<ShootControl>().SendMessage ("unPause");
		mainCam.GetComponent<MovingData>().SendMessage ("unPause");
		StartCoroutine(disappear(mainMenu));
	    // purchaseMenu is faded out whether or not it was shown; disappear does not check the
	    // renderer first.
	    StartCoroutine(disappear(purchaseMenu));
    }
	
	GameObject[] getEnemies(){
		return GameObject.FindGameObjectsWithTag ("Enemy");
	}
	
	/// <summary>
	/// Fades each object in up to alpha 1 in steps of 0.1, one step per frame (a zero-second wait),
	/// so about ten frames per object. Objects are handled one after another, and the collider
	/// comes on only after the fade ends.
	/// </summary>
	IEnumerator appear(GameObject[] objects){
		foreach(GameObject obj in objects){
			if(!obj.GetComponent<Renderer>().enabled){
				obj.GetComponent<Renderer> ().enabled =true;
				float alpha = 0;
				while (alpha<1) {
					alpha = Mathf.Clamp01(alpha + 0.1f);
					if (obj.GetComponent<MeshRenderer>()!=null){
						obj.GetComponent<MeshRenderer>().material.color = new Color(obj.GetComponent<MeshRenderer>().material.color.r, obj.GetComponent<MeshRenderer>().material.color.g, obj.GetComponent<MeshRenderer>().material.color.b, alpha);
					}
					yield return new WaitForSeconds (0.0f);
					// A disappear that hid the object meanwhile is newer: this fade stops there.
					if (!obj.GetComponent<Renderer>().enabled) yield break;
				}
			}
			if (obj.GetComponent<Collider>()!=null){
				obj.GetComponent<Collider> ().enabled =true;
			}
		}
	}
	
	/// <summary>
	/// Steps alpha down by 0.2 per frame from 1 (1, 0.8, 0.6, ...), so it takes about five frames
	/// per object. The collider goes off after the first frame and the renderer only at the end.
	/// Objects are handled in order, and already hidden objects take the same frames.
	/// </summary>
	IEnumerator disappear(GameObject[] objects){
		foreach(GameObject obj in objects){
			float alpha = 1;
			while (alpha>0) {
				if (obj.GetComponent<MeshRenderer>()!=null){
					obj.GetComponent<MeshRenderer>().material.color = new Color(obj.GetComponent<MeshRenderer>().material.color.r, obj.GetComponent<MeshRenderer>().material.color.g, obj.GetComponent<MeshRenderer>().material.color.b, alpha);
				}
				yield return new WaitForSeconds (0.0f);
				if (obj.GetComponent<Collider>()!=null){
					obj.GetComponent<Collider> ().enabled =false;
				}
				alpha-=0.2f;
			}
			obj.GetComponent<Renderer> ().enabled =false;
		}
	}
}
