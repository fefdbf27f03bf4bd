/*
 * Menu item on the mode screen; its sibling items share the parent's controlaselected. Choosing
 * basic or rockstar records the flag in staticVars and PlayerPrefs, then calls siguientePantalla,
 * which opens the world map for history play or the quick-play song list otherwise. "volver" goes
 * back to the difficulty container. Update moves the highlight with the same axis rules and the
 * same staticMenu fields as the difficulty items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class selectModo : MonoBehaviour {
	
	public string tipo;
	public int indexMenu;
	
	private GameObject cDificultad;
	private GameObject cMode;
	private GameObject cSongs;
	private GameObject cMap;
	
	private static Dictionary<string, int> bh;
	
	private Hashtable ht = new Hashtable();
	
	void Start () {
		cMode = GameObject.Find("contenedorModo");
		cSongs = GameObject.Find("quickPlay");
		cDificultad = GameObject.Find("ContenedorDificultad");
		
		cMap = GameObject.Find("worldmap");
		
		
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo = false;
		
		if(indexMenu > transform.parent.GetComponent<controlaselected>().maximo){
			transform.parent.GetComponent<controlaselected>().maximo = indexMenu;
		}
	}
		
	void OnMouseEnter () {
		transform.parent.GetComponent<controlaselected>().ponerRojo(this.name);
		GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);
	}
	
	void siguientePantalla(){
				cMode.transform.localPosition = new Vector3(cMode.transform.localPosition.x,0, -10);
				// History play opens the world map, scaled from 50 to 100 over 0.4 s, with the
				// highlight on "stage" plus staticMenu.maxStage, e.g. stage3 when maxStage is 3.
				if(staticMenu.tipoPlay == "history"){
					cMap.transform.localPosition = new Vector3(0,0, 30);			
					cMap.transform.localScale = new Vector3(50,50, 50);				
					ht.Clear();
					ht.Add("time", .4);
					ht.Add("scale", new Vector3(100,100,100));				
					iTween.ScaleTo( cMap,ht);
					
					cMap.GetComponent<controlaselected>().ponerRojo("stage"+staticMenu.maxStage);
					cMap.GetComponent<controlaselected>().activo = true;
				}else{
					
				 	cSongs.transform.localPosition = new Vector3(0,0, 30);			
					cSongs.transform.localScale = new Vector3(.5f,.5f, .5f);
					// startt on the Volver item's controlaquick is called before the list scales
					// in and becomes active.
					cSongs.transform.Find("Volver").GetComponent<controlaquick>().startt();				
					ht.Clear();
					ht.Add("time", .4);
					ht.Add("scale", new Vector3(1,1,1));				
					iTween.ScaleTo(cSongs,ht);		
					cSongs.GetComponent<controlaselected>().activo = true;
					cSongs.GetComponent<controlaselected>().ponerRojo("Play");
				}
			transform.parent.GetComponent<controlaselected>().sacaRojo();
			transform.parent.GetComponent<controlaselected>().activo = false;
			// PlayQueued waits for the camera's current animation to finish before it starts
			// select2ToSelect3.
			GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select2ToSelect3");
	
	}
	
	public void OnMouseUp () {
		switch(tipo){
			case "basic":
				// PlayerPrefs keeps the flag as 1 or 0 across runs; staticVars.rockstar holds it
				// for the current session.
				staticVars.rockstar = false;
				PlayerPrefs.SetInt("rockstar",0);
				GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
				siguientePantalla();			
			break;
			
			case "rockstar":
				staticVars.rockstar = true;
				PlayerPrefs.SetInt("rockstar",1);
				GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
					siguientePantalla();
				
				break;
			
			case "volver":
				 GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
				// Going back: the difficulty container returns to z 10 and grows from half size,
				// its highlight starts on txt_easy, and the camera plays select2ToSelect1.
				cDificultad.transform.localPosition = new Vector3(cDificultad.transform.localPosition.x, 0, 10);
				cMode.transform.localPosition = new Vector3(cMode.transform.localPosition.x,0, -10);
				
				cDificultad.transform.localScale = new Vector3(.5f,.5f, .5f);
				
				ht.Clear();				
				ht.Add("time", .4);
				ht.Add("scale", new Vector3(1,1,1));				
				iTween.ScaleTo(cDificultad,ht);
				cDificultad.GetComponent<controlaselected>().ponerRojo("txt_easy");
				cDificultad.GetComponent<controlaselected>().activo = true;
				GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select2ToSelect1");
				
				break;
			
		}
		// Runs for every tipo, so the mode menu always ends inactive and unhighlighted;
		// siguientePantalla has already done the same for basic and rockstar.
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo = false;
	}
	
	void Update () {
		if(transform.parent.GetComponent<controlaselected>().activo){
			if(Input.GetAxis("Vertical") >= .8f){
				// Same rules as the difficulty items: up claims the previous index, wrapping from
				// 1 to maximo; down claims the next, wrapping from maximo to 1.
				if((staticMenu.indexMenu == indexMenu + 1) || (staticMenu.indexMenu == 1 && indexMenu == transform.parent.GetComponent<controlaselected>().maximo)){
					if(!staticMenu.presed){
						staticMenu.tiempo = 0;
						staticMenu.presed = true;
						OnMouseEnter();
					}				
				}
			}
			if(Input.GetAxis("Vertical") <= -.8f){
				if((staticMenu.indexMenu == indexMenu - 1) || (staticMenu.indexMenu == transform.parent.GetComponent<controlaselected>().maximo && indexMenu == 1)){
					if(!staticMenu.presed){
						staticMenu.tiempo = 0;
						staticMenu.presed = true;
						OnMouseEnter();
					}
				}
			}
			// Returning the stick within ±0.5, or tiempo passing 0.8, clears presed so the next
			// move is accepted.
			if((Input.GetAxis("Vertical") <= .5f && Input.GetAxis("Vertical") >= -.5f || staticMenu.tiempo > .8f)){
						staticMenu.tiempo = 0;
						staticMenu.presed = false;
			}
		}
		
	}
	
	
}
