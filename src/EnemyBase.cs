using UnityEngine;

public class EnemyBase : MonoBehaviour {

	public bool empty;
	private int inside;
	private Game game;
	
	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// empty turns true when the last enemy inside leaves.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider){
		if(collider.gameObject.tag == "Enemy"){
			empty = false;
		}
	}
	
	void OnTriggerExit2D(Collider2D collider){
		if(collider.gameObject.tag == "Enemy"){
			inside--;
			empty = inside == 0;
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		// Entering an empty enemy base wins; entering an occupied one does nothing, even after it
		// empties.
		if(collider.gameObject.tag == "Enemy")
			inside++;
		if(collider.gameObject.tag == "PlayerUnit" && empty == true){
			game.Win();
		}
	}
	
	
}
