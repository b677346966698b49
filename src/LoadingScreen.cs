/*
 * Loads the level named in PlayerPrefs once it is fully streamed and GoodToGo has been called.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	private string levelName;
	private bool goodToGo;
	// Use this for initialization
	void Awake () {
		levelName = PlayerPrefs.GetString("LevelName");
	}
	
	void Update () {
		// Both conditions must hold: full stream progress and a GoodToGo call.
		if(Application.GetStreamProgressForLevel(levelName) == 1 && goodToGo)
			Application.LoadLevel(levelName);
	}
	
	public void GoodToGo(){
		goodToGo = true;
	}
}
