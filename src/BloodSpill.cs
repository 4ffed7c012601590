/*
 * Removes a blood effect shortly after it spawns: Start caches the SpriteRenderer and launches a
 * coroutine that fades and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BloodSpill : MonoBehaviour {

	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {

		spriteRenderer = GetComponent<SpriteRenderer> ();
		StartCoroutine (disappear ());
		Debug.Log ("Bloodspill spawn");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits 0.3 s, plays the fade clip on the Animation component, then destroys the object 0.5 s
	/// later, about 0.8 s after Start.
	/// </summary>
	IEnumerator disappear() {

		yield return new WaitForSeconds(0.3f);

		GetComponent<Animation>().Play("SpritefadeOpacity");
		yield return new WaitForSeconds(0.5f);

		Destroy(gameObject);
	}
}
