/*
 * Watches the player base trigger, counting the player units inside it, and calls game.Lose when
 * an enemy enters while the base is empty.
 */
using UnityEngine;

public class PlayerBase : MonoBehaviour {

	private Game game;
	public bool empty;
	private int inside;

	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Keeps empty false on every physics step in which a player unit overlaps.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider){
		if (collider.gameObject.tag == "PlayerUnit"){
			empty = false;
		}
	}

	void OnTriggerExit2D(Collider2D collider){
		if (collider.gameObject.tag == "PlayerUnit"){
			inside--;
			// Two units entering give inside 2; when one leaves it drops to 1 and empty stays
			// false; when both have left it is 0 and empty is true.
			empty = inside == 0;
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject.tag == "PlayerUnit")
			inside++;
		if (collider.gameObject.tag == "Enemy" && empty){
			game.Lose();
		}
	}
}
