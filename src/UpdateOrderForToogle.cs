using UnityEngine;

public class UpdateOrderForToogle : MonoBehaviour {

	Vector3 save;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The added 0.01 in z keeps this object just behind others that share its y.
		save = transform.position;
		save.z = transform.position.y + 0.01f;
		transform.position = save;
	}
}
