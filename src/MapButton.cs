/*
 * One clickable map button. Its flags are set on the object and pick the MapEvent action it
 * triggers. Only the two later matchup buttons are greyed and chained while disabled.
 */
using UnityEngine;

public class MapButton : MonoBehaviour {
	
	public MapEvent mapEvent;
	public bool SundaVsMajapahit, VocVsMataram, SriwijayaVsKerinci, majapahit, sunda, Voc, Mataram, sriwijaya, kerinci;
	public bool back, mulai;
	public bool active = true;
	private SpriteRenderer spriteRenderer;
	public GameObject chain;

	// Use this for initialization
	void Start () {
		mapEvent = GameObject.FindGameObjectWithTag("Map").GetComponent<MapEvent>();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Only the VocVsMataram and SriwijayaVsKerinci buttons show a locked look. The colour and
		// chain are reapplied every frame from active.
		if(!active){
			if(VocVsMataram || SriwijayaVsKerinci){
				spriteRenderer.color = Color.gray;
				chain.SetActive(true);
			}
		}
		
		if(active){
			if(VocVsMataram || SriwijayaVsKerinci){
				spriteRenderer.color = Color.white;
				chain.SetActive(false);
			}
		}
	}
	
	void OnMouseOver(){
		// Flags are checked in a fixed order and the first true one wins, so a button with several
		// flags set triggers only the earliest. Disabled buttons ignore clicks.
		if(Input.GetMouseButtonDown(0) && active){
			if(SundaVsMajapahit == true){
				// Each matchup button calls DutyCalls before the MapEvent method for its matchup.
				mapEvent.DutyCalls();
				mapEvent.FlagMajapahitVSFlagSunda();
			}
			
			else if(VocVsMataram == true){
				mapEvent.DutyCalls();
				mapEvent.FlagMataramVSFlagVoc();
			}
			
			else if(SriwijayaVsKerinci == true){
				mapEvent.DutyCalls();
				mapEvent.FlagSriwijayaVSFlagKerinci();
			}
			
			else if(majapahit == true){
				mapEvent.Majapahit();
			}
			
			else if(sunda == true){
				mapEvent.Sunda();
			}
			
			else if(Mataram == true){
				mapEvent.Mataram();
			}
			
			else if(Voc == true){
				mapEvent.VOC();
			}
			
			else if(sriwijaya == true){
				mapEvent.Sriwijaya();
			}
			
			else if(kerinci == true){
				mapEvent.Kerinci();
			}
			
			else if(back == true){
				mapEvent.Back();
			}
			
			else if(mulai == true){
				mapEvent.StartWar();
			}
		}
	}
	
	/// <summary>
	/// Only changes active. The look is updated on the next Update, and clicks stop at once.
	/// </summary>
	public void DisableButton(){
		active = false;
	}
	
	public void ActivateButton(){
		active = true;
	}
}
