using UnityEngine;

public class ButtonTestWar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads scene index 0 in the build settings when clicked.
	/// </summary>
	void OnMouseOver(){
		if(Input.GetMouseButtonDown(0)){
			Application.LoadLevel(0);
		}
	}
}
