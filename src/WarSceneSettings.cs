using UnityEngine;

public class WarSceneSettings : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Battles run in portrait, unlike the landscape map.
		Screen.orientation = ScreenOrientation.Portrait;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
