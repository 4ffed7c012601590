/*
 * Handles the player's gun. A left click raycasts from gameVariables.cameraObject's camera; any
 * hit not named "pause" costs a bullet. Hits on Enemy, Stuff, Projectile or Survivor tags get
 * getShot, and other hits leave a bullet hole for 7 s. With no bullets, a click spawns a "reload"
 * sprite and a shout instead. The A key or a phone shake reloads, but while UiChanger.isEaten the
 * same inputs count shakes toward pushing the eater off. PauseScript drives pause, unPause and the
 * static pauseshoot flag.
 */
using UnityEngine;

public class ShootControl : MonoBehaviour {
	
	protected GameVariables gameVariables;
	public Camera orthoCamera;
	/// <summary>
	/// Static, so one flag is shared by every instance, including the shooting-range subclass.
	/// </summary>
	public static bool pauseshoot = false;
	public Sprite[] gun_bullets;
	
	protected GameObject gunBarell;
	
	protected AudioSource shoot;
	protected AudioSource gunReload;
	protected AudioSource reloadShout;
    
    protected bool shookRight;
    protected bool isPaused;

	private float lastTimeShook = 0;
	private const float SHAKE_TIME_OUT = 0.9f;

	private int shakesCount = 0;
	private const int SHAKES_NEEDED_TO_MAKE = 4;
	
    // Use this for initialization
    public virtual void Start (){        
        // Needs at least three AudioSources on this object, in the order shot, reload, shout.
        AudioSource[] audio = GetComponents<AudioSource>();
        shoot = audio[0];
        gunReload = audio[1];
        reloadShout = audio[2];

        gameVariables = GetComponent<GameVariables>();
        float width = Screen.width;
        float height = Screen.height;
        gunBarell = (GameObject)Instantiate(Resources.Load("GunBarell"));
        gunBarell.transform.parent = orthoCamera.transform;
        // Anchors the barrel near the bottom right: on a 1400x800 screen it sits at (1300, 100)
        // pixels.
        gunBarell.transform.position = orthoCamera.ScreenToWorldPoint(new Vector3(width - width / 14, height / 8, 1));
    }
    
	// Update is called once per frame
	void Update () {  
	  
		if (Input.GetKeyDown(KeyCode.A))
			reload();

	    shakeDetection();
	    
		RaycastHit hit = new RaycastHit();
		
		// Checked after the reload key and shake detection, so those still work in the frame the
		// flag is consumed; only the click is skipped.
		if (pauseshoot)
		{
			pauseshoot = !pauseshoot;
			return;
		}

        //if we clicked mouse left button
        if (Input.GetMouseButtonDown(0) && UiChanger.isEnabled && gameVariables.health > 0)
		{
			if (gameVariables.bullets>0) {
                Ray ray = gameVariables.cameraObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			    if (Physics.Raycast (ray, out hit)) {
			        Debug.Log("click " + hit.transform.name);

                    // Checked only after a hit, so a paused click on empty space also spends
                    // nothing.
                    if (isPaused)
					    return;

				    if (hit.transform.name != "pause") {
						shoot.Play();
					    gameVariables.bullets--; //take away bullet
				        updateBullets();
				    }

				    // Getting shot for enemies (ninjas, e.t.c)
					if (hit.transform.tag == "Enemy" || hit.transform.tag == "Stuff" || hit.transform.tag == "Projectile" || hit.transform.tag == "Survivor") {
						Debug.Log ("shot");
				        hit.transform.gameObject.SendMessage ("getShot");
				    } else     //Else we just draw a bullet hole
				    {
				        try{
						    GameObject bullet_hole = (GameObject)Instantiate(Resources.Load ("BulletHole"), hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
						    Destroy (bullet_hole, 7f);
					    }
					    catch (System.Exception){}
				    }
			    }
			}
			else{
			    shoutReload();
		    }
		}
	}

    public void shakeDetection()
    {
        Vector3 dir = Input.acceleration;
        // A swing over +0.2 on z arms the flag, an exact 0 disarms it, and a swing under -0.2
        // while armed reloads once. For example, readings of 0.3 and then -0.3 give one reload.
        if (dir.z > 0.2f)
        {
            shookRight = true;
        }
        if (dir.z == 0)
        {
            shookRight = false;
        }
        if (dir.z < -0.2f && shookRight)
        {
            shookRight = false;
            reload();
        }
    }

    public virtual void shoutReload(){
		GameObject reload = (GameObject)Instantiate (Resources.Load ("reload"), orthoCamera.ScreenToWorldPoint (new Vector3(Screen.width-5*(Screen.width/25), Screen.height/6f, 1)), Quaternion.identity);
		Destroy (reload, 3);
		reloadShout.Play();
	}
        
	
	protected void updateBullets(){
		gunBarell.GetComponent<Animation>().Play ();
	    // The sprite is indexed by the bullet count, so gun_bullets needs MAX_BULLETS+1 entries,
	    // for 0 up to MAX_BULLETS.
	    GameObject.Find("BarellSprite").GetComponent<SpriteRenderer>().sprite = gun_bullets[gameVariables.bullets];
	}
    
    public void reload()
    {
        // The order matters: a dead player does nothing, an eaten player counts a shake instead of
        // reloading, and a disabled UI blocks a normal reload.
        if (gameVariables.health <= 0)
            return;

        //starting shake-off sequence
        if (UiChanger.isEaten)
        {
            shakeEaterOff();
            return;
        }

        if (!UiChanger.isEnabled)
            return;

        gunReload.Play();
        gameVariables.bullets = gameVariables.MAX_BULLETS;
        //destroy reload gameobj
        GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        // Removes the sprites that shoutReload spawned, which Unity names with a "(Clone)" suffix.
        for (int i = 0; i < objects.Length; i++)
        {
				if (objects [i].name == "reload(Clone)") {
					Destroy (objects [i]);
				}
        }
        updateBullets();
    }
    
	public void pause()
	{
		isPaused = true;
	}
	
	public void unPause()
	{
		isPaused = false;
	}

	private void shakeEaterOff(){
		// A zero lastTimeShook means no run is in progress. Each call within 0.9 s of the previous
		// one counts, and a longer gap resets both values without counting that call. For example,
		// calls at 1.0, 1.5, 2.0 and 2.4 s give counts 1 to 4, and the fourth shakes the eater
		// off.
		if (lastTimeShook == 0) {
			lastTimeShook = Time.time;
			shakesCount++;
		} else {
			if (Time.time - lastTimeShook > SHAKE_TIME_OUT) {
				Debug.Log("просрочили");
				shakesCount = 0;
				lastTimeShook = 0;
				return;
			}
				
			Debug.Log ("трясём");
			lastTimeShook = Time.time;
			shakesCount++;

			if (shakesCount >= SHAKES_NEEDED_TO_MAKE) {
				Debug.Log ("Shaken off");
				var enemies = GameObject.FindGameObjectsWithTag("Enemy");
				foreach(var enemy in enemies)
				{
					UiChanger.playerIsEaten(false);

					// Only enemies whose name contains "Yaku" are pushed back, and each of them
					// needs a ZombieBehavior.
					if (enemy.name.Contains("Yaku")){
						enemy.GetComponent<ZombieBehavior>().pushBackEater();
					}
				}
			}
		}
	}
}
