/*
 * Every 10.1 s, gives each BonusSpawner found at start a chance to spawn a bonus if it has none
 * present.
 */
using UnityEngine;
using System.Collections;

public class SpawnCenter : MonoBehaviour {
	
	private GameObject[] bonusSpawners;


	// Use this for initialization
	void Start () {
		bonusSpawners = GameObject.FindGameObjectsWithTag("BonusSpawner");

		StartCoroutine(SpawnCycle());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator SpawnCycle(){

		yield return new WaitForSeconds(0.1f);
	
		foreach(GameObject bonusSpawn in bonusSpawners){
			float decision = Random.Range(0f,1f);
			// Range(0f,1f) can return either endpoint, so the test passes about half the time.
			if(decision >= 0.5f){
				BonusSpawner bonusSpawner = bonusSpawn.GetComponent<BonusSpawner>();
				if(!bonusSpawner.bonusStillPresent){
					bonusSpawner.SpawnBonus();
				}
			}
		}
		
		yield return new WaitForSeconds(10f);

		// Repeats by starting a new coroutine; the spawner array is filled only once in Start.
		StartCoroutine(SpawnCycle());
	}
}
