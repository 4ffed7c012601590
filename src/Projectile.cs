/*
 * A thrown object that hurts the player by distance rather than by collision. Awake turns off
 * collisions with every Enemy-tagged collider. Update sends getHit to the player and destroys
 * itself once within 0.5 units. getShot, sent by ShootControl's raycast, redirects the owning
 * Shooter's aim so the projectile veers away, then destroys it after 0.5 s.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	public Vector3 dir;
	public Vector3 location;
	public float speed;
	
	public Shooter shooter;

	private GameVariables variables;

	// Use this for initialization
	void Awake () {
	    variables = GameObject.Find("gm").GetComponent<GameVariables>();
	    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
	    foreach(GameObject enemy in enemies){
            // Only enemies that exist at spawn time are ignored; each enemy and this object need a
            // Collider.
            Physics.IgnoreCollision(enemy.GetComponent<Collider>(), GetComponent<Collider>());
        }
	}
	
	void Update () {
	    if (Vector3.Distance(variables.player.transform.position, transform.position) < 0.5f)
	        hitPlayer();
	}

	
	void getShot(){
        Debug.Log("knife shot");
        // Each axis gets 5 to 15 units, which Shooter.Update adds to the player's position as the
        // target, so the projectile turns away from the player for its last half second.
        shooter.offset = new Vector3(UnityEngine.Random.Range(5f, 15f), UnityEngine.Random.Range(5f, 15f), UnityEngine.Random.Range(5f, 15f));
	    Destroy (gameObject, 0.5f);
		AudioSource audio = GetComponent<AudioSource> ();
		if (null!=audio) audio.Play ();
	}
	
	void hitPlayer()
	{
        variables.player.SendMessage ("getHit", transform.position);
        Destroy(gameObject);
	}
}
