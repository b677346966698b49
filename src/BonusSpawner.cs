/*
 * Spawns a bonus pickup, picked 50/50 from prefabs loaded in Start, as a child of this object.
 * Update reports whether any spawned child still exists.
 */
using UnityEngine;

public class BonusSpawner : MonoBehaviour {
	
	public bool bonusStillPresent;
	
	private GameObject bonusHealth;
	private GameObject bonusSpeed;
	
	private GameObject childern;
	// Use this for initialization
	void Start () {
		
		bonusHealth = Resources.Load("Bonus Health") as GameObject;
		bonusSpeed = Resources.Load("Bonus Speed") as GameObject;
	}
	
	void Update () {
		// Pickups are destroyed when collected, so a child count of zero means the spawned bonus
		// has been taken.
		if(this.transform.childCount == 0)
			bonusStillPresent = false;
		else
			bonusStillPresent = true;
	}
	
	public void SpawnBonus(){
		float decider = Random.Range(0f, 1f);
		if(decider >= 0.5f){
		GameObject healthBonus = Instantiate(bonusHealth, this.transform.position, Quaternion.identity) as GameObject;
		healthBonus.transform.parent = this.transform;
		// Instantiate adds a "(Clone)" suffix. The name is reset so the exact-name checks in AI
		// and Control match.
		healthBonus.name = "Bonus Health";}
		else
		{GameObject speedBonus = Instantiate(bonusSpeed, this.transform.position, Quaternion.identity) as GameObject;
		speedBonus.transform.parent = this.transform;
		speedBonus.name = "Bonus Speed";}
	}
}
