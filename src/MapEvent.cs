/*
 * Drives the campaign map screen. It reads saved progress to unlock the three battle pair buttons.
 * It then switches between a pair view (two flags, labels, banner and title) and a single side
 * view, and each switch first hides everything through DisableAll. The public methods are called
 * from buttons, and each view method sets one of the nine bools. Back reads those bools to step
 * from the side view to the pair view, from the pair view to the map, or from the map to the main
 * menu. StartWar turns the chosen side into a saved level name and loads a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapEvent : MonoBehaviour {

	/// <summary>
	/// Filled from this object in Start and shared by every coroutine below, which play named clips
	/// on it.
	/// </summary>
	public Animation animation;
	AudioSource audioSource;
	
	public GameObject sideSunda;
	public GameObject flagSunda;
	public GameObject labelSunda;
	public GameObject sideMajapahit;
	public GameObject flagMajapahit;
	public GameObject labelMajapahit;
	public GameObject sideMataram;
	public GameObject flagMataram;
	public GameObject labelMataram;
	public GameObject sideVoc;
	public GameObject flagVoc;
	public GameObject labelVoc;
	public GameObject sideSriwijaya;
	public GameObject flagSriwijaya;
	public GameObject labelSriwijaya;
	public GameObject sideKerinci;
	public GameObject flagKerinci;
	public GameObject labelKerinci;

	public GameObject bannerMajapahitVsSunda;
	public GameObject bannerMataramVsVOC;
	public GameObject bannerSriwijayaVsKerinci;

	/// <summary>
	/// Pair-view flags; each view method calls DisableAll before setting its own flag, so through
	/// these methods at most one is true.
	/// </summary>
	public bool majapahitVsSunda = false;
	public bool mataramVsVOC = false;
	public bool sriwijayaVsKerinci = false;

	/// <summary>
	/// Side selection flags, read by Back and StartWar to choose their branch.
	/// </summary>
	public bool majapahitSelected = false;
	public bool sundaSelected = false;
	public bool mataramSelected = false;
	public bool VOCSelected = false;
	public bool sriwijayaSelected = false;
	public bool kerinciSelected = false;

	/// <summary>
	/// Saved count of unlocked pairs: 1 to 3 activate that many buttons in order, and Back writes
	/// the same value back.
	/// </summary>
	public int progress;

	public MapButton majapahitVsSundaButton;
	public MapButton mataramVsVOCButton;
	public MapButton sriwijayaVsKerinciButton;

	public GameObject titleMajapahitVsSunda;
	public GameObject titleMataramVsVOC;
	public GameObject titleSriwijayaVsKerinci;

	// Use this for initialization
	void Start () {

		audioSource = GetComponent<AudioSource>();
		animation = GetComponent<Animation>();
		// GetInt gives 0 when the key is absent; 0, or anything above 3, matches no branch, so all
		// three buttons keep their state from the scene.
		progress = PlayerPrefs.GetInt("Progress");

		if(progress == 1){
			majapahitVsSundaButton.ActivateButton();
			mataramVsVOCButton.DisableButton();
			sriwijayaVsKerinciButton.DisableButton();
		}
		else if(progress == 2){
			majapahitVsSundaButton.ActivateButton();
			mataramVsVOCButton.ActivateButton();
			sriwijayaVsKerinciButton.DisableButton();
		}
		else if(progress == 3){
			majapahitVsSundaButton.ActivateButton();
			mataramVsVOCButton.ActivateButton();
			sriwijayaVsKerinciButton.ActivateButton();
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Plays the attached audio clip on every left click anywhere, regardless of what was
		// clicked.
		if(Input.GetMouseButtonDown(0)){
			audioSource.Play();
		}
	}

	public void DisableAll(){

		sideSunda.SetActive(false);
		sideMajapahit.SetActive(false);
		sideMataram.SetActive(false);
		sideVoc.SetActive(false);
		sideSriwijaya.SetActive(false);
		sideKerinci.SetActive(false);

		flagSunda.SetActive(false);
		flagMajapahit.SetActive(false);

		flagMataram.SetActive(false);
		flagVoc.SetActive(false);

		flagSriwijaya.SetActive(false);
		flagKerinci.SetActive(false);

		labelSunda.SetActive(false);
		labelMajapahit.SetActive(false);

		labelMataram.SetActive(false);
		labelVoc.SetActive(false);

		labelSriwijaya.SetActive(false);
		labelKerinci.SetActive(false);

		bannerMajapahitVsSunda.SetActive(false);
		bannerMataramVsVOC.SetActive(false);
		bannerSriwijayaVsKerinci.SetActive(false);

		titleMataramVsVOC.SetActive(false);
		titleSriwijayaVsKerinci.SetActive(false);
		titleMajapahitVsSunda.SetActive(false);

		// Clearing all nine flags means that if no view method runs afterward, Back falls through
		// to its final branch and leaves the scene.
		majapahitVsSunda = mataramVsVOC = sriwijayaVsKerinci = 
			majapahitSelected = 
			sundaSelected = 
			mataramSelected =
			VOCSelected =
			sriwijayaSelected =
			kerinciSelected = 
			false;

	}

	public void DutyCalls(){
		StartCoroutine(DutyCallsIE());
	}

	public IEnumerator DutyCallsIE(){

		// Needs an object tagged BackButton that carries a MapButton; it stays inactive for the
		// whole 4.5 s sequence (1 + 3 + 0.5 s) while the intro clips play.
		MapButton backButton = GameObject.FindGameObjectWithTag("BackButton").GetComponent<MapButton>();
		backButton.active = false;
		
		animation.Play("BackgroundDutyCalls");
		yield return new WaitForSeconds(1f);
		animation.Play("[IN]Title");

		yield return new WaitForSeconds(3f);
		animation.Play("[OUT]Title");
		
		yield return new WaitForSeconds(0.5f);
		// Ends on the Sunda–Majapahit pair clip, whichever pair is chosen later.
		animation.Play("[IN]SundaVsMajapahit");

		backButton.active = true;
	}
	
	public IEnumerator OUTDutyCallsIE(){
		
		// Reverses the end of DutyCallsIE: the pair clip goes out, then the background goes out 1
		// s later.
		animation.Play("[OUT]SundaVsMajapahit");
		yield return new WaitForSeconds(1f);
		animation.Play("[Out]BackgroundDutyCalls");
		
	}

	//FLAG PART
	public void FlagMajapahitVSFlagSunda(){
		// Clearing first leaves only this pair's flags, labels, banner and title visible, with
		// only majapahitVsSunda set.
		DisableAll();

		majapahitVsSunda = true;
		flagMajapahit.SetActive(true);
		flagSunda.SetActive(true);

		labelMajapahit.SetActive(true);
		labelSunda.SetActive(true);

		bannerMajapahitVsSunda.SetActive(true);
		titleMajapahitVsSunda.SetActive(true);
	}

	public void FlagMataramVSFlagVoc(){
		DisableAll();

		mataramVsVOC = true;
		flagMataram.SetActive(true);
		flagVoc.SetActive(true);

		labelMataram.SetActive(true);
		labelVoc.SetActive(true);

		bannerMataramVsVOC.SetActive(true);
		titleMataramVsVOC.SetActive(true);
	}

	public void FlagSriwijayaVSFlagKerinci(){
		DisableAll();

		sriwijayaVsKerinci = true;
		flagSriwijaya.SetActive(true);
		flagKerinci.SetActive(true);

		labelSriwijaya.SetActive(true);
		labelKerinci.SetActive(true);

		bannerSriwijayaVsKerinci.SetActive(true);
		titleSriwijayaVsKerinci.SetActive(true);
	}
	//END FLAG PART

	//SIDE PART

	public void Majapahit(){
		DisableAll();

		majapahitSelected = true;
		sideMajapahit.SetActive(true);
		// Hides the pair view and brings in the side; all six side methods share this coroutine
		// and differ only in the flag and side object they set.
		StartCoroutine(ShowSideIE());
	}

	public void Sunda(){
		DisableAll();

		sundaSelected = true;
		sideSunda.SetActive(true);
		StartCoroutine(ShowSideIE());
	}

	public void Mataram(){
		DisableAll();
		
		mataramSelected = true;
		sideMataram.SetActive(true);
		StartCoroutine(ShowSideIE());
	}

	public void VOC(){
		DisableAll();
		
		VOCSelected = true;
		sideVoc.SetActive(true);
		StartCoroutine(ShowSideIE());
	}

	public void Sriwijaya(){
		DisableAll();

		sriwijayaSelected = true;
		sideSriwijaya.SetActive(true);
		StartCoroutine(ShowSideIE());
	}

	public void Kerinci(){
		DisableAll();

		kerinciSelected = true;
		sideKerinci.SetActive(true);
		StartCoroutine(ShowSideIE());
	}

	//END SIDE PART

	//BACK PART
	public void Back(){

		// A pair flag leaves the pair view, a side flag returns to that side's pair view, and no
		// flag leaves the scene.
		if(majapahitVsSunda){
			// The coroutine runs up to its first yield immediately, so the out clip starts before
			// DisableAll hides the objects; the background clip follows 1 s later.
			StartCoroutine(OUTDutyCallsIE());
			DisableAll();
		}
		else if(majapahitSelected){
			// The Flag method below calls DisableAll again and reshows the pair objects, while
			// HideSideIE plays the pair clip back in after 1 s; the other side branches work the
			// same way.
			DisableAll();
			StartCoroutine(HideSideIE());
			FlagMajapahitVSFlagSunda();
		}
		else if(sundaSelected){
			DisableAll();
			StartCoroutine(HideSideIE());
			FlagMajapahitVSFlagSunda();
		}
		else if(mataramVsVOC){
			StartCoroutine(OUTDutyCallsIE());
			DisableAll();
		}
		else if(mataramSelected){
			DisableAll();
			StartCoroutine(HideSideIE());
			FlagMataramVSFlagVoc();
		}
		else if(VOCSelected){
			DisableAll();
			StartCoroutine(HideSideIE());
			FlagMataramVSFlagVoc();
		}
		else if(sriwijayaVsKerinci){
			StartCoroutine(OUTDutyCallsIE());
			DisableAll();
		}
		else if(sriwijayaSelected){
			DisableAll();
			StartCoroutine(HideSideIE());
			FlagSriwijayaVSFlagKerinci();
		}
		else if(kerinciSelected){
			DisableAll();
			StartCoroutine(HideSideIE());
			FlagSriwijayaVSFlagKerinci();
		}
		else{
			// Reached only when no flag is set; saves the progress value read in Start, unchanged.
			PlayerPrefs.SetInt("Progress", progress);
			Application.LoadLevel("MainMenu");
		}
	}

	public IEnumerator ShowSideIE(){
		// Every side uses these same clip names, with a 1 s wait between the pair clip going out
		// and the side clip coming in.
		animation.Play("[OUT]SundaVsMajapahit");
		
		yield return new WaitForSeconds(1f);
		animation.Play("[SideIN]Majapahit");
	}

	/// <summary>
	/// Mirror of ShowSideIE: the side clip goes out, then the pair clip comes back in after 1 s.
	/// </summary>
	public IEnumerator HideSideIE(){
		animation.Play("[SideOUT]Majapahit");
		
		yield return new WaitForSeconds(1f);
		animation.Play("[IN]SundaVsMajapahit");
	}

	public void StartWar(){

		// Majapahit and Sunda save LevelName and then load the LoadingScreen scene; the other four
		// sides save the name and load their war scene directly. With no side selected, nothing
		// happens.
		if(majapahitSelected){
			PlayerPrefs.SetString("LevelName","[War]SundaMajapahit - Majapahit");
			Application.LoadLevel("LoadingScreen");
		}
		else if(sundaSelected){
			PlayerPrefs.SetString("LevelName","[War]SundaMajapahit - Sunda");
			Application.LoadLevel("LoadingScreen");
		}
		else if(mataramSelected){
			PlayerPrefs.SetString("LevelName","[War]MataramVOC - Mataram");
			Application.LoadLevel("[War]MataramVOC - Mataram");
		}
		else if(VOCSelected){
			PlayerPrefs.SetString("LevelName","[War]MataramVOC - VOC");
			Application.LoadLevel("[War]MataramVOC - VOC");
		}
		else if(sriwijayaSelected){
			PlayerPrefs.SetString("LevelName","[War]SriwijayaKerinci - Sriwijaya");
			Application.LoadLevel("[War]SriwijayaKerinci - Sriwijaya");
		}
		else if(kerinciSelected){
			PlayerPrefs.SetString("LevelName","[War]SriwijayaKerinci - Kerinci");
			Application.LoadLevel("[War]SriwijayaKerinci - Kerinci");
		}
	}
}
