/*
 * Tracks the player's route: array holds the waypoint models, index the current one, and
 * checkpoints lists the waypoint indices that count as saves. Awake publishes the eaters list
 * through a static field read by ZombieBehavior and hides each waypoint's renderer and camera. The
 * position within checkpoints is saved under levelName in PlayerPrefs, and getIndex turns it back
 * into a waypoint index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WayPointKeeper : MonoBehaviour {

	public int index;
    public List<MovingModel> array;

    public List<int> checkpoints;
    public string levelName;
    public static EatersModel[] eaters;

    void Awake()
    {
        eaters = GameObject.Find("EatersModelsHolder").GetComponent<EatersHolder>().eaters;
        foreach (MovingModel mm in array)
        {
            // Reading enabled on a missing component throws, so each try lets waypoints without a
            // renderer or camera pass.
            try
            {
                mm.GetComponent<Renderer>().enabled = false;
            }
            catch (Exception)
            {
                
            }
            try
            {
                mm.GetComponent<Camera>().enabled = false;
            }
            catch (Exception)
            {
                
            }
            // Iterating a Transform visits only direct children, so deeper descendants keep their
            // renderers and cameras.
            foreach (Transform tr in mm.transform)
            {
                try
                {
                    tr.GetComponent<Renderer>().enabled = false;
                }
                catch (Exception)
                {

                }
                try
                {
                    tr.GetComponent<Camera>().enabled = false;
                }
                catch (Exception)
                {

                }
            }
        }
    }
	/// <summary>
	/// Paid players resume at the saved checkpoint: with checkpoints [0, 40, 90] and a saved value
	/// of 2, index becomes 90; with no saved value GetInt returns 0, so checkpoints[0] is used.
	/// Unpaid players always start at 0.
	/// </summary>
	public int getIndex()
	{
		if (MyIAPManager.IsPaid)
            {
                index = checkpoints[PlayerPrefs.GetInt(levelName)];
			    Debug.Log ("From getIndex = " + index);
            }
        else
        {
            index = 0;
        }
		return index;
	}

    public void checkForCheckPoint()
    {
        checkForSpecialEvents();
        checkForEaters();
        // A matching index saves its position in checkpoints, not the waypoint index, and shows a
        // marker for six seconds; the paid state picks which prefab.
        for (int i = 0; i < checkpoints.Count; i++)
        {
            if (checkpoints[i] == index)
            {
                PlayerPrefs.SetInt(levelName, i);
                GameObject go;
                if (!MyIAPManager.IsPaid)
                {
                    go = (GameObject)Instantiate(Resources.Load("checkpoint_disabled"));
                }
                else
                {
                    go = (GameObject)Instantiate(Resources.Load("checkpoint"));
                }
                // Places the marker one twentieth of the screen width and one twelfth of its
                // height from the bottom-left, one unit in front of the player's orthographic
                // camera.
                go.transform.position = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().orthoCamera.ScreenToWorldPoint(new Vector3(Screen.width / 20f, Screen.height / 12f, 1f));
                Destroy(go, 6f);
            }
        }
    }
    private void checkForEaters()
    {
    }

	/// <summary>
	/// Deleting the key makes the next paid getIndex fall back to checkpoints[0].
	/// </summary>
	public void restartLevel()
    {
        PlayerPrefs.DeleteKey(levelName);     
    }


    /// <summary>
    /// Scripted moments on the sovhoz level, keyed on the waypoint index just reached.
    /// </summary>
    private void checkForSpecialEvents()
    {
        if (levelName == "sovhoz" && index == 102)
        {
            var obj = GameObject.Find("Crows");
            obj.GetComponent<Animation>().Play();
            Destroy(obj, 4); 
        }
        if (levelName == "sovhoz" && index == 178)
        {
            FirstLevelExtraAudioHolder.kickedSound.Play();
        }
        if (levelName == "sovhoz" && index == 180)
        {
            FirstLevelExtraAudioHolder.fallOnFloorSound.PlayDelayed(0.6f);
        }
        if (levelName == "sovhoz" && index == 188)
        {
            FirstLevelExtraAudioHolder.ughSound.Play();
            Destroy(GameObject.Find("Mia1"));
            Destroy(GameObject.Find("1st_lvl_boss_cinematic(Clone)"));
        }
        if (levelName == "sovhoz" && index == 223)
        {
            Destroy(GameObject.Find("1st_lvl_boss_cinematic(Clone)"));
        }
        if (levelName == "sovhoz" && index == 229)
        {
            GameObject.Find("Player").GetComponent<PlayerHealth>().gameWon();
        }
    }



}
