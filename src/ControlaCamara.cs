/*
 * Drives the stage's background camera. Start resets state, fills a table of camera positions and
 * starts a chain of iTween moves in which each finished tween calls mover to pick the next target.
 * Slots 0 to 6 of posicion hold fixed points, and slots 7 to 13 mirror seven scene cameras named
 * camara1 to camara7. Choosing one of those slots switches rendering to that camera until
 * restauraCamara hands control back. Update watches the shared staticVars flags for pause, star
 * power and song end, swapping cameras and stopping or restarting the chain, and counts frames to
 * fade the ready panels and start the stage.
 */
using UnityEngine;
using System.Collections;

public class ControlaCamara : MonoBehaviour
{
	GameObject camara; 
	int rand;
	float framesReady;
	bool play;
	bool camaraPause = false;
	/// <summary>
	/// Indexed by the same rand that picks a target; only slots 0 to 13 are filled, as set up in
	/// Start.
	/// </summary>
	Vector3[] posicion = new Vector3[30];
	/// <summary>
	/// Delay in seconds before leaving a position, read at the index of the position being left;
	/// every filled slot is 2.
	/// </summary>
	float[] retraso=new float[30];
	/// <summary>
	/// Holds the special cameras at indices 1 to numPaths; slot 0 stays null because the loop in
	/// Start begins at 1.
	/// </summary>
	GameObject[] camaras;
	/// <summary>
	/// One shared argument table for iTween, cleared before each tween is built.
	/// </summary>
	Hashtable ht = new Hashtable();
	/// <summary>
	/// Becomes true on the first frame after level loading ends; it gates the bloom setup and the
	/// framesReady count.
	/// </summary>
	bool loaded;

	bool camaraStarPower = false;
	bool camaraFinal = false;
	
	/// <summary>
	/// Number of special cameras; numPaths - 1 is the offset between camera index i and its
	/// position slot, 6 + i.
	/// </summary>
	int numPaths;

	// Use this for initialization
	void Start ()
	{
	
		print(Application.loadedLevelName);
		
		GameObject.Find("CamaraLoading").transform.camera.enabled = true;
		
		staticVars.dificultad=staticMenu.dificultad;
		staticVars.inicializar();

		//STAR READY
		staticVars.apareceStarReady=false;
		staticVars.starReadyMostrado=false;

		//- - - - CLEAN LITERAL SHIT

		posicion = new Vector3[30];
		retraso=new float[30];
		ht = new Hashtable();
		
		rand=0;
		framesReady=0;
		play=false;
		camaraPause = false;
		loaded = false;

		camaraStarPower = false;
		camaraFinal = false;
		loaded=false;
		numPaths = 7;
		framesReady = 0;

		//- - - - SETUP DEL STAGE
		
		switch (staticMenu.Loaded)
		{
			case 1:
			case 2:
			case 5:
				GameObject.Find("Particle System").GetComponent<ParticleEmitter>().enabled = true;
				GameObject.Find("Particle System").GetComponent<ParticleRenderer>().enabled = true;
			break;
		}
		
		//- - - - AGREGAR CAMARAS ESPECIALES
		
		camaras = new GameObject[numPaths + 1];
		// With numPaths 7, camera i goes to position slot 6 + i, so camara1 fills slot 7 and
		// camara7 fills slot 13.
		for(int i = 1; i<=numPaths; i++)
		{
			camaras[i] = GameObject.Find("camara" + i);
			camaras[i].GetComponent<Camera>().enabled = false;
			posicion[(numPaths - 1) + i] = camaras[i].transform.localPosition;
			retraso[(numPaths - 1) + i] = 2;
		}
		
		camaraPause = false;
		
		posicion[0] = new Vector3(-5.362216F, 58.18445F, 11.49719F);
		retraso[0] = 2;
		posicion[1] = new Vector3(6.483887F, 56.39465F, 9.746643F);
		retraso[1] = 2;
		posicion[2] = new Vector3(11.27569F, 60.87589F, 13.59071F);
		retraso[2] = 2;
		posicion[3] = new Vector3(-1.299547F, 58.83165F, 13.59933F);
		retraso[3] = 2;
		posicion[4] = new Vector3(-1.825552F, 56.49495F, 23.81219F);
		retraso[4] = 2;
		posicion[5] = new Vector3(-1.614866F, 64.20023F, 19.72154F);
		retraso[5] = 2;
		posicion[6] = new Vector3(-11.64536F, 58.64373F, 10.35572F);
		retraso[6] = 2;
		//PRIMERA POSICIÓN
		rand=0;
		this.transform.position = posicion[rand];
		
		GameObject.Find("santafbx").GetComponent<Animation>().Play("LoopStand");
		GameObject.Find("platillos solos3").GetComponent<Animation>().Play("LoopStand");
		GameObject.Find("RENOBAJISTA").GetComponent<Animation>().Play("LoopStand");
		GameObject.Find("batero sinplatiillos").GetComponent<Animation>().Play("LoopStand");
		camara=GameObject.Find("CamaraBackground");

		//Cargar texturas
		staticVars.cargaTexturas();



		//Slow computers fix
		Application.LoadLevelAdditive("GuitarraControl");
		
		//start camera movement
		moverInicio();




		getReadyAparece();


		
		
	}

	void moverInicio()
	{
		int ultima=rand;

		// Random.Range with int bounds excludes the max, so rand is 0 to 5; a repeat of the last
		// slot steps back one and -1 wraps to 5, so without star power the target always differs
		// from the start.
		rand=Random.Range(0, 6);
		if(rand == ultima)
		{
			rand--;
		}
		if(rand < 0)
		{
			rand=5;
		}
		if(staticVars.enStarPower)
		{
			// In star power the target is limited to slot 4 or 5.
			rand=Random.Range(4,6);
		}

		//Calculo tiepo basado en largo y fijo velocidad en 6
		float t=0.5f;
		float fixedSpeed=6;


		float magnitud=Mathf.Pow( posicion[ultima].x - posicion[rand].x, 2) + Mathf.Pow( posicion[ultima].y - posicion[rand].y, 2) + Mathf.Pow(posicion[ultima].z - posicion[rand].z, 2);
		magnitud = Mathf.Sqrt(magnitud);
		
		// Duration is half the distance divided by 6; the hop from slot 0 to slot 1, about 12.1
		// units, takes about 1.01 s.
		float tiempo = t * magnitud/fixedSpeed;
		ht.Clear();
		camara.transform.LookAt(GameObject.Find("trineoPivote").transform);
		ht.Add("position", posicion[rand]);
		ht.Add("delay", retraso[ultima]);
		// Naming mover as oncomplete makes each finished move start the next one, while onupdate
		// keeps the camera aimed at trineoPivote on every step.
		ht.Add("oncomplete","mover");
		ht.Add("oncompletetarget", camara);
		ht.Add("onupdate", "mirarA");
		ht.Add("time",tiempo);
		// The shared name lets Update stop whichever camera tween is running with StopByName.
		ht.Add("name", "tweenCamara");
		ht.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.MoveTo(camara,ht);
	}

	//-------------------------------- TWEEN DE CAMARAS ESPECIALES

	void moverEspecial()
	{
		// Always picks slot 12, which maps to camaras[6] since 12 - 6 = 6; the main camera is
		// pushed back and disabled so the special one renders.
		rand = 6 + (numPaths - 1);
		transform.camera.GetComponent<Camera>().depth = -20;
		camaras[rand - (numPaths - 1)].GetComponent<Camera>().depth = 0;
		transform.camera.GetComponent<Camera>().enabled = false;
		camaras[rand - (numPaths - 1)].GetComponent<Camera>().enabled = true;

		ht.Clear();
		ht.Add("oncomplete", "restauraCamara");
		ht.Add("oncompletetarget", camara);
		ht.Add("oncompleteparams", rand);
		// No position is given, so the 3 second run and its oncomplete, which passes rand to
		// restauraCamara, are what end the special shot.
		ht.Add("time",3.0f);
		ht.Add("name", "tweenCamara");
		iTween.MoveTo(camara,ht);
	}

	//-------------------------------- TWEEN DE CAMARAS AL AZAR

	void mover(){

		// Runs only while neither star power nor the song-end state is active; otherwise the chain
		// stops here until Update restarts it.
		if(!staticVars.enStarPower && staticVars.finCancion == 0)
		{
			int ultima=rand;

			// Values 0 to 5, six of the fourteen, move between fixed points; values 6 to 13 cut to
			// a special camera.
			rand=Random.Range(0, 14);
			
			if(rand <= 5)
			{
				if(rand == ultima)
				{
					rand--;
				}
				if(rand < 0)
				{
					rand=5;
				}
				if(staticVars.enStarPower)
				{
					rand=Random.Range(4,6);
				}
				
				//Calculo tiepo basado en largo y fijo velocidad en 6
				float t=0.5f;
				float fixedSpeed=6;
				
				
				float magnitud=Mathf.Pow( posicion[ultima].x - posicion[rand].x, 2) + Mathf.Pow( posicion[ultima].y - posicion[rand].y, 2) + Mathf.Pow(posicion[ultima].z - posicion[rand].z, 2);
				magnitud = Mathf.Sqrt(magnitud);
				
				float tiempo = t * magnitud/fixedSpeed;
				ht.Clear();

				camara.transform.LookAt(GameObject.Find("trineoPivote").transform);
				ht.Add("position", posicion[rand]);
				ht.Add("delay", retraso[ultima]);
				ht.Add("oncomplete","mover");
				ht.Add("oncompletetarget", camara);
				ht.Add("onupdate", "mirarA");
				ht.Add("time",tiempo);
				ht.Add("name", "tweenCamara");
				ht.Add("easetype", iTween.EaseType.easeInOutSine);
				iTween.MoveTo(camara,ht);
			}
			else
			{
				//numero de rand es >5 por lo tanto movemos a una camara especial
				if(rand == ultima)
				{
					rand--;
				}
				// A draw of 6 is lifted to 7, so rand ends in 7 to 13 and maps to camaras[1] to
				// camaras[7].
				if(rand < numPaths)
				{
					rand=numPaths;
				}
				// The main camera goes behind and is disabled, and the chosen special camera is
				// brought to depth 0 and enabled, so it alone renders.
				transform.camera.GetComponent<Camera>().depth = -20;
				camaras[rand - (numPaths - 1)].GetComponent<Camera>().depth = 0;
				transform.camera.GetComponent<Camera>().enabled = false;
				camaras[rand - (numPaths - 1)].GetComponent<Camera>().enabled = true;

				ht.Clear();
				ht.Add("oncomplete", "restauraCamara");
				ht.Add("oncompletetarget", camara);
				ht.Add("oncompleteparams", rand);
				ht.Add("time",3.0f);
				ht.Add("name", "tweenCamara");
				iTween.MoveTo(camara,ht);
			}
		}
	}

	//- - - - |
	//GET READY
	//- - - - |

	public void getReadyAparece()
	{
		// Shows the song name and ready panels; sacaMensajeReady fades them out 2.5 s later, and
		// apagaMensajeReady hides them 0.5 s after that.
		GameObject.Find("sMensajesNombreCancion").renderer.enabled = true;
		GameObject.Find("sMensajesAreYouReady").renderer.enabled = true;
		
		GameObject.Find("sMensajesAreYouReady").GetComponent<Animation>().Play("animPanelAlpha");
		GameObject.Find("sMensajesNombreCancion").GetComponent<Animation>().Play("animPanelAlpha");

		// The texture path is built from numCancion, so song 3 loads
		// Texturas/nombreCanciones/song03.
		GameObject.Find("sMensajesNombreCancion").renderer.material.mainTexture = Resources.Load("Texturas/nombreCanciones/song0" + staticVars.numCancion) as Texture;
		//aparece el textbox
		Invoke("sacaMensajeReady",2.5f);

		GameObject.Find("sMensajesNombreCancion").GetComponent<AudioSource>().Play();
	}
	
	public void sacaMensajeReady()
	{

		GameObject.Find("sMensajesAreYouReady").GetComponent<Animation>().Play("animPanelAlpha2");
		GameObject.Find("sMensajesNombreCancion").GetComponent<Animation>().Play("animPanelAlpha2");
		
		//oculta el textbox
		Invoke("apagaMensajeReady", 0.5f);
	}
	
	public void apagaMensajeReady()
	{
		GameObject.Find("sMensajesReadyFranja").renderer.enabled = false;
		
		GameObject.Find("sMensajesNombreCancion").renderer.enabled = false;
		GameObject.Find("sMensajesAreYouReady").renderer.enabled = false;
	}
	
	//-------------------------------- RESTAURAR CAMARA

	void restauraCamara(int rand)
	{
		camara.GetComponent<Camera>().depth = -20;;
		// Moves the main camera to the special camera's spot before re-enabling it; rand 12 takes
		// camaras[6]'s position directly, but rand 11, which would be camaras[5], takes
		// camaras[6]'s position instead.
		if(rand - (numPaths - 1) != 5)
		{
			camara.transform.localPosition = camaras[rand - (numPaths - 1)].transform.localPosition;
		}
		else
		{
			camara.transform.localPosition = camaras[rand - (numPaths - 1) + 1].transform.localPosition;
		}
		camara.GetComponent<Camera>().depth = 0;
		// Storing rand makes mover treat this special slot as the last position, so the next move
		// reads its delay and distance from posicion[rand], which mirrors that camera's local
		// position.
		this.rand = rand;
		camaras[rand - (numPaths - 1)].GetComponent<Camera>().enabled = false;
		transform.camera.GetComponent<Camera>().enabled = true;
		mover();
	}

	//-------------------------------- VOLTEA CAMARA

	void mirarA(){
		camara.transform.LookAt(GameObject.Find("trineoPivote").transform);
	}
	
	// Update is called once per frame
	void Update ()
	{
		staticMenu.CHKPRESSED = true;
		staticMenu.getjoyUp(staticMenu.jrenter);

		// Runs once, on the first frame after additive loading finishes: it applies bloom and
		// hides the loading camera.
		if(!Application.isLoadingLevel && !loaded)
		{
			GameObject.Find("Main Camera").GetComponent<setBloom>().SetBloom();
			GameObject.Find("camaraStar").GetComponent<setBloom>().SetBloom();
			GameObject.Find("CamaraLoading").transform.camera.enabled = false;			
			loaded = true;
		}

		// camaraPause makes Pause and Resume fire once per change of pauseGame rather than on
		// every frame.
		if(staticVars.pauseGame)
		{
			if(!camaraPause)
			{
				camaraPause = true;
				iTween.Pause(camara);
			}
		}
		else
		{
			if(camaraPause)
			{
				camaraPause = false;
				iTween.Resume(camara);
			}
		}

		//- - - - - - - - - - - - - -
		//star power camera transition
		//- - - - - - - - - - - - - -

		if(staticVars.enStarPower && !camaraStarPower)
		{
			// Any exception from StopByName is ignored so the camera switch below still runs.
			try
			{
				iTween.StopByName("tweenCamara");
			}
			catch(System.Exception)
			{
			}
			
			camaraStarPower = true;

			// A rand of 6 or less means the main camera was showing; above that, camaras[rand - 6]
			// was.
			if(rand <= 6) 
				transform.camera.GetComponent<Camera>().enabled = false;
			else
				camaras[rand - (numPaths - 1)].GetComponent<Camera>().enabled = false;

			GameObject.Find("camaraStar").GetComponent<Camera>().enabled = true;
			
			// Stops and rewinds the path animation so the star camera's path restarts from its
			// beginning.
			GameObject.Find("pathcamara2").GetComponent<Animation>().Stop();
			GameObject.Find("pathcamara2").GetComponent<Animation>().Rewind();
			GameObject.Find("pathcamara2").GetComponent<Animation>().Play();
		}
		else if(!staticVars.enStarPower && camaraStarPower)
		{
			camaraStarPower = false;

			// Leaving star power puts the main camera back at posicion[rand] and always cuts to
			// the special camera through moverEspecial, whose completion restarts the random
			// chain.
			camara.transform.localPosition = posicion[rand];
			camara.GetComponent<Camera>().depth = 0;
			GameObject.Find("camaraStar").GetComponent<Camera>().enabled = false;
			transform.camera.GetComponent<Camera>().enabled = true;
			moverEspecial();
		}

		//- - - - - - - - - 
		//FIN DE LA CANCION
		//- - - - - - - - - 
		
		if(staticVars.finCancion != 0 && !camaraFinal)
		{
			try
			{
				iTween.StopByName("tweenCamara");
			}
			catch(System.Exception)
			{
			}
			
			camaraFinal = true;
			
			if(rand <= 6) 
				transform.camera.GetComponent<Camera>().enabled = false;
			else
				camaras[rand - (numPaths - 1)].GetComponent<Camera>().enabled = false;

			// A finCancion of 1 shows camaraLose and 2 shows camaraWin.
			if(staticVars.finCancion == 1)
			{
				GameObject.Find("camaraLose").GetComponent<Camera>().enabled = true;
			}
			else if(staticVars.finCancion == 2)
			{
				GameObject.Find("camaraWin").GetComponent<Camera>().enabled = true;
			}

		}
		else if(staticVars.finCancion == 0 && camaraFinal)
		{
			// When finCancion returns to 0, the end cameras are turned off and mover restarts the
			// random chain from posicion[rand].
			camaraFinal = false;
			
			camara.transform.localPosition = posicion[rand];
			camara.GetComponent<Camera>().depth = 0;
			GameObject.Find("camaraLose").GetComponent<Camera>().enabled = false;
			GameObject.Find("camaraWin").GetComponent<Camera>().enabled = false;
			
			transform.camera.GetComponent<Camera>().enabled = true;
			mover();
		}
		
				
		// framesReady counts 60 fps frame-units since loading: fades the "ready" panels in over 0 to 21
		// (alpha up to about 0.48), holds 0.5, and fades out from 131 to 146.
		if(framesReady <= 21)
		{
			transform.Find("ready1").transform.renderer.material.color = new Color(0,0,0,framesReady*0.023f);
			transform.Find("ready2").transform.renderer.material.color = new Color(0,0,0,framesReady*0.023f);
		}
		else if(framesReady >= 131)
		{
			transform.Find("ready1").transform.renderer.material.color = new Color(0,0,0,(146-framesReady)*0.023f);
			transform.Find("ready2").transform.renderer.material.color = new Color(0,0,0,(146-framesReady)*0.023f);
		}
		else if(framesReady <= 131) //ready fijado
		{
			transform.Find("ready1").transform.renderer.material.color = new Color(0,0,0,0.5f);
			transform.Find("ready2").transform.renderer.material.color = new Color(0,0,0,0.5f);
		}
		
		// The play flag makes empezarStage run only once, as soon as framesReady passes 147, about
		// 2.45 s after loading.
		if(!play && framesReady > 147)
		{
			play = true;		
			GameObject.Find("Guitarra").GetComponent<CoreSystem>().empezarStage();
			transform.Find("ready2").transform.renderer.material.color = new Color(0,0,0,0);
			transform.Find("ready2").transform.renderer.material.color = new Color(0,0,0,0);
		}
		
		if (loaded)
		{
			// Multiplying by 60 makes one unit equal one 60 fps frame, so the count follows real
			// time at any frame rate; it stays at 0 until loading is done.
			framesReady += Time.deltaTime*60;
		}
		else
			framesReady = 0;
	}
}
