/*
 * Holds the round state: a countdown that loses at zero, and win, lose and pause panels that stop
 * time. Win stores level progress in PlayerPrefs.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	
	public int nextProgress;
	public float time = 60;
	public GameObject win, lose, pause, readyGo;
	public TextMesh timeText;
	public bool isPausing;
	
	/// <summary>
	/// The scene starts frozen until StartTheGame is called, so units neither move nor drain.
	/// </summary>
	void Awake(){
		Time.timeScale = 0;
		isPausing = true;
	}
	
	public void StartTheGame(){
		Time.timeScale = 1;
		isPausing = false;
		readyGo.SetActive(false);
	}
	
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// deltaTime is zero while timeScale is 0, so the countdown freezes whenever the game is
		// paused or over.
		time -= Time.deltaTime;
		timeText.text = ((int)time).ToString();
		if(time <= 0)
			Lose();
		
		if(Input.GetKeyDown(KeyCode.Escape) && !isPausing){
			Pause();
		}
	}
	
	public void Win(){
		int progressLevel = PlayerPrefs.GetInt("Progress");
		// Progress only increases. Replaying an earlier level keeps the higher saved value.
		if(progressLevel < nextProgress)
			PlayerPrefs.SetInt("Progress", nextProgress);	
		win.SetActive(true);
		Time.timeScale = 0;
	}

	public void Lose(){
		lose.SetActive(true);
		Time.timeScale = 0;
	}
	
	public void Pause(){
		pause.SetActive(true);
		Time.timeScale = 0;
		isPausing = true;
	}
	
	public void Resume(){
		pause.SetActive(false);
		// Closing the pause panel after a win or loss keeps time stopped.
		if(win.activeSelf || lose.activeSelf)
			return;
		Time.timeScale = 1;
		isPausing = false;
	}
	
	public void Restart(){
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Exit(){
		Time.timeScale = 1;
		Application.LoadLevel("Map");
	}
}
