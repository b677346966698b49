using UnityEngine;

public class MapSceneSettings : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The map scene runs in landscape; the war scene switches to portrait.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
