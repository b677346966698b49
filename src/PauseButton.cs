using UnityEngine;

public class PauseButton : MonoBehaviour {

	public bool exit;
	public bool resume;
	public bool restart;

	private Game game;

	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Exit is checked before resume and restart, so if several flags are set only the first one
	/// acts.
	/// </summary>
	void OnMouseOver(){
		if(Input.GetMouseButtonDown(0)){
			if(exit){
				game.Exit();
			}
			else if(resume){
				game.Resume();
			}
			else if(restart){
				game.Restart();
			}
		}
	}
}
