/*
 * Handles one jail cell. Prison reserves the cell for a captured player or enemy unit, and a free
 * unit of the same side that touches the trigger frees the prisoner. Both units are then sent to
 * their own base.
 */
using UnityEngine;

public class PrisonBlock : MonoBehaviour {

	public bool reserved;
	private Prison prison;
	public Control playerUnit;
	public AI enemyUnit;

	private GameObject playerBase;
	private GameObject enemyBase;
	
	// Use this for initialization
	void Start () {
		prison = GetComponentInParent<Prison>();
		playerBase = GameObject.FindGameObjectWithTag("PlayerBase");
		enemyBase = GameObject.FindGameObjectWithTag("EnemyBase");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject.tag == "PlayerUnit"){
			Control rescuer = collider.GetComponent<Control>();
			// Releases only when the block holds a player unit and no enemy unit, and the rescuer
			// is not jailed itself.
			if(playerUnit != null && enemyUnit == null && !rescuer.inPrison){
				ReleasePlayerUnit(rescuer);
			}
		}
		if(collider.gameObject.tag == "Enemy"){
			AI rescuer = collider.GetComponent<AI>();
			if(playerUnit == null && enemyUnit != null && !rescuer.inPrison){
				ReleaseEnemyUnit(rescuer);
			}
		}
	}

	public void ReleasePlayerUnit(Control rescuer){
		playerUnit.inPrison = false;
		playerUnit.gameObject.transform.position = playerBase.transform.position;
		// positionWannabe is set to the base as well, matching the teleport.
		playerUnit.positionWannabe = playerBase.transform.position;
		playerUnit = null;
		// Clearing the unit and reserved lets Prison hand this block out again.
		reserved = false;
		rescuer.transform.position = playerBase.transform.position;
		rescuer.positionWannabe = playerBase.transform.position;
	}

	public void ReleaseEnemyUnit(AI rescuer){
		print("relese!");
		enemyUnit.inPrison = false;
		enemyUnit.gameObject.transform.position = enemyBase.transform.position;
		enemyUnit.positionWannabe = enemyBase.transform.position;
		enemyUnit = null;
		// The enemy release mirrors the player release, using the object tagged EnemyBase.
		reserved = false;
		rescuer.transform.position = enemyBase.transform.position;
		rescuer.positionWannabe = enemyBase.transform.position;
	}
}
