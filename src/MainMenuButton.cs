using UnityEngine;

public class MainMenuButton : MonoBehaviour {
	
	MainMenuEvent mainMenuEvent;
	public bool canContinue;
	public bool continueButton, newGameButton, creditButton, OKButton, exit;
	private SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		mainMenuEvent = GameObject.FindGameObjectWithTag("MainMenuEvent").GetComponent<MainMenuEvent>();
		int progressLevel = PlayerPrefs.GetInt("Progress");
		// Continue is enabled only past level 1; at level 1 or with no save it is greyed but stays in the scene.
		if(progressLevel > 1 && continueButton == true)
			canContinue = true;
		else if(progressLevel <= 1 && continueButton == true){
			spriteRenderer.color = Color.gray;
			}
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseOver(){
		if(Input.GetMouseButtonDown(0)){
			if(continueButton == true && canContinue == true){
				mainMenuEvent.loadShow.SetActive(true);
				Application.LoadLevel("Map");
			} else if(newGameButton == true){
				mainMenuEvent.loadShow.SetActive(true);
				Application.LoadLevel("Map");
				// The progress reset runs after the LoadLevel call, which only takes effect at the
				// end of the frame.
				PlayerPrefs.SetInt("Progress", 1);
			} else if(creditButton == true){
				mainMenuEvent.ShowCredit();
			} else if(OKButton == true){
				mainMenuEvent.ShowMenu();
			} else if(exit == true){
				Application.Quit();
			}
		}
	}
	
}
