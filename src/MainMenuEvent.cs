/*
 * Plays a click sound on any mouse press, quits on Escape, and swaps between the menu buttons and
 * the credits panel.
 */
using UnityEngine;

public class MainMenuEvent : MonoBehaviour {

	public GameObject menuButton, creditShow, loadShow;
	private AudioSource audioSource;
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
			audioSource.Play();
		
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	
	/// <summary>
	/// The two panels are toggled as a pair so only one is visible at a time.
	/// </summary>
	public void ShowMenu(){
		menuButton.SetActive(true);
		creditShow.SetActive(false);
	}
	
	public void ShowCredit(){
		menuButton.SetActive(false);
		creditShow.SetActive(true);
	}

}
