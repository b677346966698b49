using UnityEngine;

public class ReadyGo : MonoBehaviour {

	private Game game;

	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Forwards to Game so an animation event on this object can start the battle.
	/// </summary>
	public void StartTheGame(){
		game.StartTheGame();
	}
}
