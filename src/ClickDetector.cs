using UnityEngine;

public class ClickDetector : MonoBehaviour {
	
	private Control control;
	
	// Use this for initialization
	void Start () {
		control = GetComponentInParent<Control>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseOver(){
		// Jailed units cannot be selected.
		if(Input.GetMouseButtonDown(0) && !control.inPrison){
			control.UnitSelected();
		}
	}
}
