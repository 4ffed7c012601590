/*
 * Selects the game mode at build time and stores it in PlayerPrefs under GameType during Awake.
 */
using UnityEngine;

public class GameHardSetup : MonoBehaviour {

	public const int NORMAL = 0;
	public const int VR_SINGLE = 1;
	public const int VR_DUO = 2;

	public const int GAME_TYPE = NORMAL; //NORMAL VR_SINGLE VR_DUO

	void Awake(){
		PlayerPrefs.SetInt ("GameType", GAME_TYPE);
	}
}
