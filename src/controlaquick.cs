/*
 * Drives a quick-play stage picker in a Unity menu, where several instances of this component sit
 * under one parent that carries a controlaselected. Each instance acts according to its tipo: "up"
 * and "down" step staticMenu.currentStage through 1 to 15 with wrap-around, "play" starts a stage
 * and "volver" returns to an earlier menu panel. The instance named "Play" owns the scroll target
 * (offset) and frame counter (pasos) that the arrow instances write into. Its Update scrolls the
 * "ncancion" texture toward the target and then fills five score and medal slots from PlayerPrefs
 * for the stages around the current one. Keyboard or joystick axes reach the same handlers by
 * calling OnMouseEnter, OnMouseDrag and OnMouseExit directly.
 */
using UnityEngine;
using System.Collections;

public class controlaquick : MonoBehaviour {
	public string tipo="";
	public int indexMenu=0;
	GameObject cMode;
	GameObject cSongs;
	GameObject cMain;
	GameObject cLoading;
	/// <summary>
	/// Target vertical texture offset for "ncancion", one fifteenth of the texture per stage, so
	/// stage 3 gives -2 × 0.0667 = -0.1333. Only the "Play" instance's value is used.
	/// </summary>
	private float offset=0;
	/// <summary>
	/// True while an axis press started by this instance is held, so the release check in Update
	/// hides this button only once.
	/// </summary>
	private bool presionada=false;
	/// <summary>
	/// Frames since the last stage change. Arrow input is ignored until Play's value passes 15,
	/// which spaces out repeated steps.
	/// </summary>
	private int pasos=1;
	/// <summary>
	/// Reused for iTween arguments, so it is cleared before each Add, because Hashtable.Add throws
	/// on a key that already exists.
	/// </summary>
	Hashtable ht=new Hashtable();
	// Use this for initialization
	void Start () {
		cMode =GameObject.Find("contenedorModo");
		cSongs =GameObject.Find("quickPlay");
		cMain =GameObject.Find("ContenedorMain");
		cLoading = GameObject.Find("Loading");
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo=false;
		// Limits horizontal selection to indexes 1 and 2, which wrap into each other in Update.
		transform.parent.GetComponent<controlaselected>().maximo=2;
		// Tints the score texts with RGB 255,198,0 at alpha 100/255, each channel divided into the
		// 0 to 1 range Color expects.
		transform.parent.Find("_score1").renderer.material.color=new Color(255f/255f,198f/255f,0f/255f,100f/255f);
		transform.parent.Find("_score2").renderer.material.color=new Color(255f/255f,198f/255f,0f/255f,100f/255f);
		transform.parent.Find("_score3").renderer.material.color=new Color(255f/255f,198f/255f,0f/255f,100f/255f);
		transform.parent.Find("_score4").renderer.material.color=new Color(255f/255f,198f/255f,0f/255f,100f/255f);
		transform.parent.Find("_score5").renderer.material.color=new Color(255f/255f,198f/255f,0f/255f,100f/255f);
		ocultar();
		if (!staticMenu.isDemo){
			transform.parent.Find("ncancion").transform.renderer.material.mainTexture = Resources.Load("quickplay/quickList01") as Texture;
		}	
	}
	/// <summary>
	/// Hides all five score and medal slots. Slots for stages with saved scores are shown again by
	/// calcular.
	/// </summary>
	void ocultar(){
		transform.parent.Find("_score1").renderer.enabled=false;
		transform.parent.Find("_score2").renderer.enabled=false;
		transform.parent.Find("_score3").renderer.enabled=false;
		transform.parent.Find("_score4").renderer.enabled=false;
		transform.parent.Find("_score5").renderer.enabled=false;
		transform.parent.Find("_medal1").renderer.enabled=false;
		transform.parent.Find("_medal2").renderer.enabled=false;
		transform.parent.Find("_medal3").renderer.enabled=false;
		transform.parent.Find("_medal4").renderer.enabled=false;
		transform.parent.Find("_medal5").renderer.enabled=false;
	}
	void OnMouseEnter(){
		// The buttons highlight themselves. Any other instance, such as an arrow, keeps the
		// highlight on "Play" and shows its own renderer instead.
		if(name=="Volver" || name =="Play"){
			transform.parent.GetComponent<controlaselected>().ponerRojo(name);	
		}else{
			transform.parent.GetComponent<controlaselected>().ponerRojo("Play");
			transform.renderer.enabled=true;
		}
		GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);	
	}
	void OnMouseExit(){
		if(name!="Volver" && name !="Play"){
			presionada=false;
			transform.renderer.enabled=false;
		}
	}
	/// <summary>
	/// Jumps straight to the current stage's offset, with no scrolling, by writing both the target
	/// and the texture, then fills the slots at once.
	/// </summary>
	public void startt(){
		transform.parent.Find("Play").GetComponent<controlaquick>().offset=0f-0.06666667f*(staticMenu.currentStage-1);
		transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset = new Vector2(0,0f-0.06666667f*(staticMenu.currentStage-1));
		calcular();
	}
	public void OnMouseDrag(){
		if (transform.parent.GetComponent<controlaselected>().activo){
			switch(tipo){
			case "up":
				// Ignores the step while the previous scroll is still running.
				if (transform.parent.Find("Play").GetComponent<controlaquick>().pasos>15){
					staticMenu.currentStage--;
					if (staticMenu.currentStage<1){
						staticMenu.currentStage=15;
					}
					GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);	
					transform.parent.Find("Play").GetComponent<controlaquick>().pasos=1;
					// Sets a new scroll target for Play and resets its counter, so Play's Update
					// animates the change over the next ten frames.
					transform.parent.Find("Play").GetComponent<controlaquick>().offset=0f-0.06666667f*(staticMenu.currentStage-1);
					ocultar();
				}
				break;
			case "down":
				if (transform.parent.Find("Play").GetComponent<controlaquick>().pasos>15){
					staticMenu.currentStage++;
					if (staticMenu.currentStage>15){
						staticMenu.currentStage=1;
					}
					GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);	
					transform.parent.Find("Play").GetComponent<controlaquick>().pasos=1;
					transform.parent.Find("Play").GetComponent<controlaquick>().offset=0f-0.06666667f*(staticMenu.currentStage-1);
					ocultar();
				}
			break;
			case "play":
				// Maps the menu stage to a song number. A stage outside 1 to 15 leaves
				// staticVars.numCancion unchanged.
				switch (staticMenu.currentStage){
					case 1: staticVars.numCancion=4; break;
					case 2: staticVars.numCancion=7; break;
					case 3: staticVars.numCancion=5; break;
					case 4: staticVars.numCancion=1; break;
					case 5: staticVars.numCancion=8; break;
					case 6: staticVars.numCancion=6; break;
					case 7: staticVars.numCancion=3; break;
					case 8: staticVars.numCancion=10; break;
					case 9: staticVars.numCancion=11; break;
					case 10: staticVars.numCancion=2; break;
					case 11: staticVars.numCancion=12; break;
					case 12: staticVars.numCancion=13; break;
					case 13: staticVars.numCancion=9; break;
					case 14: staticVars.numCancion=14; break;
					case 15: staticVars.numCancion=15; break;
				}
				// In demo mode only stages 4, 7 and 10 start. Any other stage does nothing.
				if(!staticMenu.isDemo || staticMenu.currentStage==4 || staticMenu.currentStage==7 || staticMenu.currentStage==10){
				staticMenu.tip++;
				// Cycles the tip counter through 1, 2, 3.
				if (staticMenu.tip>3){staticMenu.tip=1;}
				GameObject.Find("Loading").GetComponent<controlaTip>().setear();
				cSongs.transform.localPosition = new Vector3(cSongs.transform.localPosition.x,0,-30);
				cLoading.transform.localPosition = new Vector3(0,0,10);
				// Fixed at 1, so the coroutine always loads the scene "Stage1".
				staticMenu.Loaded=1;
				print("el random es "+staticMenu.Loaded);
				StartCoroutine(startLevel("Stage"+staticMenu.Loaded));
				GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);	
				transform.parent.GetComponent<controlaselected>().sacaRojo();
				transform.parent.GetComponent<controlaselected>().activo=false;
				}
				break;
			case "volver":
				// Which panel returns depends on staticMenu.contNew. The chosen one is moved
				// forward and scaled up from half size to full size over 0.4 s.
				if (staticMenu.contNew=="newGame"){
					cMode.transform.localPosition = new Vector3(cMode.transform.localPosition.x,0,10);
					cSongs.transform.localPosition = new Vector3(cSongs.transform.localPosition.x,0,-30);
					cMode.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					ht.Clear();
					ht.Add("time",0.4);
					ht.Add ("scale", new Vector3(1,1,1));
					iTween.ScaleTo(cMode,ht);	
					cMode.GetComponent<controlaselected>().ponerRojo("txt_basic");
					cMode.GetComponent<controlaselected>().activo=true;
					staticMenu.ir="normal";	
				}else{
					cMain.transform.localPosition = new Vector3(cMain.transform.localPosition.x,0,10);
					cSongs.transform.localPosition = new Vector3(cSongs.transform.localPosition.x,0,-30);
					cMain.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					ht.Clear();
					ht.Add("time",0.4);
					ht.Add ("scale", new Vector3(1,1,1));
					iTween.ScaleTo(cMain,ht);		
					cMain.GetComponent<controlaselected>().ponerRojo("txt_NewGame");
					cMain.GetComponent<controlaselected>().activo=true;
					GameObject.Find("cameradummy").animation.PlayQueued("select3ToMain");
					staticMenu.ir="normal";				
				}
				GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);	
				transform.parent.GetComponent<controlaselected>().sacaRojo();
				transform.parent.GetComponent<controlaselected>().activo=false;
				
				break;	
			}
		}
	}	
	void Update () {
		if (transform.parent.GetComponent<controlaselected>().activo==true){
			// ARRIBA Y ABAJO
			if(Input.GetAxis("Vertical")>=0.8f && staticMenu.indexMenu==1 && indexMenu==3 && !staticMenu.presed){
				staticMenu.tiempo=0;
				presionada=true;
				staticMenu.presed=true;
				transform.renderer.enabled=true;
				OnMouseDrag();
			}
			if(Input.GetAxis("Vertical")<=-0.8f  && staticMenu.indexMenu==1 && indexMenu==4 && !staticMenu.presed){
				staticMenu.tiempo=0;
				presionada=true;
				staticMenu.presed=true;
				transform.renderer.enabled=true;
				OnMouseDrag();
				
			}
			if (Input.GetAxis("Horizontal")>=0.8f){
				// Moves the highlight to the next item, wrapping from maximo back to 1. Only
				// instances with indexMenu 1 or 2 take part.
				if (staticMenu.indexMenu==indexMenu+1 || staticMenu.indexMenu==1 && (indexMenu==transform.parent.GetComponent<controlaselected>().maximo)){
					if (staticMenu.presed==false && indexMenu<=2){
						staticMenu.tiempo=0;
						staticMenu.presed=true;
						OnMouseEnter();	
					}
				}
			}
			if (Input.GetAxis("Horizontal")<=-0.8f){
				if (staticMenu.indexMenu==indexMenu-1 || staticMenu.indexMenu==(transform.parent.GetComponent<controlaselected>().maximo) && indexMenu==1){
					if (staticMenu.presed==false && indexMenu<=2){
						staticMenu.tiempo=0;
						staticMenu.presed=true;
						OnMouseEnter();	
					}
				}
			}
			
			
			// SUELTAR BOTON
			if (Input.GetAxis("Vertical")<=0.5f && Input.GetAxis("Vertical")>=-0.5f|| staticMenu.tiempo>.8f){
				if (presionada==true){
					staticMenu.tiempo=0;
					staticMenu.presed=false;
					OnMouseExit();
				}
			}
			if (Input.GetAxis("Horizontal")<=0.5f && Input.GetAxis("Horizontal")>=-0.5f|| staticMenu.tiempo>.8f){
					staticMenu.tiempo=0;
					staticMenu.presed=false;
			}
		}
		if (name=="Play"){
			if (pasos<10){
				// Handles wrap-around: going from stage 15 to 1 makes the target 0 while the
				// texture is near -0.9333. Shifting by a whole texture height (1), which looks the
				// same, leaves a gap of only 0.0667 to close.
				if (offset-transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y>0.1){
					transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset = new Vector2(0,1+transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y);
				}else if(transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y-offset>0.1){
					transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset = new Vector2(0,-1+transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y);
				}
				
				if (transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y>offset){
					// Moves by a tenth of one stage per frame, so ten frames cover one stage.
					float newOffset = transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y-(0.06666667f/10f);
					transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset = new Vector2(0,newOffset);
				}else if(transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y<offset){
					float newOffset = transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset.y+(0.06666667f/10f);
					transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset = new Vector2(0,newOffset);
				}
				pasos++;
			}else{
				pasos++;
				// After ten frames it snaps exactly to the target and refreshes the slots on every
				// later frame, which brings back the slots that ocultar hid.
				transform.parent.Find("ncancion").transform.renderer.material.mainTextureOffset = new Vector2(0,offset);
				calcular();
			}
		}
	}
	void calcular(){
		// Slots 1 to 5 show stages currentStage-2 to currentStage+2, wrapped into 1 to 15. For
		// stage 1, i=-2 gives -1+15 = 14, so slot 1 shows stage 14.
		for (int i=-2; i<=2; i++){
			int numb = staticMenu.currentStage+i;
			if (numb<1){
				numb=15+numb;
			}
			if (numb>15){
				numb=numb-15;	
			}
			// Slots with no saved score for their stage are left unchanged, not hidden.
			if (PlayerPrefs.HasKey("q"+numb+"score")){
				transform.parent.Find("_medal"+(3+i).ToString()).transform.renderer.material.mainTexture = Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("q"+numb+"medal")) as Texture;
				transform.parent.Find("_score"+(3+i).ToString()).transform.GetComponent<TextMesh>().text = PlayerPrefs.GetFloat("q"+numb+"score").ToString();
				transform.parent.Find("_medal"+(3+i).ToString()).transform.renderer.enabled=true;
				transform.parent.Find("_score"+(3+i).ToString()).transform.renderer.enabled=true;
			}
		}
	}
	
	private IEnumerator startLevel(string lvl){
		print("creando el stage "+lvl);
		// The delay gives the loading panel and menu sound time to play before the scene is
		// replaced.
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(lvl);
	}
}
