/*
 * Hands out prison blocks first-fit, recording the jailed unit and returning that block's
 * position.
 */
using UnityEngine;

public class Prison : MonoBehaviour {

	public PrisonBlock[] prisonBlock;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Vector3 JailBlockCoordinate(Control prisoner){
		for(int i=0;i<prisonBlock.Length;i++){
			// With blocks [reserved, free, free], index 1 is reserved, and its position is
			// returned.
			if(prisonBlock[i].reserved==false){
				prisonBlock[i].reserved = true;
				prisonBlock[i].playerUnit = prisoner;
				return prisonBlock[i].gameObject.transform.position;
			}
		}
		// When every block is reserved or the array is empty, the method returns Vector3.zero and
		// records no unit.
		return Vector3.zero;
	}

	public Vector3 JailBlockCoordinate(AI prisoner){
		for(int i=0;i<prisonBlock.Length;i++){
			if(prisonBlock[i].reserved==false){
				prisonBlock[i].reserved = true;
				prisonBlock[i].enemyUnit = prisoner;
				return prisonBlock[i].gameObject.transform.position;
			}
		}
		return Vector3.zero;
	}
}
