/*
 * Drives one player unit. A click while it is selected sets a destination, and the unit walks
 * there unless jailed. Health drains each frame and refills on the player base, and bonuses are
 * picked up on contact. ClickDetector calls UnitSelected, and AI reads inPrison, onBase, health
 * and positionWannabe when it fights or jails this unit.
 */
using UnityEngine;
using System.Collections;

public class Control : MonoBehaviour {

	public bool inPrison;
	public Animator animator;
	public float health = 100f, speed = 1f, maxSpeed = 1f, maxHealth = 100f;

	public Vector2 positionWannabe, mousePositionClick;
	public bool selected;
	SelectUnit selectUnit;
	private GameObject positionWannabeSign;
	public GameObject toggle;
	private Game game;
	public bool onBase = false;
	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
		positionWannabeSign = Resources.Load("WannabePosition") as GameObject;
		positionWannabe = new Vector2(this.transform.position.x, this.transform.position.y);
		selectUnit = GameObject.FindGameObjectWithTag("Game").GetComponent<SelectUnit>();
		animator = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Health drains by 0.01 per frame while the game is not paused. The clamp runs before the
		// drain.
		if(health <= 0)
			health = 0;
			
		// Same animation rule as AI: state 0 when within 0.0002 of the target, 1 when moving down
		// or level, 3 when moving up.
		if (Mathf.Abs(positionWannabe.y - this.transform.position.y) <= 0.0002f && Mathf.Abs(positionWannabe.x - this.transform.position.x) <= 0.0002f)
			animator.SetInteger("AnimState",0); 
		else if (positionWannabe.y <= this.transform.position.y)
			animator.SetInteger("AnimState",1); 
		else if(positionWannabe.y > this.transform.position.y)
			animator.SetInteger("AnimState",3); 
		
		if(!game.isPausing)
			health -= 0.01f;
		
		// toggle is the selection marker and follows selected on every frame.
		if(selected == true)
			toggle.SetActive(true);
		else
			toggle.SetActive(false);
		
		// The Vector3 from ScreenToWorldPoint is stored as a Vector2, dropping z. A marker prefab
		// is placed at the new destination on every click.
		if(Input.GetMouseButtonDown(0) && selected == true){
			mousePositionClick = Input.mousePosition;
			positionWannabe = Camera.main.ScreenToWorldPoint(mousePositionClick);
			Instantiate(positionWannabeSign, positionWannabe, Quaternion.identity);
		}
		if(!inPrison)
			this.transform.position = Vector2.MoveTowards(new Vector2(this.transform.position.x, this.transform.position.y), positionWannabe, (Time.deltaTime/2)*speed);
	}
	
	/// <summary>
	/// Calls SelectingSomeUnit before taking the current-unit slot and setting selected.
	/// </summary>
	public void UnitSelected(){
		selectUnit.SelectingSomeUnit();
		selectUnit.control = this;
		selected = true;
	}
	
	/// <summary>
	/// Heals to maxHealth on every frame inside the player base. onBase protects the unit from
	/// fights in AI.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider){
		if(collider.gameObject.tag == "PlayerBase"){
				health = maxHealth;
				onBase = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D collider){
		if(collider.gameObject.tag == "PlayerBase"){
				onBase = false;
		}
	}

	/// <summary>
	/// Works like AI.SpeedBonus: each coroutine resets speed to maxSpeed when it ends, even if
	/// another boost is still running.
	/// </summary>
	IEnumerator SpeedBonus(){
		speed += 1;
		yield return new WaitForSeconds(5);
		speed = maxSpeed;
	}
	
	void OnTriggerEnter2D (Collider2D collider)
	{	
		if(collider.gameObject.name == "Bonus Health"){
			health += 20;
			Destroy(collider.gameObject);
		}
		
		else if(collider.gameObject.name ==  "Bonus Speed"){
			Destroy(collider.gameObject);
			StartCoroutine(SpeedBonus());
		}
	}
}
