/*
 * Loading screen: starts an asynchronous load of getLevel's scene with activation held back, then
 * shows a capped percentage on the TextMesh named Progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

	int pRounded;
	float timeCounter;
	int prevProunded;

	TextMesh progress;

	public static AsyncOperation asyncLoad;

	void Start () {


		progress = GameObject.Find ("Progress").GetComponent<TextMesh> ();

		Debug.Log (" start");
		asyncLoad = SceneManager.LoadSceneAsync (getLevel());
		// Activation stays off until another component sets allowSceneActivation on the static
		// asyncLoad, so isDone stays false and the loop keeps running.
		asyncLoad.allowSceneActivation = false;
		StartCoroutine (launchLevel ());
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator launchLevel(){

		while (!asyncLoad.isDone) {

			yield return new WaitForSeconds (0.1f);
			timeCounter += Time.deltaTime;

			int add = (int)(timeCounter/2f);

			// While activation is held, Unity stops progress at 0.9, so the shown value is 90 plus
			// one for every two units of timeCounter, capped at 99; for example, timeCounter 4.3
			// gives 92.
			float p = asyncLoad.progress * 100f;
			pRounded = Mathf.RoundToInt (p);

			int total = pRounded + add;
			if (total > 99) {
				total = 99;
			}

			string perc = total.ToString();
			progress.text = perc + " %";

			Debug.Log (" loading .." + perc + " %");
			yield return true;
		}
	}

	private string getLevel(){

		if (!PlayerPrefs.HasKey ("CurrentLevel")) {
			PlayerPrefs.SetString ("CurrentLevel", "sovhoz");
		}
		if (PlayerPrefs.GetString ("CurrentLevel") == "sovhoz") {
			return "sovhoz";
		} else {
			return "sovhoz";
		}
	}


}
