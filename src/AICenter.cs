/*
 * Every `difficulty` seconds, asks each enemy to re-plan with a 70% chance. It marks the enemy
 * found last as the defender. Smaller values make the enemies react more often.
 */
using UnityEngine;
using System.Collections;

public class AICenter : MonoBehaviour {

	public float difficulty;
	public GameObject[] enemies;
	public int totalEnemy;
	
	// Use this for initialization
	void Start () {
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		totalEnemy = enemies.Length;
		StartCoroutine(Cycle());
	}
	
	/// <summary>
	/// Reschedules itself after each pass. WaitForSeconds follows Time.timeScale, so the cycle
	/// stalls while the game is paused.
	/// </summary>
	IEnumerator Cycle(){
		yield return new WaitForSeconds(difficulty);
		Managing();
		StartCoroutine(Cycle());
	}
	
	void Update () {
	}
	
	void Managing(){
		int ai = 0;
		
		foreach(GameObject enemy in enemies){
			AI EnemyScript = enemy.GetComponent<AI>();
			
			float ground = Random.Range(1f,0f);
			
			if(ground > 0.3f)
				EnemyScript.GroundCheck();
			
			
			// Only the last enemy in the array is made the defence unit. Once set, the flag is
			// never cleared here.
			if(ai == totalEnemy-1)
				EnemyScript.defenceUnit = true;
			
			ai++;
		}
	}
}
