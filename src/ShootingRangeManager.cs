/*
 * Keeps Enemy-tagged targets topped up in a shooting range. ticker counts scaled seconds since the
 * component started. Whenever there are fewer targets than the limit, one random prefab from
 * targets is spawned each frame. After each spawn, the first pair of Enemy objects sharing a name
 * loses one object, so a duplicate of a target already present is removed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShootingRangeManager : MonoBehaviour {
	public GameObject[] targets;
	
	private float ticker = 0;
	private List<int> spawned = new List<int>();
	
	// Update is called once per frame
	void Update () {
		ticker += Time.deltaTime;

		GameObject[] objects = GameObject.FindGameObjectsWithTag("Enemy");
		// One more target is allowed for every minute that passes, starting from 2.
		if (objects.Length < 2+(int) (ticker / 60f))
			spawn();
	}
	
	void spawn()
	{
        bool alreadySpawned;
        int randomIndex;
        // Picks random indexes until one is not in spawned.
        do
        {
            alreadySpawned = false;
            randomIndex = UnityEngine.Random.Range(0, targets.Length);

            foreach (int index in spawned)
                if (index == randomIndex)
                {
                    alreadySpawned = true;
                    break;
                }
        } while (alreadySpawned);
		
		Instantiate (targets[randomIndex]);
		
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (var o1 in objects) {
			foreach (var o2 in objects) {
				// Clones of one prefab get the same "(Clone)" name, so a fresh spawn of a target
				// that is already present matches here and one of the pair is destroyed.
				if (o1.name == o2.name && o1 != o2){
					Destroy (o2);
					Debug.Log("destrooooy");
					return;
				}
			}
		}
	}
}
