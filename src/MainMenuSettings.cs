using UnityEngine;

public class MainMenuSettings : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Locks the screen to landscape on entering the menu.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
