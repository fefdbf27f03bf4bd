/*
 * Runs one entry of a yes/no confirmation prompt whose parent object carries a controlaselected
 * component. The entry is selected by mouse hover or by vertical axis input, which calls ponerRojo
 * and plays a sound. Clicking "yes" opens the difficulty container, starts history mode at stage 1
 * and erases saved stage scores and medals. Clicking "no" hands focus back to the main container.
 * Entries coordinate keyboard navigation through the static fields of staticMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class controlaNewGame : MonoBehaviour {
	/// <summary>
	/// Reused for iTween arguments and cleared before each fill, because Hashtable.Add throws on a
	/// key that is already present.
	/// </summary>
	Hashtable ht = new Hashtable();
	public string tipo;
	public int indexMenu;
	GameObject cSeguro;
	GameObject cMain;
	GameObject cDificultad;
	static private Dictionary<string, int> av;
	void Start () {
		cSeguro=GameObject.Find("mensajenGame");
		cMain=GameObject.Find("ContenedorMain");
		cDificultad=GameObject.Find("ContenedorDificultad");
		// Each entry raises the parent's maximo to its own index. Once every entry has started,
		// maximo holds the largest indexMenu, which Update uses for wrap-around.
		if(indexMenu>transform.parent.GetComponent<controlaselected>().maximo){
			transform.parent.GetComponent<controlaselected>().maximo=indexMenu;
		}
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo=false;

	}
	void OnMouseEnter(){
		transform.parent.GetComponent<controlaselected>().ponerRojo(name);
		GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);
	}
	/// <summary>
	/// Only "yes" and "no" have branches. For any other tipo, the prompt is still deactivated
	/// below.
	/// </summary>
	public void OnMouseUp () {
		switch(tipo){
		case "yes":
			// Pushes the prompt and the main container to z -10, brings the difficulty container
			// to z 10, and then scales it from 0.5 to 1 over 0.4 seconds.
			cSeguro.transform.localPosition= new Vector3(cSeguro.transform.localPosition.x,0,-10);
			cMain.transform.localPosition=new Vector3(cMain.transform.localPosition.x,0,-10);
			cDificultad.transform.localPosition=new Vector3(cDificultad.transform.localPosition.x,0,10);
			cDificultad.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
			ht.Clear();
			ht.Add("time",0.4);
			ht.Add("scale",new Vector3(1f,1f,1f));
			iTween.ScaleTo(cDificultad,ht);
			cDificultad.GetComponent<controlaselected>().activo=true;
			cDificultad.GetComponent<controlaselected>().ponerRojo("txt_easy");

			
			staticMenu.currentStage=1;
			PlayerPrefs.SetInt("currentStage",staticMenu.currentStage);
			staticMenu.tipoPlay="history";
			
			GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("mainToSelect1");
			print("entre aqui po!!! ");
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			staticMenu.contNew="newGame";
			
			// Reinicia los highscores y medallas
			PlayerPrefs.DeleteKey("s1score");
			PlayerPrefs.DeleteKey("s1medal1");
			PlayerPrefs.DeleteKey("s1medal2");
			PlayerPrefs.DeleteKey("s1medal3");
			
			PlayerPrefs.DeleteKey("s2score");
			PlayerPrefs.DeleteKey("s2medal1");
			PlayerPrefs.DeleteKey("s2medal2");
			PlayerPrefs.DeleteKey("s2medal3");
			
			PlayerPrefs.DeleteKey("s3score");
			PlayerPrefs.DeleteKey("s3medal1");
			PlayerPrefs.DeleteKey("s3medal2");
			PlayerPrefs.DeleteKey("s3medal3");
			
			PlayerPrefs.DeleteKey("s4score");
			PlayerPrefs.DeleteKey("s4medal1");
			PlayerPrefs.DeleteKey("s4medal2");
			PlayerPrefs.DeleteKey("s4medal3");
			
			PlayerPrefs.DeleteKey("s5score");
			PlayerPrefs.DeleteKey("s5medal1");
			PlayerPrefs.DeleteKey("s5medal2");
			PlayerPrefs.DeleteKey("s5medal3");
			
			PlayerPrefs.DeleteKey("rockstar");
			PlayerPrefs.DeleteKey("dificultad");
			
			// Both bounds are reset to 1 and saved, so stored progress matches the new game.
			staticMenu.minStage = 1;
			PlayerPrefs.SetInt("minStage",1);
			
			staticMenu.maxStage = 1;  
			PlayerPrefs.SetInt("maxStage" , 1); 

			break;
		case "no":

			transform.parent.transform.localPosition=new Vector3(cSeguro.transform.localPosition.x,0,-10);
			cMain.GetComponent<controlaselected>().ponerRojo("txt_NewGame");
			cMain.GetComponent<controlaselected>().activo=true;
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			break;
		}
		// Runs after either branch, so the prompt drops its highlight and stops responding to axis
		// input.
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo=false;


	}
	void Update () {
		if(transform.parent.GetComponent<controlaselected>().activo){

			// Pushing up selects this entry when the current index is one above it, or wraps to it
			// from index 1 when it is the last entry. With maximo 3, index 1 goes to entry 3.
			if(Input.GetAxis("Vertical")>=0.8f){

				if( staticMenu.indexMenu == (indexMenu+1) || (staticMenu.indexMenu==1 && indexMenu == transform.parent.GetComponent<controlaselected>().maximo) ){
					if(!staticMenu.presed){
						staticMenu.tiempo=0;
						staticMenu.presed=true;
						OnMouseEnter();
					}

				}
			}
			
			// Pushing down is the mirror case: from index maximo it wraps to entry 1.
			if(Input.GetAxis("Vertical")<=-0.8f){
				if(staticMenu.indexMenu == (indexMenu-1) || (staticMenu.indexMenu==transform.parent.GetComponent<controlaselected>().maximo && indexMenu == 1 ) ){
					if(!staticMenu.presed){
						staticMenu.tiempo=0;
						staticMenu.presed=true;
						OnMouseEnter();
					}
					
				}
			}
			
			// The && binds tighter than the ||. Centring the stick within ±0.5, or tiempo passing
			// 0.8, clears presed so the next move can register.
			if(Input.GetAxis("Vertical")<=0.5f && Input.GetAxis("Vertical")>=-0.5f || staticMenu.tiempo>0.8f){

				staticMenu.tiempo=0;
				staticMenu.presed=false;
			}
		}
	}
}
