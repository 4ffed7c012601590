/*
 * Keeps static UI state: enable moves every MainUI-tagged object between the UI and DisabledUI
 * layers, and playerIsEaten flips that, shows the shake prompt and keeps heart clones on the UI
 * layer. Start must run before playerIsEaten, since it fills the shake renderers.
 */
using UnityEngine;

public class UiChanger : MonoBehaviour {
	
	public static bool isEnabled = true;
	public static bool isEaten = false;
	public static Renderer shakeSprite;
	public static Renderer shakeText ;


	// Use this for initialization
	void Start () {
		enable(true);
		
		shakeSprite = GameObject.Find("Shake Icon").GetComponent<SpriteRenderer>();
		shakeText = GameObject.Find("Shake Text").GetComponent<Renderer>();
		shakeSprite.enabled = false;
		shakeText.enabled = false;
	}
	
	public static void enable(bool shouldEnable)
	{
		isEnabled = shouldEnable;
		GameObject[] objs = GameObject.FindGameObjectsWithTag("MainUI");
		string layerName = string.Empty;
		if (isEnabled) layerName = "UI";
		else layerName = "DisabledUI";
		foreach (GameObject obj in objs)
			obj.layer = LayerMask.NameToLayer(layerName);
	}
	public static void playerIsEaten(bool eaten)
    {
        Debug.Log("Player is eaten = " + eaten);

        isEaten = eaten;
        enable(!eaten);
        // Runs after enable(false) so heart clones go back to the UI layer while the rest of the
        // main UI sits on DisabledUI.
        enableHearts();
        shakeSprite.enabled = eaten;
        shakeText.enabled = eaten;
    }


	public static void enableHearts()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("MainUI");
		foreach (GameObject go in objs)
        {
            if (go.name == "heart(Clone)")
                go.layer = LayerMask.NameToLayer("UI");
        }
    }
	


}
