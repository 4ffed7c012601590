/*
 * Drives one enemy: Update walks it toward endPosition, and once within half a unit it either runs
 * the attack coroutine, starts its Shooter, or, for eaters, pulls the main camera into the eater
 * model's pose and hurts the player every two seconds until UiChanger.isEaten clears.
 * OnAnimatorMove moves it forward only in the walk state, and getShot counts health down to die,
 * which ends the eaten state and returns the camera to the current waypoint. Timing loops advance
 * only while anim.speed is non-zero, so pause, which zeroes it, also freezes attacks and dying.
 */
using UnityEngine;
using System.Collections;

public class ZombieBehavior : MonoBehaviour {


	[HideInInspector] public Animator anim;
	private GameObject gm;
	private GameVariables variables;
	[HideInInspector] public HashIDs hash;

	[HideInInspector] public Transform playerTransform;
	public float hitLength; // for 100%
	private bool isHitting = false;
	private bool turned  = false;
	private float animSpeeedBeforePauseToRestoreItBack=-1;

	public float runSpeed=4; 
	public int health = 2;
	
	
	public bool isShooter = false;
	private Shooter shooter;
    public bool isDownAtStart = false;
    public int downWaiter = 0;

	private float distance;
	[HideInInspector] public Vector3 endPosition;
	[HideInInspector] public Vector3 startPosition;
	
	private bool reachedEndPosition = false;

    public float dyingTime = 1.5f;
    [HideInInspector] public Transform cameraObject;
    private Transform head;
    private float eatingTicker;
    private const float EATING_TIME_DAMAGE = 2f;

    private AudioSource walkSound, attackSound, hitSound, dieSound;

	/// <summary>
	/// Needs at least two AudioSources on the object in walk-then-attack order, a gm object with
	/// HashIDs and GameVariables, and a Player-tagged object.
	/// </summary>
	void Awake()
	{
        foreach (Transform child in this.gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name == "Head")
            {
                head = child;
                Debug.Log(" head = " + child.name);
            }
        }
        AudioSource[] sounds = GetComponents<AudioSource>();
        walkSound = sounds[0];
        attackSound = sounds[1];

        gm = GameObject.Find ("gm");
		anim = GetComponent<Animator>();
		hash = gm.GetComponent<HashIDs>();
		variables = gm.GetComponent<GameVariables> ();
		playerTransform = variables.player.transform;
        cameraObject = variables.cameraObject.transform;
		startPosition = transform.position;
        // Zombies ignore collisions with each other and with the player; the check skips pairing a
        // collider with itself.
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in zombies)
        {
            if (go.GetComponent<Collider>() != this.gameObject.GetComponent<Collider>())
                Physics.IgnoreCollision(go.GetComponent<Collider>(), this.gameObject.GetComponent<Collider>());
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Physics.IgnoreCollision(player.GetComponent<Collider>(), this.gameObject.GetComponent<Collider>());
        // For Shooter-type zombies isShooter follows whether a Shooter component exists; for other
        // types the inspector value stays.
        if (GetComponent<ZombieType>().zombieType == ZombieType.Type.Shooter)
        {
            shooter = gameObject.GetComponent<Shooter>();
            if (shooter != null)
            {
                isShooter = true;
            }
            else
            {
                isShooter = false;
            }
        }
		


	}
	
	// Update is called once per frame
	 void Update () 
	{

		// A zombie placed down at start stands up on its first Update and only begins moving on
		// the next frame.
		if (!isDownAtStart)
		{
			distance = Vector3.Distance(endPosition, transform.position);
			// reachedEndPosition latches, so once arrived the zombie does not walk again unless
			// pushBackEater clears it.
			if (distance >0.5f && !reachedEndPosition)
			{
				anim.SetBool(hash.walkbool, true);
                if (!walkSound.isPlaying)
                    walkSound.Play();
				anim.SetBool(hash.attackBool, false);
				// Facing is flattened to the y rotation so the zombie doesn't tilt toward a higher
				// or lower endPosition.
				if (!turned) 
				{
					transform.LookAt(endPosition);
					transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0); 
				}

			}
			else
			{
				
				reachedEndPosition = true;
				if (isShooter) transform.LookAt(new Vector3(playerTransform.position.x, transform.position.y, playerTransform.position.z));

				// isHitting keeps a new attack coroutine from starting each frame while one runs;
				// the dead and hit states also block it.
				if (!isHitting) 
				{
					if (anim.GetCurrentAnimatorStateInfo (0).nameHash != hash.deadState) {
						if (anim.GetCurrentAnimatorStateInfo (0).nameHash != hash.hitState) {
							if (!isShooter) 
							{
								anim.SetBool(hash.attackBool, true); 
								StartCoroutine(attack());
							} else if (shooter != null) shooter.start = true;
						}
					}
				}
				
			}
		}
		else
		{
			anim.CrossFade ("standup", 0);
			anim.SetBool(hash.fakeDeadbool, false);
            isDownAtStart = false;
		}
	}
	
	/// <summary>
	/// Shots while lying down at start or in the fake-dead state cost nothing. With health 2, the
	/// first shot triggers the hit animation and the second starts dying.
	/// </summary>
	void getShot()
	{
        if (isDownAtStart || anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.fakeDeadState) return;
		health--;
		if (health <=0) 
		{
			anim.SetBool(hash.deadBool, true);
			StartCoroutine(die());
		}
		else
		{
			anim.SetTrigger(hash.hitTrigger);
			// Clearing isHitting makes a running attack loop break early, so the interrupted blow
			// deals no damage.
			isHitting = false;
		}
	}




	
	/// <summary>
	/// Replaces root motion: in the walk state and when not paused, it moves the zombie forward
	/// runSpeed units per second, capped at one unit per frame.
	/// </summary>
	void OnAnimatorMove()
	{
		if (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.walkState)
		if (anim.speed !=0){
			Vector3 newPos = transform.position;
			newPos += transform.forward * runSpeed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, newPos, 1);
		}
	}
    /// <summary>
    /// Rotates and moves the main camera toward the given pose at 150 degrees and 150 units per
    /// second.
    /// </summary>
    IEnumerator playerStandFromEat(Vector3 pos, Quaternion targetRot)
    {
        bool reach = false;
        while (!reach)
        {
            Camera.main.transform.rotation = Quaternion.RotateTowards(Camera.main.transform.rotation, targetRot, 150f * Time.deltaTime);
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, pos, 150f * Time.deltaTime);
            yield return new WaitForSeconds(0.01f);
            // Stops once at the position and within 1 degree, then snaps exactly to the rotation.
            if (Quaternion.Angle(Camera.main.transform.rotation, targetRot) < 1 && Camera.main.transform.position == pos)
            {
                reach = true;
            }
        }
        Camera.main.transform.rotation = targetRot;
    }

    /// <summary>
    /// One attack: the first call faces the player and freezes the Rigidbody; eaters then take over
    /// the camera before the timed blow.
    /// </summary>
    IEnumerator attack()
    {
        isHitting = true;
        if (!turned)
        {
            turned = true;
            if (!isShooter) transform.LookAt(new Vector3(playerTransform.position.x, transform.position.y, playerTransform.position.z));
            // Freezing every position and rotation axis keeps the attacking zombie in place.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
        }
        if (walkSound.isPlaying) walkSound.Stop();
        attackSound.Play();
        // Eaters glide the camera to the eater model matching the current waypoint, turning by
        // Lerp and moving 10 units per second; arriving within 0.01 units starts the eaten state.
        if (GetComponent<ZombieType>().zombieType == ZombieType.Type.Eater)
        {
            
            bool reach = false;
            EatersModel newPosMod = getEatersModel(); 
            Vector3 newPos = newPosMod.neededPosition;
            Vector3 newRot = newPosMod.eulerRotation;
            Quaternion targetRot = Quaternion.Euler(newRot);
            while(!reach)
            {                
                Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, targetRot, 10f * Time.deltaTime);
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, newPos, 10f * Time.deltaTime);
                yield return new WaitForSeconds(0.01f);              
                if (Mathf.Abs (Vector3.Distance(Camera.main.transform.position, newPos )) < 0.01f)
                {    
                    reach = true;
                    UiChanger.playerIsEaten(true);
                }
            }
            
            // While eaten, eatingTicker adds deltaTime on each step and sends getHit each time it
            // reaches EATING_TIME_DAMAGE, then resets.
            while (UiChanger.isEaten)
            {
                eatingTicker += Time.deltaTime;
                if (eatingTicker >= EATING_TIME_DAMAGE)
                {
                    eatingTicker = 0f;
                    variables.player.SendMessage("getHit", transform.position);
                }
                yield return new WaitForSeconds(0.01f);
                
            }
            Camera.main.transform.rotation = Quaternion.Euler(newRot);
            
            // Yielding a value only waits a frame, so the coroutine then continues into the timed
            // blow below.
            yield return false;
        }

        // The wind-up is split into 100 waits of hitLength/100 seconds, counted only while
        // unpaused; with hitLength 1.2, each wait is 0.012 s.
        float percent = hitLength / 100;
        for (int i = 0; i < 100; )
        {
            yield return new WaitForSeconds(percent);
            if (anim.speed != 0)
            {
                i++;
                if (!isHitting) break;
            }
        }
        // A hit during the wind-up drops the blow.
        if (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.hitState)
        {
            isHitting = false;
            yield break;
        }

        if (anim.GetCurrentAnimatorStateInfo(0).nameHash != hash.deadState)
        if (isHitting)
        {
            variables.player.SendMessage("getHit", transform.position);
        }
        // Waits out the rest of the current state: a 2 s state with hitLength 1.2 waits 0.8 s
        // before another attack can start.
        AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
        float endWait = state.length - hitLength;
        yield return new WaitForSeconds(endWait);
        isHitting = false;
    }
	
	/// <summary>
	/// Ends any eating at once, then destroys the zombie after dyingTime of unpaused time, counted
	/// in 0.02 s steps.
	/// </summary>
	IEnumerator die()
	{
        UiChanger.playerIsEaten(false);
		standUpAfterEating();
		float percent = 0.02f;
		for (float i = 0; i < dyingTime; )
		{
			yield return new WaitForSeconds(percent);
			if (anim.speed != 0){ i+=percent; }
		}
		Destroy (gameObject);
	}
	
	
	public void pause()
	{
		// The saved speed lets unPause restore it; the field's initial -1 means pause never ran.
		animSpeeedBeforePauseToRestoreItBack = anim.speed;
		anim.speed = 0;
		GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
	}
	
	public void unPause()
	{
		if (animSpeeedBeforePauseToRestoreItBack!=-1)
		anim.speed = animSpeeedBeforePauseToRestoreItBack;
	}

    /// <summary>
    /// Returns the eater model whose index equals the route's current waypoint, or null if none
    /// matches.
    /// </summary>
    private EatersModel getEatersModel()
    {
        
        WayPointKeeper keeper = GameObject.Find("PlayerRoute").GetComponent<WayPointKeeper>();
        foreach (EatersModel model in WayPointKeeper.eaters)
        {
            if (model.index == keeper.index)
                return model;
        }
        return null;
    }

    /// <summary>
    /// Sends the eater back to startPosition and clears the arrival and turn flags so it walks in
    /// again, while the camera returns to the current waypoint.
    /// </summary>
    public void pushBackEater()
    {
        reachedEndPosition = false;
        turned = false;
        transform.position = startPosition;
        standUpAfterEating();
    }

    /// <summary>
    /// Returns the camera to the pose of the current waypoint model; a PlayerRoute object with
    /// WayPointKeeper must exist.
    /// </summary>
    public void standUpAfterEating()
    {
        isHitting = false;
        anim.SetBool(hash.attackBool, false);
        WayPointKeeper keeper = GameObject.Find("PlayerRoute").GetComponent<WayPointKeeper>();
        Vector3 newPos = keeper.array[keeper.index].transform.position;
        Quaternion targetRot = keeper.array[keeper.index].transform.rotation;
        StartCoroutine(playerStandFromEat(newPos, targetRot));
    }
}
