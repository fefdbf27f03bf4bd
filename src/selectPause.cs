/*
 * One item of the pause panel. Mouse hover or vertical stick input highlights it through the
 * parent's controlaselected. Clicking plays a sound and runs the action named by tipo. The panel
 * is then moved off-screen and deactivated. Items share staticMenu.indexMenu, presed and tiempo
 * for stick navigation, so only one step happens per stick push.
 */
using UnityEngine;
using System.Collections;

public class selectPause : MonoBehaviour {
	
	
	// Use this for initialization
	public string tipo;
	public int indexMenu;
	Hashtable ht = new Hashtable();
	
	/// <summary>
	/// Every item clears the highlight and deactivates the panel. Each item also raises the
	/// parent's maximo to its own indexMenu, so after all Starts maximo equals the highest item
	/// index.
	/// </summary>
	void Start () {
		transform.parent.GetComponent<controlaselected>().sacaRojo();	
		transform.parent.GetComponent<controlaselected>().activo=false;	
		
		if (indexMenu>transform.parent.GetComponent<controlaselected>().maximo) {
			transform.parent.GetComponent<controlaselected>().maximo=indexMenu;
		}
		
	}
	
	void OnMouseEnter() {
		transform.parent.GetComponent<controlaselected>().ponerRojo(this.name);
		
		GameObject.Find("starReadyPanel").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("sonidos/sonidomenu1"));
		
	}
	
	/// <summary>
	/// "continue" resumes play and "retry" ends the song through CoreSystem. "back" advances the
	/// loading tip, shows the loading camera, sets staticMenu.ir from the play type and loads
	/// mainMenu. Any other tipo only hides the panel.
	/// </summary>
	public void OnMouseUp() {
		GameObject.Find("starReadyPanel").GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("sonidos/sonidomenu2"));
		switch(tipo) {
			
			case "continue":
				GameObject.Find("Guitarra").GetComponent<CoreSystem>().sacaPause();
			break;
			
			case "retry":
				GameObject.Find("Guitarra").GetComponent<CoreSystem>().finCancionPorPause();

			break;
			
			case "back":
				print("volvi mierda");
				// The tip cycles 1, 2, 3, 1: with tip at 3 it becomes 4 and is reset to 1.
				staticMenu.tip+=1;
				if (staticMenu.tip>3) {
					staticMenu.tip=1;
				}
				GameObject.Find("Loading").GetComponent<controlaTip>().setear();
				
		      	GameObject.Find("CamaraLoading").transform.camera.enabled = true;
				if (staticMenu.tipoPlay!="quick") {
					staticMenu.ir="worldmap";
				} else {
					staticMenu.ir="quickPlay";
				}
				
				transform.parent.localPosition = new Vector3(staticVars.posSacaPanelesX, GameObject.Find("Guitarra").transform.Find("hudPause").transform.localPosition.y,GameObject.Find("Guitarra").transform.Find("hudTryAgain").transform.localPosition.z);
				transform.parent.GetComponent<controlaselected>().sacaRojo();	
				transform.parent.GetComponent<controlaselected>().activo=false;	
				Application.LoadLevel("mainMenu");
			break;
			
			
			
			
			
		}
		 // This runs for every tipo, so the panel is always moved to posSacaPanelesX and made
		 // inactive after a click.
		 transform.parent.localPosition = new Vector3(staticVars.posSacaPanelesX, GameObject.Find("Guitarra").transform.Find("hudPause").transform.localPosition.y,GameObject.Find("Guitarra").transform.Find("hudTryAgain").transform.localPosition.z);
		transform.parent.GetComponent<controlaselected>().sacaRojo();	
		transform.parent.GetComponent<controlaselected>().activo=false;

	}
	
	// Update is called once per frame
	void Update () {
		if (transform.parent.GetComponent<controlaselected>().activo) {
			if (Input.GetAxis("Vertical")>=0.8f) {
				// Pushing up highlights this item when the current index is the one below it, with
				// wraparound. With maximo 3 and current index 1, item 3 is highlighted.
				if (staticMenu.indexMenu==indexMenu+1 || (staticMenu.indexMenu==1 &&indexMenu==transform.parent.GetComponent<controlaselected>().maximo)) {
				// The presed latch allows one step per push, however long the stick is held.
				if (!staticMenu.presed) {
					staticMenu.tiempo=0;
					staticMenu.presed=true; 
					OnMouseEnter();
				}
						
				}
				
			}
			if (Input.GetAxis("Vertical")<=-0.8f) {
				// Pushing down mirrors this: the item above it, or item 1 when current is maximo.
				if (staticMenu.indexMenu==indexMenu-1 || (staticMenu.indexMenu==transform.parent.GetComponent<controlaselected>().maximo &&indexMenu==1)) {
					
					if (!staticMenu.presed) {
					staticMenu.tiempo=0;
						staticMenu.presed=true; 
					OnMouseEnter();
				}
				
				}
				
			}
			
			// The latch is released when the stick is back within ±0.5 or staticMenu.tiempo
			// exceeds 0.3, so holding the stick repeats steps.
			if ((Input.GetAxis("Vertical")<=0.5f && Input.GetAxis("Vertical")>=-0.5f) || staticMenu.tiempo>0.3f) {
				staticMenu.tiempo=0;
				staticMenu.presed=false;	
			}
		}
		
	}
}
