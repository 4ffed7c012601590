/*
 * Counts the player's hits against the shared GameVariables.health on "gm", shows health as five
 * heart sprites parented to orthoCamera, and plays the death sequence. getHit adds a blood
 * overlay, lowers health and calls updateHearts. At zero, updateHearts sets die and a fall point
 * one unit below this object. Update then slows Time.timeScale, moves the main camera toward the
 * fall point and pulls red fog in until it freezes time and fades in the game-over menu. resetLife
 * restores health and every heart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerHealth : MonoBehaviour {
	
	private GameVariables gameVariables;
	public Camera orthoCamera;
    public Camera mainCamera;
    public bool die;
    public GameObject[] gameOverMenu;
    public GameObject[] gameWonMenu;
	private float height = Screen.height;
	private float width = Screen.width;
	/// <summary>
	/// Heart i stays visible while health is greater than i, so the array length must cover
	/// MAX_HEALTH.
	/// </summary>
	private GameObject[] hearts = new GameObject[5];
    private Vector3 fallPosition = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
        // Both end menus start fading out so they begin hidden and appear can later fade them in.
        StartCoroutine(disappear(gameOverMenu));
        StartCoroutine(disappear(gameWonMenu));

		gameVariables = GameObject.Find ("gm").GetComponent<GameVariables> ();
		
		float width = Screen.width;
        float height = Screen.height;
        
		for (int i=0;i<hearts.Length; i++)
		{
			hearts[i] = (GameObject)Instantiate(Resources.Load("heart"));
			hearts[i].transform.parent = orthoCamera.transform;
			// Hearts line up along the top right: on a 1000-pixel-wide screen x runs from
			// 1000-5*50 = 750 for i=0 to 950 for i=4, at 90% of the screen height.
			hearts[i].transform.position = orthoCamera.ScreenToWorldPoint(new Vector3(width - (5-i)*(width/20), height-height/10, 1));
			hearts[i].GetComponent<Animation>().Play("heartbeat");
		}
	}
	
	// Update is called once per frame
    void Update () { 
		// Time.deltaTime is scaled by timeScale, so each step shrinks as time slows and the decay
		// is roughly exponential: going from 1 to 0.1 takes about ln 10 ≈ 2.3 real seconds.
		if (die && Time.timeScale>0) {
			Time.timeScale -= Time.deltaTime;
            // The lerp factor of 7*deltaTime moves the camera a shrinking fraction of the
            // remaining distance each frame, so it eases toward fallPosition.
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, fallPosition, 7.0f*Time.deltaTime);
            RenderSettings.fogColor = Color.red;
		    Debug.Log("DIE RenderSettings.fogColor=" + RenderSettings.fogColor);
            RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, 0.3f, 0.1f*Time.deltaTime);
            Debug.Log("die distance = "+Vector3.Distance(mainCamera.transform.position, fallPosition));
			// Snapping to exactly 0 makes the timeScale>0 test fail from the next frame on, so the
			// game-over fade starts only once.
			if (Time.timeScale < 0.1f) {
				Time.timeScale = 0;
                StartCoroutine(appear(gameOverMenu));
			}
		}
    }

    /// <summary>
    /// Fades in the win menu; nothing in this class calls it.
    /// </summary>
    public void gameWon()
    {
        StartCoroutine(appear(gameWonMenu));
    }
	
	public void getHit(Vector3 pos)
	{
        Debug.Log("Get hit");
        GameObject loss = (GameObject)Instantiate(Resources.Load("bloodspill"));
        loss.transform.parent = orthoCamera.transform;
        loss.transform.localPosition = new Vector3(0, 0, 1);
        // Health can go below zero after more hits. updateHearts handles that by only hiding a
        // heart while health is 0 or more.
        gameVariables.health--;
        updateHearts();
	}
	
	void updateHearts(){
        Debug.Log("now gameVariables.health=" + gameVariables.health + " hearts.ln=" + hearts.Length);
		if (gameVariables.health >= 0){
            // Heart at index health hides. With 5 hearts and health now 3, hearts[3] hides,
            // leaving indexes 0 to 2 shown.
            hearts[gameVariables.health].GetComponent<SpriteRenderer>().enabled = false;
		}  
		// The !die guard makes the fall point and the release from being eaten happen only once,
		// even if later hits push health lower.
		if (gameVariables.health <= 0 && !die) {
			die = true;
			// Uses this object's position at the moment of death, and Update keeps moving the
			// camera toward it.
			fallPosition = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);

            ///если игра закончена, отключить еду, спрятаться ИИ
		    if (UiChanger.isEaten)
		    {
                UiChanger.playerIsEaten(false);
		    }
        }
	}

	void OnTriggerEnter(Collider coll){
        Debug.Log("coll tag=" + coll.tag);
    }

	/// <summary>
	/// Fades out the game-over menu, sets health back to MAX_HEALTH and turns every heart back on.
	/// </summary>
	public void resetLife(){
        StartCoroutine(disappear(gameOverMenu));
		gameVariables.health = gameVariables.MAX_HEALTH;
        foreach (var heart in hearts)
            heart.GetComponent<SpriteRenderer>().enabled = true;
	}

    /// <summary>
    /// Same fade-in as in PauseScript, but with no check inside the loop, so a disappear on the
    /// same object does not cut it short.
    /// </summary>
    IEnumerator appear(GameObject[] objects)
    {
        foreach (var obj in objects)
        {
            if (!obj.GetComponent<Renderer>().enabled)
            {
                obj.GetComponent<Renderer>().enabled = true;
                float alpha = 0;
                while (alpha < 1)
                {
                    alpha = Mathf.Clamp01(alpha + 0.1f);
                    if (obj.GetComponent<MeshRenderer>() != null)
                    {
                        obj.GetComponent<MeshRenderer>().material.color = new Color(obj.GetComponent<MeshRenderer>().material.color.r, obj.GetComponent<MeshRenderer>().material.color.g, obj.GetComponent<MeshRenderer>().material.color.b, alpha);
                    }
                    yield return new WaitForSeconds(0.0f);
                }
            }
            if (obj.GetComponent<Collider>() != null)
            {
                obj.GetComponent<Collider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Steps alpha down 0.2 per frame over about five frames. The collider goes off after the first
    /// frame and the renderer at the end.
    /// </summary>
    IEnumerator disappear(GameObject[] objects)
    {
        foreach (var obj in objects)
        {
            float alpha = 1;
            while (alpha > 0)
            {
                if (obj.GetComponent<MeshRenderer>() != null)
                {
                    obj.GetComponent<MeshRenderer>().material.color = new Color(obj.GetComponent<MeshRenderer>().material.color.r, obj.GetComponent<MeshRenderer>().material.color.g, obj.GetComponent<MeshRenderer>().material.color.b, alpha);
                }
                yield return new WaitForSeconds(0.0f);
                if (obj.GetComponent<Collider>() != null)
                {
                    obj.GetComponent<Collider>().enabled = false;
                }
                alpha -= 0.2f;
            }
            obj.GetComponent<Renderer>().enabled = false;
        }
    }
}
