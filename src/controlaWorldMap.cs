/*
 * Drives one entry of a world-map stage menu. At Start it tints the entry grey, colours its circle
 * by whether its stage is unlocked, the newest reached or locked, and fills in the saved score and
 * medal textures from PlayerPrefs. Selection comes either from mouse hover and click or from the
 * analog axes in Update, and Update routes through OnMouseEnter so both paths share the highlight
 * and sound. Clicking an unlocked stage records the stage and song in static state, shows the
 * loading container and loads the scene after a delay. A "volver" entry instead returns to the
 * main or mode container, and every entry coordinates through the parent's controlaselected and
 * the static fields of staticMenu.
 */
using UnityEngine;
using System.Collections;

public class controlaWorldMap: MonoBehaviour
{
	
	
	
	/// <summary>
	/// Chooses the branch in Start and OnMouseUp: "s1" to "s5" or "volver". Any other value skips
	/// Start's switch, and OnMouseUp then does nothing beyond resetting currentCancion, because
	/// accionado stays false.
	/// </summary>
	public string tipo;
	/// <summary>
	/// Position of this entry in the menu. It is compared with staticMenu.minStage and maxStage to
	/// decide whether the stage is unlocked, and with staticMenu.indexMenu for stick navigation.
	/// </summary>
	public  int indexMenu;
	/// <summary>
	/// These containers are looked up by object name in Start, so OnMouseUp relies on Start having
	/// run first; GameObject.Find returns null if no active object has that name.
	/// </summary>
	private GameObject cMain;
	private GameObject cMode;
	private GameObject cMap;
	private GameObject cLoading;
	/// <summary>
	/// Parameter table reused for iTween. It is cleared before each fill because Hashtable.Add
	/// throws on a duplicate key, so a second "volver" click would fail without the Clear.
	/// </summary>
	private Hashtable ht=new Hashtable();
	
	void  Start (){
		cMode=GameObject.Find("contenedorModo");
		cMain=GameObject.Find("ContenedorMain");
		cMap=GameObject.Find("worldmap");
		cLoading=GameObject.Find("Loading");
		
		// Every entry clears the highlight and deactivates the shared parent group on Start, so
		// the group stays inactive until other code sets activo back to true.
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo=false;
		// After all entries have started, maximo holds the largest indexMenu in the group. For
		// example, entries with indices 1, 2 and 3 leave maximo at 3, whatever order they start
		// in.
		if(indexMenu>transform.parent.GetComponent<controlaselected>().maximo){
			transform.parent.GetComponent<controlaselected>().maximo=indexMenu;
		}
		// Only an object named exactly "Volver" skips this block; every other entry must have
		// arrow, contTexto, glow and CircleB children, or Find returns null and the access throws.
		if(name!="Volver"){
			transform.Find("arrow").GetComponent<MeshRenderer>().enabled=false;
			transform.Find("contTexto").transform.localScale=new Vector3(1f,1f,1f);
			// The text and the three medal slots get a grey tint at roughly 40% alpha. The score
			// gets an amber tint at the same alpha, and the entry body gets an opaque grey.
			transform.Find("contTexto").transform.Find("textos").renderer.material.color=new Color(0.50980395f,0.50980395f,0.50980395f,0.39215687f);
			transform.Find("contTexto").transform.Find("letra1").renderer.material.color=new Color(0.50980395f,0.50980395f,0.50980395f,0.39215687f);
			transform.Find("contTexto").transform.Find("letra2").renderer.material.color=new Color(0.50980395f,0.50980395f,0.50980395f,0.39215687f);
			transform.Find("contTexto").transform.Find("letra3").renderer.material.color=new Color(0.50980395f,0.50980395f,0.50980395f,0.39215687f);
			
			transform.Find("contTexto").transform.Find("score").renderer.material.color=new Color(1f,0.7764706f,0f,0.39215687f);
			transform.renderer.material.color=new Color(0.54901963f,0.54901963f,0.54901963f,1f);
			transform.Find("glow").GetComponent<MeshRenderer>().enabled=false;
			// Circle colour: indices from minStage up to but not including maxStage get verde,
			// exactly maxStage gets amarillo, and everything else gets rojo. With minStage 1 and
			// maxStage 3, entries 1 and 2 are green, 3 is yellow and 4 and 5 are red.
			if(indexMenu<staticMenu.maxStage && indexMenu>=staticMenu.minStage){
				transform.Find("CircleB").transform.renderer.material.mainTexture=Resources.Load("circulos/verde") as Texture;
			}else{
				if(indexMenu==staticMenu.maxStage){
					transform.Find("CircleB").transform.renderer.material.mainTexture=Resources.Load("circulos/amarillo") as Texture;
				}else{
					transform.Find("CircleB").transform.renderer.material.mainTexture=Resources.Load("circulos/rojo") as Texture;
				}
			}
			
			// Each case reads keys built from its own stage number: "sNscore" as a float and
			// "sNmedal1" to "sNmedal3" as strings. Only the score key's presence is checked before
			// the medal strings are used in the texture paths.
			switch(tipo){
				case "s1":
					if(PlayerPrefs.HasKey("s1score")){
						// The score is shown through the float's default ToString, so 120 appears
						// as "120" and 12.5 as "12.5".
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=PlayerPrefs.GetFloat("s1score").ToString();
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s1medal1")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s1medal2")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s1medal3")) as Texture;
					}else{
						// Without a saved score the score text is blanked and all three medal
						// renderers are hidden.
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=string.Empty;
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=false;
					}
					
					break;
				case "s2":
					if(PlayerPrefs.HasKey("s2score")){
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=PlayerPrefs.GetFloat("s2score").ToString();
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s2medal1")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s2medal2")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s2medal3")) as Texture;
					}else{
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=string.Empty;
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=false;
					}
					break;
				case "s3":
					if(PlayerPrefs.HasKey("s3score")){
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=PlayerPrefs.GetFloat("s3score").ToString();
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s3medal1")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s3medal2")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s3medal3")) as Texture;
					}else{
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=string.Empty;
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=false;
					}
					break;
				case "s4":
					if(PlayerPrefs.HasKey("s4score")){
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=PlayerPrefs.GetFloat("s4score").ToString();
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s4medal1")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s4medal2")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s4medal3")) as Texture;
					}else{
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=string.Empty;
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=false;
					}
					break;
				case "s5":
					if(PlayerPrefs.HasKey("s5score")){
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=PlayerPrefs.GetFloat("s5score").ToString();
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s5medal1")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s5medal2")) as Texture;
						
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=true;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.material.mainTexture=Resources.Load("texturasMedallas/MEDAL---"+PlayerPrefs.GetString("s5medal3")) as Texture;
					}else{
						transform.Find("contTexto").transform.Find("score").GetComponent<TextMesh>().text=string.Empty;
						
						transform.Find("contTexto").transform.Find("letra1").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra2").transform.renderer.enabled=false;
						transform.Find("contTexto").transform.Find("letra3").transform.renderer.enabled=false;
					}
					break;
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Highlights and plays the hover sound only for entries whose index is within minStage to
	/// maxStage inclusive, or for tipo "volver". Update also calls this method to move the
	/// selection with the stick.
	/// </summary>
	void  OnMouseEnter (){
		if(indexMenu>=staticMenu.minStage && indexMenu<=staticMenu.maxStage || tipo=="volver"){
			transform.parent.GetComponent<controlaselected>().ponerRojo(name);
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);
		}
		
	}
	

	
	public void  OnMouseUp (){
		// currentCancion is reset on every release, even when no branch acts.
		staticMenu.currentCancion=1;
		bool accionado=false;
		switch(tipo){
			case "s1":
				// Stage N starts only when maxStage is at least N. The map container is moved to
				// local z -10 and the loading container to (0, 0, 10) before the scene loads.
				if(staticMenu.maxStage>=1){
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					cLoading.transform.localPosition=new Vector3(0f,0f,10f);
					// Song numbers step by three per stage (1, 4, 7, 10, 13), and Loaded mirrors
					// the chosen stage.
					staticVars.numCancion=1;
					staticMenu.currentStage=1;
					staticMenu.Loaded=staticMenu.currentStage;
					// The scene is loaded by startLevel after a delay, so the code below still
					// runs this frame.
					StartCoroutine(startLevel("Stage1"));
					accionado=true;
				}
				break;
			case "s2":
				if(staticMenu.maxStage>=2){
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					cLoading.transform.localPosition=new Vector3(0f,0f,10f);
					staticVars.numCancion=4;
					staticMenu.currentStage=2;
					staticMenu.Loaded=staticMenu.currentStage;
					StartCoroutine(startLevel("Stage2"));
					accionado=true;
				}
				break;
			case "s3":
				if(staticMenu.maxStage>=3){
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					cLoading.transform.localPosition=new Vector3(0f,0f,10f);
					staticVars.numCancion=7;
					staticMenu.currentStage=3;
					staticMenu.Loaded=staticMenu.currentStage;
					StartCoroutine(startLevel("Stage3"));
					accionado=true;
				}
				break;
			case "s4":
				if(staticMenu.maxStage>=4){
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					cLoading.transform.localPosition=new Vector3(0f,0f,10f);
					staticVars.numCancion=10;
					staticMenu.currentStage=4;
					staticMenu.Loaded=staticMenu.currentStage;
					StartCoroutine(startLevel("Stage4"));
					accionado=true;
				}
				break;
			case "s5":
				if(staticMenu.maxStage>=5){
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					cLoading.transform.localPosition=new Vector3(0f,0f,10f);
					staticVars.numCancion=13;
					staticMenu.currentStage=5;
					staticMenu.Loaded=staticMenu.currentStage;
					StartCoroutine(startLevel("Stage5"));
					accionado=true;
				}
				break;
			case "volver":
				// staticMenu.contNew picks the destination. Any value other than "newGame" returns
				// to the main container with "txt_NewGame" highlighted; "newGame" returns to the
				// mode container with "txt_basic" highlighted.
				if(staticMenu.contNew!="newGame"){
					cMain.transform.localPosition=new Vector3(cMain.transform.localPosition.x,0f,10f);
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					// The destination container starts at half scale, and iTween grows it back to
					// full scale over 0.4 seconds.
					cMain.transform.localScale=new Vector3(.5f,.5f,.5f);
					ht.Clear();
					ht.Add("time",.4);
					ht.Add("scale",new Vector3(1f,1f,1f));
					iTween.ScaleTo(cMain,ht);
					cMain.GetComponent<controlaselected>().ponerRojo("txt_NewGame");
					// The destination group is made active to take input. The camera clip is
					// queued with PlayQueued, so it waits for any clip already playing on that
					// Animation.
					cMain.GetComponent<controlaselected>().activo=true;
					GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select3ToMain");
					staticMenu.ir="normal";
					accionado=true;
				}else{
					cMode.transform.localPosition=new Vector3(cMode.transform.localPosition.x,0f,10f);
					cMap.transform.localPosition=new Vector3(cMap.transform.localPosition.x,0f,-10f);
					cMode.transform.localScale=new Vector3(.5f,.5f,.5f);
					ht.Clear();
					ht.Add("time",.4);
					ht.Add("scale",new Vector3(1f,1f,1f));
					iTween.ScaleTo(cMode,ht);
					cMode.GetComponent<controlaselected>().ponerRojo("txt_basic");
					cMode.GetComponent<controlaselected>().activo=true;
					GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("select3ToSelect2");
					staticMenu.ir="normal";
					accionado=true;
				}
				break;
		}
		// accionado is set only when a branch actually acted. In that case the tip index cycles
		// through 1, 2, 3 (for example 3 becomes 4 and wraps to 1), the loading tip is refreshed,
		// the confirm sound plays, and this group is deactivated so it stops reading input.
		if(accionado){
			staticMenu.tip++;
			if(staticMenu.tip>3){
				staticMenu.tip=1;
			}
			GameObject.Find("Loading").GetComponent<controlaTip>().setear();
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			transform.parent.GetComponent<controlaselected>().sacaRojo();
			transform.parent.GetComponent<controlaselected>().activo=false;
		}
		
	}

	
	/// <summary>
	/// Stick navigation, which runs only while the parent group is active. Each entry checks
	/// whether it is the neighbour, in the pushed direction, of the current index in
	/// staticMenu.indexMenu, and if so it takes the highlight. staticMenu.presed is a latch shared
	/// by all entries, so one push moves the selection only one step.
	/// </summary>
	void Update ()
	{
		if(transform.parent.GetComponent<controlaselected>().activo){
			// moved keeps the same entry from also handling the opposite direction in the same
			// frame.
			bool moved=false;
			if(indexMenu<=staticMenu.maxStage && indexMenu >=staticMenu.minStage || tipo=="volver"){
				// Up or left, with a magnitude of at least 0.8, goes to the previous entry: this
				// entry takes the selection when the current index is its own index plus one. It
				// also wraps from index 1 to maximo, from minStage to maximo, and from maximo to
				// maxStage.
				if(Input.GetAxis("Vertical") >=.8f || Input.GetAxis("Horizontal")<=-.8f){
					// Wrap example with minStage 1, maxStage 3 and maximo 6: from index 6, entry 3
					// takes the selection, skipping locked 4 and 5. From index 1, entry 6 takes
					// it.
					if(staticMenu.indexMenu==(indexMenu+1) || (staticMenu.indexMenu==1 && indexMenu==transform.parent.GetComponent<controlaselected>().maximo || (staticMenu.indexMenu==staticMenu.minStage && indexMenu==transform.parent.GetComponent<controlaselected>().maximo || indexMenu==staticMenu.maxStage && staticMenu.indexMenu==transform.parent.GetComponent<controlaselected>().maximo))){
						if(!staticMenu.presed){
							staticMenu.tiempo=0;
							staticMenu.presed=true;
							OnMouseEnter();
							moved=true;
						}
					}
				}
				
			}
			if(!moved && (indexMenu<=staticMenu.maxStage && indexMenu >=staticMenu.minStage || tipo=="volver")){
				// Down or right mirrors the previous branch. This entry takes the selection when
				// the current index is its own index minus one, or when the selection wraps from
				// maximo to 1 or to minStage, or from maxStage to maximo.
				if(Input.GetAxis("Vertical") <=-.8f || Input.GetAxis("Horizontal")>=.8f){
					if(staticMenu.indexMenu==(indexMenu-1) || (staticMenu.indexMenu==transform.parent.GetComponent<controlaselected>().maximo && indexMenu==1 || ((indexMenu==transform.parent.GetComponent<controlaselected>().maximo && staticMenu.indexMenu==staticMenu.maxStage) || staticMenu.indexMenu==transform.parent.GetComponent<controlaselected>().maximo && indexMenu==staticMenu.minStage))){
						if(!staticMenu.presed){
							staticMenu.tiempo=0;
							staticMenu.presed=true;
							OnMouseEnter();
						}
					}
				}
				
			}
			
			// The latch is released when both axes are within ±0.5, meaning the stick is near
			// centre, or once staticMenu.tiempo exceeds 0.8. The second case allows another step
			// while the stick is still held.
			if (Input.GetAxis ("Vertical") <= .5f && Input.GetAxis ("Vertical") >= -.5f && Input.GetAxis ("Horizontal") <= .5f && Input.GetAxis ("Horizontal") >= -.5f || staticMenu.tiempo > .8f) {
				staticMenu.tiempo=0;
				staticMenu.presed=false;
			} 	
			
		}
		
		
		
	}
	
	/// <summary>
	/// Waits 1.5 seconds of scaled game time, so Time.timeScale affects it, then loads the scene by
	/// name. The scene must be in the build settings.
	/// </summary>
	IEnumerator  startLevel ( string lvl  )
	{	
		
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(lvl);
	}
}
