using UnityEngine;

public class PrisonBlock : MonoBehaviour {

	public bool reserved;
	private Prison playerPrison;
	public Control playerUnit;
	public AI enemyUnit;

	private GameObject playerBase;
	private GameObject enemyBase;
	
	// Use this for initialization
	void Start () {
		playerPrison = GetComponentInParent<Prison>();
		playerBase = GameObject.FindGameObjectWithTag("PlayerBase");
		enemyBase = GameObject.FindGameObjectWithTag("EnemyBase");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A free player unit touching a block that holds a player prisoner frees it. The enemyUnit
	/// null check keeps a block holding an enemy from being opened by a player.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject.tag == "PlayerUnit"){
			Control col = collider.GetComponent<Control>();
			if(playerUnit != null && enemyUnit == null && !col.inPrison){
				ReleasePlayerUnit(col);
			}
		}
		if(collider.gameObject.tag == "Enemy"){
			AI Ai = collider.GetComponent<AI>();
			// Mirror rule for enemies: only a free enemy can release an enemy prisoner.
			if(playerUnit == null && enemyUnit != null && !Ai.inPrison){
				ReleaseEnemyUnit(Ai);
			}
		}
	}

	/// <summary>
	/// The prisoner and the rescuer are both sent to the player base, and the block is cleared so
	/// JailBlockCoordinate can reuse it.
	/// </summary>
	public void ReleasePlayerUnit(Control o){
		playerUnit.inPrison = false;
		playerUnit.gameObject.transform.position = playerBase.transform.position;
		playerUnit.positionWannabe = playerBase.transform.position;
		playerUnit = null;
		reserved = false;
		o.transform.position = playerBase.transform.position;
		o.positionWannabe = playerBase.transform.position;
	}

	/// <summary>
	/// The prisoner and the rescuer are both sent to the enemy base, and the block is freed for
	/// reuse.
	/// </summary>
	public void ReleaseEnemyUnit(AI o){
		print("relese!");
		enemyUnit.inPrison = false;
		enemyUnit.gameObject.transform.position = enemyBase.transform.position;
		enemyUnit.positionWannabe = enemyBase.transform.position;
		enemyUnit = null;
		reserved = false;
		o.transform.position = enemyBase.transform.position;
		o.positionWannabe = enemyBase.transform.position;
	}
}
