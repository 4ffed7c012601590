/*
 * Drives an enemy that throws at the player. While start is set and nothing is in flight,
 * shootCooler builds up outside the attack state and only while the animator is running. Past
 * shootCoolDown, ThrowProjectile plays the attack, waits, and spawns the projectile unless the
 * enemy is dead. Update then flies the projectile toward the player plus offset, spinning it. Once
 * it is destroyed, shoot and offset reset.
 */
using UnityEngine;
using System.Collections;

public class Shooter : MonoBehaviour {
	public bool shoot = false;
	public bool start;
	public float moveSpeed = 1.2f;
	public float rotationsPerMinute = 2000.0f;
	public Vector3 offset = new Vector3(0, 0, 0);
	public Animator anim;
	public HashIDs hash;
	public float shootCoolDown = 2.0f;
	public GameObject projectile;
	private Transform player;

    public float waitAfterAttackAnimation;

	private bool throwSequenceIsBusy = false;

	private float shootCooler = 0;

    public string projectileResourceName;

    void Awake ()
	{
		anim = GetComponent<Animator> ();
		hash = GameObject.Find("gm").GetComponent<HashIDs>();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A destroyed projectile compares equal to null under Unity's object equality, which ends
		// the throw and clears any offset that getShot set.
		if (shoot && projectile==null && ! throwSequenceIsBusy) {
			shoot = false;
			offset = new Vector3(0,0,0);
		}

		if (start && ! shoot) {
		    bool isInAttackState = anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.attackState;
		    if (!isInAttackState){
                if(anim.speed != 0) shootCooler+=Time.deltaTime;
				
				if (shootCooler > shootCoolDown){
					StartCoroutine(ThrowProjectile());
				}
			}
		}
		
		if (shoot && start && !throwSequenceIsBusy && anim.speed!=0) {
			projectile.transform.position = Vector3.MoveTowards(projectile.transform.position, player.position + offset, Time.deltaTime * moveSpeed);
			if (projectile.transform.name != "axe") {
				// Spins at 6 degrees per second for each rpm, so the default 2000 gives 12000
				// degrees per second. "axe" spins about y, everything else about x.
				projectile.transform.Rotate (-6 * rotationsPerMinute * Time.deltaTime, 0, 0);
			} else {
				projectile.transform.Rotate (0, 6 * rotationsPerMinute * Time.deltaTime, 0);
			}
		}
	}

	IEnumerator ThrowProjectile(){
		throwSequenceIsBusy = true;
		shootCooler = 0.0f;
		Debug.Log("throw");
		anim.SetBool (hash.attackBool, true);
        anim.SetBool(hash.walkbool, false);
        shoot = true;
        // Splits the wait into 100 ticks, for example 1.5 s gives 0.015 s each; a tick counts only
        // while anim.speed is not 0, so a paused animator stretches the wait.
        float percent = waitAfterAttackAnimation/100;
        for (int i = 0; i < 100; )
        {
            yield return new WaitForSeconds(percent);
            if (anim.speed != 0)
                i++;
        }
        bool isInDeadState = anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.deadState;
        // If the enemy died during the wait, throwSequenceIsBusy stays true and no projectile is
        // made, so this enemy starts no further throws.
        if(!isInDeadState)
        {
			// Spawns one unit up and two units ahead of the enemy; the resource must carry a
			// Projectile component.
			projectile = (GameObject)Instantiate(Resources.Load(projectileResourceName), transform.position + new Vector3(0, 1, 0) + transform.forward * 2, Quaternion.Euler (0,-180,-90));
            projectile.GetComponent<Projectile>().shooter = this;

            anim.SetBool(hash.attackBool, false);

            throwSequenceIsBusy = false;
        }
    }
}
