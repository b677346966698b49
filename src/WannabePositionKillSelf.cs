using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WannabePositionKillSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(Dead());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes this position marker two seconds after it appears.
	/// </summary>
	IEnumerator Dead(){
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
