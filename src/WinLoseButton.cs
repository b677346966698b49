using UnityEngine;

public class WinLoseButton : MonoBehaviour {
	
	public bool tryAgain;
	public bool finish;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseOver(){
		if(Input.GetMouseButtonDown(0)){
			// Time scale is reset before loading because the paused or ended game may have left it
			// at zero.
			if(tryAgain){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevelName);
			}
			else if(finish){
				Time.timeScale = 1;
				Application.LoadLevel("Map");
			}
		}
	}
}
