/*
 * Menu item on the difficulty screen; its sibling items share the parent's controlaselected. A
 * click stores difficulty 1 to 3 in staticMenu and PlayerPrefs and brings the mode container
 * forward with a scale-up tween, while "volver" returns to the main container. Either path queues
 * a camera animation and deactivates this menu. Update lets a vertical axis move the highlight
 * between items, wrapping between 1 and maximo, with staticMenu.presed and tiempo limiting
 * repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class selectDificultad : MonoBehaviour {
	
	public string tipo;
	public int indexMenu;
	
	private GameObject cMain;
	private GameObject cDificultad;
	private GameObject cMode;
	
	private static Dictionary<string, int> bg;
	
	/// <summary>
	/// Reused for every iTween call, so it is cleared first: Hashtable.Add throws on a duplicate
	/// key.
	/// </summary>
	private Hashtable ht = new Hashtable();
	
	void Start () {
		cMain = GameObject.Find("ContenedorMain");
		cDificultad = GameObject.Find("ContenedorDificultad");
		cMode = GameObject.Find("contenedorModo");
		// Items start inactive and unhighlighted; the container is turned on when another screen
		// hands control to it.
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo = false;
		
		// The items raise maximo to their highest indexMenu, which the wrap-around uses; with
		// items 1 to 3, maximo ends at 3.
		if(indexMenu > transform.parent.GetComponent<controlaselected>().maximo){
			transform.parent.GetComponent<controlaselected>().maximo = indexMenu;
		}
	}
		
	void OnMouseEnter () {
		transform.parent.GetComponent<controlaselected>().ponerRojo(this.name);
		GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);
	}
	
	public void OnMouseUp () {
		switch(tipo){
			case "easy":
				staticMenu.dificultad = 1;
				PlayerPrefs.SetInt("dificultad",1);
				// All three difficulties run the same steps except for the stored value: the
				// containers swap z (-10 and 10), the mode container grows from half to full size
				// over 0.4 s, and its highlight starts on txt_basic.
				cDificultad.transform.localPosition = new Vector3(cDificultad.transform.localPosition.x, 0, -10);
				cMode.transform.localPosition = new Vector3(cMode.transform.localPosition.x,0, 10);
				
				cMode.transform.localScale = new Vector3(.5f,.5f, .5f);
				
				ht.Clear();				
				ht.Add("time", .4);
				ht.Add("scale", new Vector3(1,1,1));				
				iTween.ScaleTo(cMode,ht);
				
				cMode.GetComponent<controlaselected>().activo = true;
		       cMode.GetComponent<controlaselected>().ponerRojo("txt_basic");
		       
		        GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
		         GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select1ToSelect2");
			break;
			
			case "medium":
				staticMenu.dificultad = 2;
				PlayerPrefs.SetInt("dificultad",2);
				cDificultad.transform.localPosition = new Vector3(cDificultad.transform.localPosition.x, 0, -10);
				cMode.transform.localPosition = new Vector3(cMode.transform.localPosition.x,0, 10);
				
				cMode.transform.localScale = new Vector3(.5f,.5f, .5f);
				
				ht.Clear();				
				ht.Add("time", .4);
				ht.Add("scale", new Vector3(1,1,1));				
				iTween.ScaleTo(cMode,ht);
				
				cMode.GetComponent<controlaselected>().activo = true;
		       cMode.GetComponent<controlaselected>().ponerRojo("txt_basic");
		       
		       GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
		         GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select1ToSelect2");
			break;
			
			case "hard":
				staticMenu.dificultad = 3;
				PlayerPrefs.SetInt("dificultad",3);
				cDificultad.transform.localPosition = new Vector3(cDificultad.transform.localPosition.x, 0, -10);
				cMode.transform.localPosition = new Vector3(cMode.transform.localPosition.x,0, 10);
				
				cMode.transform.localScale = new Vector3(.5f,.5f, .5f);
				
				ht.Clear();				
				ht.Add("time", .4);
				ht.Add("scale", new Vector3(1,1,1));				
				iTween.ScaleTo(cMode,ht);
				
				cMode.GetComponent<controlaselected>().activo = true;
		       cMode.GetComponent<controlaselected>().ponerRojo("txt_basic");
		     
		       GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
		         GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select1ToSelect2");
			break;
			
			case "volver":
			
			cMain.transform.localPosition = new Vector3(cMain.transform.localPosition.x, 0, 10);
			cDificultad.transform.localPosition = new Vector3(cDificultad.transform.localPosition.x, 0, -10);
			
			cMain.transform.localScale = new Vector3(.5f,.5f, .5f);
			
			ht.Clear();				
			ht.Add("time", .4);
			ht.Add("scale", new Vector3(1,1,1));				
			iTween.ScaleTo(cMain,ht);
			 GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu"+2) as AudioClip);
			cMain.GetComponent<controlaselected>().ponerRojo("txt_NewGame");
				cMain.GetComponent<controlaselected>().activo = true;
				 GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select1ToMain");
				break;
			
		}
		// Runs after every case, including an unknown tipo, so a click always leaves this menu
		// inactive and unhighlighted.
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo = false;
	}
	
	void Update () {
		
		if(transform.parent.GetComponent<controlaselected>().activo){
		
			// An axis at 0.8 or above moves to the previous index: the item one below
			// staticMenu.indexMenu claims it, and when the index is 1 item maximo does. For
			// example, index 2 goes to item 1.
			if(Input.GetAxis("Vertical") >= .8f){
		
				if((staticMenu.indexMenu == indexMenu + 1) || (staticMenu.indexMenu == 1 && indexMenu == transform.parent.GetComponent<controlaselected>().maximo)){
									
					// presed is shared by all items, so once one item takes the move the others
					// skip it until the flag is cleared.
					if(!staticMenu.presed){
						staticMenu.tiempo = 0;
						staticMenu.presed = true;
						OnMouseEnter();
					}				
				}
			}
			// An axis at -0.8 or below moves to the next index, with index maximo wrapping to item
			// 1.
			if(Input.GetAxis("Vertical") <= -.8f){
				
				if((staticMenu.indexMenu == indexMenu - 1) || (staticMenu.indexMenu == transform.parent.GetComponent<controlaselected>().maximo && indexMenu == 1)){
					if(!staticMenu.presed){
						staticMenu.tiempo = 0;
						staticMenu.presed = true;
						OnMouseEnter();
					}
				}
			}
			// presed clears when the stick is back within ±0.5, or when tiempo exceeds 0.8, which
			// lets a held stick repeat.
			if((Input.GetAxis("Vertical") <= .5f && Input.GetAxis("Vertical") >= -.5f || staticMenu.tiempo > .8f)){
						staticMenu.tiempo = 0;
						staticMenu.presed = false;
			}
		}
	}
}
