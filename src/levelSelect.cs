/*
 * Runs a Unity menu scene. Awake hides the menu groups, restores or seeds the saved quality level,
 * registers with MyIAPManager and starts init, which shows the main menu after a timed intro.
 * Update raycasts from levelcamera on each left click and acts on the hit object's name: quality
 * choice, premium purchase, start or continue, area choice and reset, several of which write
 * "CurrentLevel" to PlayerPrefs and load a scene. The appear and disappear coroutines fade groups
 * in and out and switch their renderers and colliders. Purchase callbacks show a short-lived
 * dialog and hide the premium group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelSelect : MonoBehaviour, PurchaseInterface {

	float w;
	float h;

	public GameObject[] mainUi;
	/// <summary>
	/// Each array is one menu group that is shown or hidden as a whole. In qualityUi, element 0 is
	/// never treated as an option, and element k+1 stands for quality level k.
	/// </summary>
	public GameObject[] qualityUi;
	public GameObject[] startUi;
	public GameObject[] areaChooseUi;
	public GameObject[] premiumUi;
	public GameObject[] resetUi;
	public Camera levelcamera;
	GameObject purchaseDialog;
	TextMesh purchaseDialogText;
	/// <summary>
	/// Red marks the selected quality entry, grey marks a disabled Start Over, and white resets the
	/// quality entries.
	/// </summary>
	Color redColor = new Color(0.667f, 0.29f, 0.29f, 1);
	Color greyColor = new Color(0.38f, 0.38f, 0.38f, 1);
	Color whiteColor = new Color(1, 1, 1, 1);


	void Awake () {
		h = Screen.height;
		w = Screen.width;
		GameObject.Find("Hand").GetComponent<Renderer>().enabled = false;
		StartCoroutine(disappear(startUi));
		StartCoroutine(disappear(qualityUi));
		StartCoroutine(disappear(areaChooseUi));
		StartCoroutine(disappear(premiumUi));
		StartCoroutine(disappear(resetUi));
		// With no saved value, level 3 is applied and stored, so later reads always find a key.
		if (PlayerPrefs.HasKey("Quality"))
		{
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality"));
		}
		else
		{
			QualitySettings.SetQualityLevel(3);
			PlayerPrefs.SetInt("Quality", 3);
		}


		// Renderers are switched off directly, because appear only fades in objects whose renderer
		// is disabled.
		foreach (GameObject obj in mainUi)
		{
			obj.GetComponent<Renderer>().enabled = false;
		}

		//debugging purposes
		Debug.Log(GameObject.Find("Start Over").GetComponent<TextMesh>().color);

		setQualityLabel();
		StartCoroutine(init());
		// Without this assignment the purchase callbacks at the end of the class would not be
		// reached.
		GameObject.Find("levelSelect").GetComponent<MyIAPManager>().purchaseListener = this;

		
	}

	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = levelcamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100))
			{
				Debug.Log("pressed " + hit.transform.gameObject.name);
				// Clicks on hidden objects are ignored. disappear turns colliders off only after
				// its first wait, so a fading object could still be hit. Objects without a
				// Renderer pass this check.
				if (hit.transform.gameObject.GetComponent<Renderer>() != null && !hit.transform.gameObject.GetComponent<Renderer>().enabled)
				{
					return;
				}

				GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				if (hit.transform.gameObject.name == "QualitySettingsHolder")
				{
					qualityTouch();
				}

				// Maps the hit entry to a level by subtracting one. For example, hitting
				// qualityUi[2] calls setQuality(1).
				for (int k = 0; k < qualityUi.Length; k++)
				{
					if (hit.transform.gameObject.name == qualityUi[k].name && k != 0)
					{
						setQuality(k - 1);
					}
				}

				if (hit.transform.gameObject.name == "Premium Holder")
				{
					Debug.Log("pressed iap");
					if (MyIAPManager.IsPaid)
					{
						return;
					}
					GameObject.Find("levelSelect").GetComponent<MyIAPManager>().PurchasePremiumIAP();
				}

				//START BUTTON PRESSED
				if (hit.transform.gameObject.name == "Start")
				{
					StartCoroutine(disappear(new GameObject[]{ hit.transform.gameObject}));
					StartCoroutine(disappear(qualityUi));
					// A missing key and an empty string are handled the same way: the label reads
					// "Start" and Start Over is greyed out and made unclickable.
					string hasLevel = string.Empty;
					if (PlayerPrefs.HasKey("CurrentLevel"))
					{
						hasLevel = PlayerPrefs.GetString("CurrentLevel");
					}

					if (hasLevel != string.Empty)
					{
						GameObject.Find("Continue_Start").GetComponent<TextMesh>().text = "Continue";
					}
					else
					{
						GameObject.Find("Continue_Start").GetComponent<TextMesh>().text = "Start";
						GameObject.Find("Start Over").GetComponent<TextMesh>().color = greyColor;
						GameObject.Find("Start Over").GetComponent<BoxCollider>().enabled = false;
					}
					StartCoroutine(appear(startUi));
				}

				//CONTINUE
				if (hit.transform.gameObject.name == "Continue_Start")
				{
					// The label decides the action. "Start" seeds CurrentLevel with "sovhoz"
					// first, while "Continue" loads with the level already saved.
					if (hit.transform.gameObject.GetComponent<TextMesh>().text == "Start")
					{
						PlayerPrefs.SetString("CurrentLevel", "sovhoz");
						SceneManager.LoadScene("LevelLoad");
					}
					else
					{
						SceneManager.LoadScene("LevelLoad");
					}
				}

				//ChooseArea
				if (hit.transform.gameObject.name == "Area Select")
				{
					StartCoroutine(disappear(startUi));
					StartCoroutine(appear(areaChooseUi));
				}
				//Area1
				if (hit.transform.gameObject.name == "Area1")
				{
					PlayerPrefs.SetString("CurrentLevel", "sovhoz");
					SceneManager.LoadScene("LevelLoad");
				}

				//Area 2
				if (hit.transform.gameObject.name == "Area2")
				{

				}

				//Start Over
				if (hit.transform.gameObject.name == "Start Over")
				{
					// The confirmation appears only when a saved level exists.
					if (PlayerPrefs.HasKey("CurrentLevel"))
					{
						StartCoroutine(appear(resetUi));
					}
				}


				// Resets CurrentLevel, deletes the PlayerPrefs entry keyed by that level name, and
				// then loads AsyncLevelLoad rather than LevelLoad.
				if (hit.transform.gameObject.name == "Reset Yes")
				{
					PlayerPrefs.SetString("CurrentLevel", "sovhoz");
					PlayerPrefs.DeleteKey("sovhoz");
					SceneManager.LoadScene("AsyncLevelLoad");
				}
				if (hit.transform.gameObject.name == "Reset No")
				{
					StartCoroutine(disappear(startUi));
					StartCoroutine(disappear(resetUi));
					StartCoroutine(appear(mainUi));
				}

				if (hit.transform.gameObject.name == "Area Back")
				{
					StartCoroutine(disappear(areaChooseUi));
					StartCoroutine(appear(mainUi));
				}

			}
		}



	}

	/// <summary>
	/// The highlight is placed at GetQualityLevel()+1, so it follows the level that was actually
	/// applied, not the requested index.
	/// </summary>
	void setQuality(int quality)
	{
		foreach (GameObject obj in qualityUi)
		{
			obj.GetComponent<TextMesh>().color = whiteColor;
		}
		QualitySettings.SetQualityLevel(quality);
		PlayerPrefs.SetInt("Quality", quality);
		qualityUi[QualitySettings.GetQualityLevel() + 1].GetComponent<TextMesh>().color = redColor;
		setQualityLabel();
		StartCoroutine(disappear(qualityUi));
		StartCoroutine(appear(mainUi));
	}

	/// <summary>
	/// Hides the other groups and marks the current level's entry before fading the options in.
	/// </summary>
	void qualityTouch()
	{
		StartCoroutine(disappear(mainUi));
		StartCoroutine(disappear(startUi));
		StartCoroutine(disappear(areaChooseUi));
		StartCoroutine(disappear(resetUi));
		Debug.Log("qual =" + qualityUi[QualitySettings.GetQualityLevel() + 1].GetComponent<TextMesh>().text); 
		qualityUi[QualitySettings.GetQualityLevel() + 1].GetComponent<TextMesh>().color = redColor;
		StartCoroutine(appear(qualityUi));
	}

	/// <summary>
	/// Waits 3 seconds, reveals the hand and plays its sound, then waits 2 more seconds before
	/// showing the main menu. The premium group is shown only while unpaid.
	/// </summary>
	IEnumerator init()
	{
		
		yield return new WaitForSeconds(3);
		GameObject.Find("Hand").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Hand").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2);
		StartCoroutine(appear(mainUi));
		if (!MyIAPManager.IsPaid)
		{
			StartCoroutine(appear(premiumUi));
		}
	}

	/// <summary>
	/// Objects fade one after another, not together. Alpha rises by 0.1 every 0.02 seconds, in ten
	/// steps, and is clamped at 1. An object that is already visible skips the fade but still has
	/// its collider enabled.
	/// </summary>
	IEnumerator appear (GameObject[] objects)
	{
		foreach (GameObject obj in objects)
		{
			if (!obj.GetComponent<Renderer>().enabled)
			{
				obj.GetComponent<Renderer>().enabled = true;
				float alpha = 0f;
				while (alpha < 1f)
				{
					alpha = Mathf.Clamp01(alpha + 0.1f);
					if (obj.GetComponent<MeshRenderer>() != null)
					{
						obj.GetComponent<MeshRenderer>().material.color = new Color(obj.GetComponent<MeshRenderer>().material.color.r, obj.GetComponent<MeshRenderer>().material.color.g, obj.GetComponent<MeshRenderer>().material.color.b, alpha);
					}
					yield return new WaitForSeconds(0.02f);
				}
			}
			if (obj.GetComponent<Collider>() != null)
			{
				obj.GetComponent<Collider>().enabled = true;
			}

			
		}
	}
	/// <summary>
	/// Alpha falls by 0.2 after each 0.02 second wait until it is no longer above zero, which takes
	/// about five steps per object, applied in sequence. The renderer is disabled only at the end,
	/// so Update's visibility check passes until then.
	/// </summary>
	IEnumerator disappear(GameObject[] objects)
	{

		foreach (GameObject obj in objects)
		{
			float alpha = 1f;
			while (alpha > 0f)
			{
				if (obj.GetComponent<MeshRenderer>() != null)
				{
					obj.GetComponent<MeshRenderer>().material.color = new Color(obj.GetComponent<MeshRenderer>().material.color.r, obj.GetComponent<MeshRenderer>().material.color.g, obj.GetComponent<MeshRenderer>().material.color.b, alpha);
				}
				yield return new WaitForSeconds(0.02f);
				if (obj.GetComponent<Collider>() != null)
				{
					obj.GetComponent<Collider>().enabled = false;
				}
				alpha -= 0.2f;
			}
			obj.GetComponent<Renderer>().enabled = false;
		}
	}

	public void setQualityLabel()
	{
		GameObject.Find("Quality").GetComponent<TextMesh>().text = getCurrentQuality();
	}


	string getCurrentQuality()
	{
		// Uses the current level as an index into the names configured in the project's quality
		// settings.
		return QualitySettings.names[QualitySettings.GetQualityLevel()];
	}

	public void createPurchaseDialog()
	{
		// The text is found by name in the scene after the prefab is instantiated, so it relies on
		// an object named "purchaseText" existing.
		purchaseDialog = Instantiate(Resources.Load("PurchaseDialog") as GameObject);

		//store the purchase text

		purchaseDialogText = GameObject.Find("purchaseText").GetComponent<TextMesh>();
	}

	/// <summary>
	/// Shows the failure message, and the dialog is destroyed 1.5 seconds later.
	/// </summary>
	public void OnPurchaseFailed(string message)
	{
		createPurchaseDialog();

		purchaseDialogText.text = message;

		// destroy the dialog in 1.5 seconds
		Destroy(purchaseDialog, 1.5f);
	}


	public void OnPurchaseStarted()
	{
		// does nothing to show a dialog during purchase. Because we are showing dialog when any actions are done. 
	}

	/// <summary>
	/// Confirms the purchase and hides the premium group so it cannot be pressed again.
	/// </summary>
	public void OnPurchaseSucsess()
	{
		createPurchaseDialog();

		// display the text
		purchaseDialogText.text = "Purchased premium!";
		StartCoroutine(disappear(premiumUi));

		Destroy(purchaseDialog, 1.5f);
	}

	public void OnRestoreSucsess()
	{
		createPurchaseDialog();

		// display the text
		purchaseDialogText.text = "Restored purchase!";
		StartCoroutine(disappear(premiumUi));
		Destroy(purchaseDialog, 1.5f);
	}

	/// <summary>
	/// A failed restore shows nothing. Only success shows the dialog and hides the premium group.
	/// </summary>
	public void OnPurchaseRestoreResult(bool success)
	{
		if (success)
		{
			OnRestoreSucsess();
		}
	}
}
