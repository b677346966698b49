/*
 * Controls one enemy unit. Each frame it walks toward positionWannabe, drains its health and picks
 * an animation. It only chooses a target when some other code calls GroundCheck. GroundCheck takes
 * a snapshot of the free player units and all bonuses with their distances, then hands off to
 * LookingForTarget or DefenceMove, which set positionWannabe through Attack or Fleeing. Trigger
 * callbacks heal the unit on its base and apply bonuses. They also settle contacts with player
 * units by health, sending the loser to a prison slot and the winner to its own base. Start must
 * have run before GroundCheck, because it caches the scene objects GroundCheck reads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Snapshot of one player unit taken by GroundCheck. Its distance is measured from this AI at that
/// moment and is not refreshed as units move.
/// </summary>
[System.Serializable]
public class PlayerUnitData{
	public string name;
	public float health;
	public float distance;
	public Vector2 position;
	
	public PlayerUnitData(string unitName, float unitDistance, float unitHealth, Vector2 unitPosition){
		name = unitName;
		health = unitHealth;
		distance = unitDistance;
		position = unitPosition;
	}
}

/// <summary>
/// Snapshot of one bonus pickup, built the same way as PlayerUnitData but without health.
/// </summary>
[System.Serializable]
public class Bonus{
	public string name;
	public float distance;
	public Vector2 position;
	
	public Bonus(string bonusName, float bonusDistance, Vector2 bonusPosition){
		name = bonusName;
		distance = bonusDistance;
		position = bonusPosition;
	}
}

public class AI : MonoBehaviour {
	
	/// <summary>
	/// Set by SendSelfToJail. While it is true, Update stops moving the unit and OnTriggerEnter2D
	/// skips contact fights.
	/// </summary>
	public bool inPrison;
	
	public float health = 100f, speed = 1f, maxSpeed = 1f, maxHealth = 100f;
	
	/// <summary>
	/// Destination that Update walks toward. Attack, Fleeing and both jail methods write it.
	/// </summary>
	public Vector2 positionWannabe;
	public GameObject[] playerUnits;
	public GameObject[] bonuses;
	public System.Collections.Generic.List<PlayerUnitData> playerUnitData = new System.Collections.Generic.List<PlayerUnitData>();
	public System.Collections.Generic.List<Bonus> bonusesData = new System.Collections.Generic.List<Bonus>();
	
	private AICenter AICenter;
	public string pursuingWhat;
	public GameObject enemyBase;
	private PlayerBase playerBase;
	public Animator animator;
	private Prison playerPrison, enemyPrison;
	private GameObject[] prisonBlocks; 
	
	
	/// <summary>
	/// Radius around enemyBase used by DefenceMove: a defence unit only chases targets while it is
	/// within this distance of its base.
	/// </summary>
	public float defenceDistance;
	public bool defenceUnit;
	
	private Game game;
	
	/// <summary>
	/// True while the unit stands inside the EnemyBase trigger. OnTriggerEnter2D will not start a
	/// fight with a unit that is on its base.
	/// </summary>
	public bool onBase = false;
	
	void Start () {
		game = GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
		positionWannabe = new Vector2(this.transform.position.x, this.transform.position.y);
		playerUnits = GameObject.FindGameObjectsWithTag("PlayerUnit");
		bonuses = GameObject.FindGameObjectsWithTag("Bonus");
		playerBase = GameObject.FindGameObjectWithTag("PlayerBase").GetComponent<PlayerBase>();
		AICenter = GameObject.FindGameObjectWithTag("Game").GetComponent<AICenter>();
		animator = GetComponentInChildren<Animator>();
		playerPrison = GameObject.FindGameObjectWithTag("PlayerPrison").GetComponent<Prison>();
		enemyPrison = GameObject.FindGameObjectWithTag("EnemyPrison").GetComponent<Prison>();
		prisonBlocks = GameObject.FindGameObjectsWithTag("PrisonBlock");
		AICenter = GameObject.FindGameObjectWithTag("Game").GetComponent<AICenter>();
	}
	
	void Update () {
		
		if(health <= 0)
			health = 0;
			
		// Within 0.0002 units of the target in both axes the unit counts as arrived and shows
		// state 0. Otherwise state 1 means moving down or level and state 3 means moving up.
		if (Mathf.Abs(positionWannabe.y - this.transform.position.y) <= 0.0002f && Mathf.Abs(positionWannabe.x - this.transform.position.x) <= 0.0002f)
			animator.SetInteger("AnimState",0); 
		else if (positionWannabe.y <= this.transform.position.y)
			animator.SetInteger("AnimState",1); 
		else if(positionWannabe.y > this.transform.position.y)
			animator.SetInteger("AnimState",3); 
				
		// Health drains by 0.01 each frame rather than each second, so the drain rate follows the
		// frame rate.
		if(!game.isPausing)
			health -= 0.01f;
		// The step is deltaTime/2*speed, so at speed 1 the unit covers 0.5 units per second and at
		// speed 2 one unit per second.
		if(!inPrison)
			this.transform.position = Vector2.MoveTowards(new Vector2(this.transform.position.x, this.transform.position.y), positionWannabe, (Time.deltaTime/2)*speed);
	}
	
	/// <summary>
	/// Rebuilds both snapshot lists from scratch on every call, so a stale list never carries over
	/// between decisions.
	/// </summary>
	public void GroundCheck(){
		playerUnits = GameObject.FindGameObjectsWithTag("PlayerUnit");
		bonuses = GameObject.FindGameObjectsWithTag("Bonus");
		playerUnitData.Clear();
		bonusesData.Clear();
		
		// Player units that are jailed or standing on their base cannot be captured, so they are
		// left out of the snapshot and ignored as both prey and threat.
		foreach (GameObject PlayerUnit in playerUnits){
			
			Control unitControl = PlayerUnit.GetComponent<Control>();
			if(!unitControl.inPrison && !unitControl.onBase){
				float dist = Vector2.Distance(this.gameObject.transform.position, PlayerUnit.transform.position);
				playerUnitData.Add(new PlayerUnitData(PlayerUnit.name, dist, unitControl.health, new Vector2(PlayerUnit.transform.position.x, PlayerUnit.transform.position.y)));
			}
		}
		
		foreach(GameObject bonus in bonuses){
			float dist = Vector2.Distance(this.gameObject.transform.position, bonus.transform.position);
			bonusesData.Add(new Bonus(bonus.name, dist, new Vector2(bonus.transform.position.x, bonus.transform.position.y)));
		}
		
		// A defence unit only guards near its base. Every other enemy hunts.
		if(defenceUnit == false)
			LookingForTarget();
		else{
			DefenceMove();
		}
	}
	
	/// <summary>
	/// Picks the nearest candidate among weaker player units, bonuses, reserved prison blocks and
	/// an empty player base. It attacks only if that candidate is closer than the nearest player
	/// unit with at least equal health; otherwise it flees home.
	/// </summary>
	public void LookingForTarget(){
		Vector2 direction = new Vector2();
		Vector2 secondDirection = new Vector2();
		// 1000 acts as "nothing found". With no candidates and no threats, distance and
		// nearestDistance both stay 1000, the test 1000 < 1000 fails, and the unit flees.
		float secondDistance = 1000, distance = 1000, nearestDistance = 1000;
		
		for(int i = 0; i < playerUnitData.Count; i++){
			// Only units strictly weaker than this AI are prey. Ties count as threats, matching
			// OnTriggerEnter2D, where a player unit wins at equal health.
			if(health > playerUnitData[i].health){
				if(playerUnitData[i].distance < distance){
					secondDistance = distance;
					secondDirection = direction;
					distance = playerUnitData[i].distance;
					direction = playerUnitData[i].position;
				}
				
				else if(playerUnitData[i].distance < secondDistance){
					secondDistance = playerUnitData[i].distance;
					secondDirection = playerUnitData[i].position;
					print("second target acquired");
				}
			}
			
			else
				if(playerUnitData[i].distance < nearestDistance){
					nearestDistance = playerUnitData[i].distance;
				}
		}
		
		
		// A closer bonus replaces the main target but never the second target. Example: weak unit
		// at 3, threat at 5, bonus at 2 gives distance 2, so the unit goes for the bonus.
		for(int j = 0; j < bonusesData.Count; j++){
			if(distance > bonusesData[j].distance){
				distance = bonusesData[j].distance;
				direction = bonusesData[j].position;
			}
		}
		
			// Reserved prison blocks compete as targets on distance, like bonuses.
			foreach (GameObject BlockPrison in prisonBlocks){
				PrisonBlock PrisonBlockComponent = BlockPrison.GetComponent<PrisonBlock>();
				if(PrisonBlockComponent.reserved){
					float blockDistance = Vector2.Distance(this.gameObject.transform.position, BlockPrison.transform.position);
					if(distance > blockDistance){
						distance = blockDistance;
						direction = BlockPrison.gameObject.transform.position;
					}
				}
			}
		
		// An empty player base is a target only when it is nearer than the current one.
		if(playerBase.empty == true)
		{
			float baseDistance = Vector2.Distance(this.gameObject.transform.position, playerBase.transform.position);
			if(distance > baseDistance)
			{
				distance = baseDistance;
				direction = playerBase.gameObject.transform.position;
			}
			
			// With no free player units, the base becomes the target even if a bonus or block is
			// closer.
			if (playerUnitData.Count == 0)
			{
				distance = baseDistance;
				direction = playerBase.gameObject.transform.position;
			}
		}
		
		if(distance < nearestDistance){
		// Random.Range accepts reversed bounds and returns a value between 0 and 1; about 70% go
		// to the main target, and so do the rest when there is no second weaker unit.
		if(secondDistance == 1000)
			secondDirection = direction;
		float randomTarget = Random.Range(1f,0f);
			
			if(randomTarget > 0.3f){
				Attack(direction);
			}
			
			else{
					Attack(secondDirection);
					print("launching second target");
					if(secondDirection.x == direction.x && secondDirection.y == direction.y)
						print ("SAME");
					if(secondDirection.x == 0 && secondDirection.y == 0)
						print ("ZERO");
			}
		}
		
		else
			Fleeing();
	}
	
	public void Fleeing(){
		positionWannabe = new Vector2(enemyBase.transform.position.x, enemyBase.transform.position.y);
	}
	
	public void Attack(Vector2 pos){
		positionWannabe = pos;
	}
	
	/// <summary>
	/// A simpler LookingForTarget: it has no second target and ignores prison blocks and the player
	/// base.
	/// </summary>
	public void DefenceMove(){
		Vector2 direction = new Vector2();
		float distance = 1000, nearestDistance = 1000;
		
		for(int i = 0; i < playerUnitData.Count; i++){
			if(health > playerUnitData[i].health){
				if(playerUnitData[i].distance < distance){
					distance = playerUnitData[i].distance;
					direction = playerUnitData[i].position;
				}
				
			}
			
			else
				if(playerUnitData[i].distance < nearestDistance){
					nearestDistance = playerUnitData[i].distance;
				}
		}
		
		
		for(int j = 0; j < bonusesData.Count; j++){
			if(distance > bonusesData[j].distance){
				distance = bonusesData[j].distance;
				direction = bonusesData[j].position;
			}
		}
		float enemyBaseDistance = Vector2.Distance(this.gameObject.transform.position, enemyBase.transform.position);
		
		// Both conditions must hold. Example: defenceDistance 4, unit 5 away from its base. It
		// returns home even if weak prey is at distance 1.
		if(distance < nearestDistance && enemyBaseDistance <= defenceDistance){
			Attack(direction);
		}
		
		else
			Fleeing();
	}
	
	/// <summary>
	/// Health resets to maxHealth on every frame the unit stays in its base.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider){
		if(collider.gameObject.tag == "EnemyBase"){
				health = maxHealth;
				onBase = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D collider){
		if(collider.gameObject.tag == "EnemyBase"){
				onBase = false;
		}
	}
	
	/// <summary>
	/// Each pickup adds 1 to speed, and every coroutine ends by setting speed to maxSpeed. Two
	/// overlapping pickups raise speed by 2, then drop straight back to maxSpeed when the first one
	/// expires.
	/// </summary>
	IEnumerator SpeedBonus(){
		speed += 1;
		yield return new WaitForSeconds(5);
		speed = maxSpeed;
	}
	
	/// <summary>
	/// Bonuses are matched by exact object name, which BonusSpawner sets on each spawned pickup.
	/// </summary>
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
		
		Control cekPerang = collider.GetComponent<Control>();
		// A fight needs a player unit where neither side is jailed nor on its base. Equal health
		// goes to the player unit.
		if(cekPerang != null && cekPerang.inPrison == false && inPrison == false && cekPerang.onBase == false && onBase == false){
			if(cekPerang.health >= health)
				SendSelfToJail(this.gameObject, cekPerang);
			else
				SendPlayerUnitToJail(cekPerang);
		}
		
	}
	
	public void SendPlayerUnitToJail(Control prisoner){
			// Asks the AI side's prison for a slot, then sets both the prisoner's position and its
			// destination there so it stays put. The winning AI is teleported back to its own
			// base.
			Vector3 jailPosition = enemyPrison.JailBlockCoordinate(prisoner);
			prisoner.gameObject.transform.position = jailPosition;
			prisoner.inPrison = true;
			prisoner.positionWannabe = jailPosition;
			this.transform.position = enemyBase.transform.position;
			this.positionWannabe = enemyBase.transform.position;
	}
	
	public void SendSelfToJail(GameObject self, Control playerUnit){
		// Mirror of SendPlayerUnitToJail. This AI goes to a slot in the player's prison and the
		// winning player unit is teleported to the player base.
		Vector3 jailPosition = playerPrison.JailBlockCoordinate(this);
		self.transform.position = jailPosition;
		inPrison = true;
		positionWannabe = jailPosition;
		playerUnit.gameObject.transform.position = playerBase.transform.position;
		playerUnit.positionWannabe = playerBase.transform.position;
	}
	
}
