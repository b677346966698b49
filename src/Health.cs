/*
 * Shows the health of the unit it belongs to as whole numbers on a TextMesh, and hides the text
 * while that unit is jailed.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	TextMesh textMesh;
	public Control playerUnitScript;
	public AI AIUnitScript;
	// Use this for initialization
	void Start () {
		playerUnitScript = GetComponentInParent<Control>();
		AIUnitScript = GetComponentInParent<AI>();
		textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// A player unit takes priority over an AI on the same object. Alpha 0 hides the number
		// while the unit is in prison.
		if(playerUnitScript != null){
			textMesh.text = ((int)playerUnitScript.health).ToString();
			if(playerUnitScript.inPrison)
				textMesh.color = new Color(textMesh.color.r,textMesh.color.g,textMesh.color.b,0);
			else
				textMesh.color = new Color(textMesh.color.r,textMesh.color.g,textMesh.color.b,255);
		}
		else{
			textMesh.text = ((int)AIUnitScript.health).ToString();		
			if(AIUnitScript.inPrison)
				textMesh.color = new Color(textMesh.color.r,textMesh.color.g,textMesh.color.b,0);
			else
				textMesh.color = new Color(textMesh.color.r,textMesh.color.g,textMesh.color.b,255);
		}
	}
	
}
