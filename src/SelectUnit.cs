using UnityEngine;

public class SelectUnit : MonoBehaviour {

	public Control control;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Deselects the remembered unit and forgets it. Does nothing when none is held.
	/// </summary>
	public void SelectingSomeUnit(){
		if(control!=null){
			control.selected = false;
			control = null;
		}
	}
}
