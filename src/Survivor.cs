using UnityEngine;

public class Survivor : MonoBehaviour {

    private bool isShot=false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void getShot ()
	{
		// Guard makes repeated shots a no-op, so the player is penalised only once per survivor.
		if (isShot) return;
		GetComponent<Animation>().Play ("survivor_die");
		isShot = true;
		// Shooting a survivor damages the player, using the survivor's position as the hit source.
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().getHit(transform.position);
		Destroy (gameObject, 4);
	}
}
