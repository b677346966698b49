using UnityEngine;

public class ButtonTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads scene index 1 in the build settings when clicked.
	/// </summary>
	void OnMouseOver(){
		if(Input.GetMouseButtonDown(0)){
			Application.LoadLevel(1);
		}
	}
}
