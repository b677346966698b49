using UnityEngine;

public class UpdateOrder : MonoBehaviour {

	Vector3 save;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Copies y into z so that objects lower on screen sit nearer the camera and draw in front.
		save = transform.position;
		save.z = transform.position.y;
		transform.position = save;
	}
}
