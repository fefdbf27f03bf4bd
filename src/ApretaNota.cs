using UnityEngine;

/// <summary>
/// Per-frame state below belongs to one lane; everything a lane shares with the others goes through
/// staticVars or CoreSystem.
/// </summary>
public class ApretaNota : MonoBehaviour {

	private float MinY = -0.08810048f;
	private float MaxY = 0.1402946f;
	/// <summary>
	/// Milliseconds the fret stays shown as pressed after a tap hit, a miss, or the end of a hold,
	/// before sueltaNota or continuaPress releases it; 300 gives a 0.3 s linger.
	/// </summary>
	private float demoraBajamiento = 300;

	/// <summary>
	/// Keyboard key for this lane; TeclaG is the matching joystick input name passed to
	/// staticMenu.getjoyDown and getjoyUp. Both come from the normal or the rockstar mapping in
	/// inicializar.
	/// </summary>
	private KeyCode Tecla;
	private string TeclaG;

	/// <summary>
	/// True from an accepted key-down until key-up or the timed release; while it is true, basic
	/// mode ignores a new key-down and rockstar mode skips its key-down branch.
	/// </summary>
	private bool presionada = false;

	/// <summary>
	/// Pause key and joystick name; only the lane-1 instance checks them, in Update.
	/// </summary>
	private KeyCode Pause;
	private string PauseG;

	/// <summary>
	/// Strum key, used only in rockstar mode: a note counts only when this is pressed while the
	/// fret is held, except notes with column 4 set, which are hit on the fret press alone.
	/// </summary>
	private KeyCode rageo;
	private string rageoG;

	/// <summary>
	/// Child light named "Luz", lit while the fret is pressed.
	/// </summary>
	private Light luz;

	/// <summary>
	/// Marks that the current press has been judged; a held press with this still false makes the
	/// code call miss() and then set it true, so each failed judgment calls miss() once.
	/// </summary>
	private bool tolerancia = false;

	/// <summary>
	/// Milliseconds since the hit that started the current timing, grown by Time.deltaTime * 1000
	/// each frame; -1 means no timing is running.
	/// </summary>
	private float tiempo = 0;

	/// <summary>
	/// elIndex is the lane number 1 to 5 taken from this object's ToString text in inicializar; it
	/// picks the keys, the column 1 value a note must have, the texture row and the "Nota " +
	/// elIndex fret object.
	/// </summary>
	private string stringAux;
	private int elIndex;

	/// <summary>
	/// Row in CoreSystem.notasMatrix and notas of the note this lane last hit, or -1 when the last
	/// judgment found none; key-up uses it to cut a hold short.
	/// </summary>
	private int index = 0;
	/// <summary>
	/// Length of the current hold in milliseconds (column 2 * 1000 * staticVars.factorDelay); 0
	/// means no hold. In rockstar mode a nonzero value blocks new key-downs and strums.
	/// </summary>
	private	float tiempoPress = 0;

	/// <summary>
	/// Frame counters start at 1 and are paired with on/off flags, here and below for the press
	/// flare, the three strip slots and the three particle slots; Update advances every slot whose
	/// flag is true.
	/// </summary>
	private int indexTexturaEfectoPress = 1;

	private bool apareceEfectoPress = false;

	private int indexTexturaFranja1 = 1;
	private int indexTexturaFranja2 = 1;
	private int indexTexturaFranja3 = 1;
	private bool apareceFranja1 = false;
	private bool apareceFranja2 = false;
	private bool apareceFranja3 = false;

	private int indexTexturaParticula1 = 1;
	private int indexTexturaParticula2 = 1;
	private int indexTexturaParticula3 = 1;
	private bool apareceParticula1 = false;
	private bool apareceParticula2 = false;
	private bool apareceParticula3 = false;

	/// <summary>
	/// Frame counter and flag for the five efectoJuntaStarPower flashes started when the last note
	/// of a star phrase is hit.
	/// </summary>
	private int indexJuntaStar = 1;
	private bool apareceJuntaStar = false;

	/// <summary>
	/// Frame of the star power neck animation; counts up toward 20 while star power is on and back
	/// down to 0 while staticVars.terminarStarPower is set.
	/// </summary>
	private int indexEfectoStarPower = 1;

	/// <summary>
	/// While true, Update animates star power balls from indexPelota up to
	/// staticVars.aumentaPelota, one ball at a time, with indexTexturaPelota as the frame.
	/// </summary>
	private bool muestraAumentoPelota = false;

	private int indexTexturaPelota = 1;
	private int indexPelota = 0;

	/// <summary>
	/// Neck texture read in inicializar and put back on guitarNeck and guitarNeckExtra once the
	/// star power animation has run down.
	/// </summary>
	private Texture guitarraTexturaAux;

	//rockstar
	private bool bloqueo = false;

	/// <summary>
	/// Basic mode only: after a press, true sends the following frames to continuaPress (a hold is
	/// running) and false sends them to sueltaNota (timed release after a tap or a miss).
	/// </summary>
	private bool elDelay = false;


	/// <summary>
	/// Last miss clip chosen by tocaSonidoMiss, played through the AudioSource on this object.
	/// </summary>
	private AudioClip missS;
	private AudioSource contenedorSonidoMiss;

	/// <summary>
	/// Next strip and particle slot (1, 2 or 3) that llamaFranjaLuz will start; the slots are used
	/// round robin, so up to three effects can overlap.
	/// </summary>
	private int numFranja;

	// Use this for initialization
	void Start () {
		// inicializar is public, so the same setup can also be rerun from outside.
		inicializar();

	}

	/// <summary>
	/// Resets timing, press flags and every animation counter to its start value. It leaves index,
	/// numFranja, keys and cached objects alone; inicializar sets those.
	/// </summary>
	private void iniciaVars() {
		elDelay = false;
		MinY = -0.08810048f;
		MaxY = 0.1402946f;
		presionada = false;
		tolerancia = false;
		tiempo = 0;
		tiempoPress = 0;
		demoraBajamiento = 300;
		apareceFranja1 = false;
		apareceFranja2 = false;
		apareceFranja3 = false;
		apareceParticula1 = false;
		apareceParticula2 = false;
		apareceParticula3 = false;
		indexTexturaParticula1 = 1;
		indexTexturaParticula2 = 1;
		indexTexturaParticula3 = 1;
		apareceEfectoPress = false;
		indexTexturaEfectoPress = 1;
		indexTexturaFranja1 = 1;
		indexTexturaFranja2 = 1;
		indexTexturaFranja3 = 1;
		indexJuntaStar = 1;
		apareceJuntaStar = false;
		indexEfectoStarPower = 1;
		muestraAumentoPelota = false;
		indexTexturaPelota = 1;
		indexPelota = 0;
		// Rockstar
		bloqueo = false;
	}

	/// <summary>
	/// Full reset: clears state via iniciaVars, works out the lane, loads key bindings, hides the
	/// light and the press flare, and caches the neck texture and this object's AudioSource. It has
	/// to run before Update uses luz, Tecla or contenedorSonidoMiss.
	/// </summary>
	public void inicializar() {
		iniciaVars();
		index = 0;
		bloqueo = false;
		numFranja = 1;
		stringAux = ToString ();
		// UnityEngine.Object.ToString gives the object name followed by its type in parentheses,
		// so this takes the sixth character of the name and turns the ASCII digit into a number: a
		// name such as "Nota 3" gives '3', which is 51, and 51 - 48 = 3. Any other character there
		// gives a lane outside 1 to 5, and no key is assigned.
		elIndex = (int)stringAux [5] - 48;
		luz = transform.Find ("Luz").GetComponent<Light> ();
		luz.enabled = false;
		apareceFranja1 = false;
		apareceFranja2 = false;
		apareceFranja3 = false;
		indexTexturaFranja1 = 1;
		indexTexturaFranja2 = 1;
		indexTexturaFranja3 = 1;
		// The press flare starts hidden; Update shows it only while apareceEfectoPress is true.
		transform.Find ("press1").renderer.enabled = false;
		transform.Find ("press2").renderer.enabled = false;
		Pause = staticMenu.rpause;
		PauseG = staticMenu.jrpause;
		// Normal and rockstar play read different binding sets from staticMenu; a lane outside 1
		// to 5 matches no case and leaves Tecla at its default.
		if (staticVars.rockstar == false) {
			switch (elIndex) {
			case 1:
				Tecla = staticMenu.c1;
				TeclaG = staticMenu.jc1;
				break;
			case 2:
				Tecla = staticMenu.c2;
				TeclaG = staticMenu.jc2;
				break;
			case 3:
				Tecla = staticMenu.c3;
				TeclaG = staticMenu.jc3;
				break;
			case 4:
				Tecla = staticMenu.c4;
				TeclaG = staticMenu.jc4;
				break;
			case 5:
				Tecla = staticMenu.c5;
				TeclaG = staticMenu.jc5;
				break;
			}
		} else {
			switch (elIndex) {
			case 1:
				Tecla = staticMenu.rc1;
				TeclaG = staticMenu.jrc1;
				break;
			case 2:
				Tecla = staticMenu.rc2;
				TeclaG = staticMenu.jrc2;
				break;
			case 3:
				Tecla = staticMenu.rc3;
				TeclaG = staticMenu.jrc3;
				break;
			case 4:
				Tecla = staticMenu.rc4;
				TeclaG = staticMenu.jrc4;
				break;
			case 5:
				Tecla = staticMenu.rc5;
				TeclaG = staticMenu.jrc5;
				break;
			}
			// Only rockstar mode has a strum key, and every lane reads the same one.
			rageo = staticMenu.renter;
			rageoG = staticMenu.jrenter;
		}
		// Captured here so Update can restore the neck after the star power animation has counted
		// back down.
		guitarraTexturaAux = GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTexture;
		contenedorSonidoMiss = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Starts a strip flash and a particle burst in the slot numFranja points to and draws their
	/// first frame now; Update draws the rest. The slot then moves on 1 → 2 → 3 → 1, so a fourth
	/// effect before the first has finished restarts slot 1 from frame 1.
	/// </summary>
	private void llamaFranjaLuz() {
		switch (numFranja) {
			case 1:
				indexTexturaFranja1 = 1;
				indexTexturaParticula1 = 1;
				apareceFranja1 = true;
				apareceParticula1 = true;
				poneFranjaFrames(1,ref apareceFranja1, ref indexTexturaFranja1);
				poneParticulaFrames(1,ref apareceParticula1, ref indexTexturaParticula1, ref staticVars.texturasParticulas1);
				break;
			case 2:
				indexTexturaFranja2 = 1;
				indexTexturaParticula2 = 1;
				apareceFranja2 = true;
				apareceParticula2 = true;
				poneFranjaFrames(2,ref apareceFranja2, ref indexTexturaFranja2);
				poneParticulaFrames(2,ref apareceParticula2, ref indexTexturaParticula2, ref staticVars.texturasParticulas2);
				break;
			case 3:
				indexTexturaFranja3 = 1;
				indexTexturaParticula3 = 1;
				apareceFranja3 = true;
				apareceParticula3 = true;
				poneFranjaFrames(3,ref apareceFranja3, ref indexTexturaFranja3);
				poneParticulaFrames(3,ref apareceParticula3, ref indexTexturaParticula3, ref staticVars.texturasParticulas3);
				break;
		}
		numFranja++;
		if (numFranja == 4) {
			numFranja = 1;
		}
	}

	/// <summary>
	/// Draws one frame of a strip slot and its glow, then advances the frame with aumentaTextura.
	/// The glow object is "brillo" + franja * 2, so slots 1, 2 and 3 use brillo2, brillo4 and
	/// brillo6. The texture row is the lane (1 to 5), or 6 under star power. Each call turns the
	/// lights on and, once the advanced frame is 8 or more, off again. At 11 or more the final
	/// frame 11 is drawn, the flag is cleared and the counter goes back to 1. At 60 fps the strip
	/// takes ten calls; at 30 fps it takes five: 1, 3, 5, 7, 9, then 11.
	/// </summary>
	private void poneFranjaFrames(int franja, ref bool apareceFranja, ref int indexTextura) {
		int indexColor = elIndex;
		float fps = 1 / Time.smoothDeltaTime;
		if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower) {
			indexColor = 6;
		}
		transform.Find("franjaBase" + franja).transform.Find("Luz").GetComponent<Light>().enabled = true;
		transform.Find("brillo" + franja*2).transform.Find("LuzD").GetComponent<Light>().enabled = true;
		transform.Find ("franjaBase" + franja).renderer.material.mainTexture = staticVars.texturasFranjas [indexColor, indexTextura];
		transform.Find ("brillo" + franja*2).renderer.material.mainTexture = staticVars.texturasBrillos [indexColor, indexTextura];
		aumentaTextura (ref indexTextura, fps, false);
		if (indexTextura >= 8) {
			transform.Find("franjaBase" + franja).transform.Find("Luz").GetComponent<Light>().enabled = false;
			transform.Find("brillo" + franja*2).transform.Find("LuzD").GetComponent<Light>().enabled = false;
		}
		if (indexTextura >= 11) {
			transform.Find ("franjaBase" + franja).renderer.material.mainTexture = staticVars.texturasFranjas [indexColor, 11];
			transform.Find ("brillo" + franja*2).renderer.material.mainTexture = staticVars.texturasBrillos [indexColor, 11];
			apareceFranja = false;
			indexTextura = 1;
		}
	}

	/// <summary>
	/// Same scheme for the particle quad of a slot, with the frame table passed in per slot and 26
	/// as the last frame, so the table needs columns 1 to 26 in row elIndex and in row 6.
	/// </summary>
	private void poneParticulaFrames(int franja, ref bool apareceParticula, ref int indexTextura, ref Texture[,] textura) {
		int indexColor = elIndex;
		float fps = 1 / Time.smoothDeltaTime;
		if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower) {
			indexColor = 6;
		}
		transform.Find ("particulas" + franja).renderer.material.mainTexture = textura [indexColor, indexTextura];
		aumentaTextura (ref indexTextura, fps, false);
		if (indexTextura >= 26) {
			transform.Find ("particulas" + franja).renderer.material.mainTexture = textura [indexColor, 26];
			apareceParticula = false;
			indexTextura = 1;
		}
	}

	/// <summary>
	/// Steps a frame counter by more as the frame rate drops, so an animation takes roughly the
	/// same time: above 40 fps by 1, between 20 and 40 by 2, from 10 to under 20 by 3, otherwise by
	/// 4. With resta true it subtracts instead. An fps of exactly 40 or exactly 20 matches none of
	/// the first three tests and takes the step of 4. Callers check the counter after the call and
	/// clamp or reset it themselves, since a step can jump past an end value.
	/// </summary>
	private void aumentaTextura(ref int indexTextura, float fps, bool resta) {
		if (resta == false) {
			if (fps > 40) {
				indexTextura++;
			} else if (fps < 40 && fps > 20) {
				indexTextura += 2;
			} else if (fps < 20 && fps >= 10) {
				indexTextura += 3;
			} else {
				indexTextura += 4;
			}
		} else {
			if (fps > 40) {
				indexTextura--;
			} else if (fps < 40 && fps > 20) {
				indexTextura -= 2;
			} else if (fps < 20 && fps >= 10) {
				indexTextura -= 3;
			} else {
				indexTextura -= 4;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Animations and input run only while the game is unpaused; the pause key check sits
		// outside this block.
		if (staticVars.pauseGame == false) {
			// Frame rate from the smoothed frame time: 0.02 s gives 50 fps. Every aumentaTextura
			// call this frame uses it.
			float fps = 1/Time.smoothDeltaTime;
			#region pelotaYstarPower
			// Animates one star power ball at a time: both brilloPelota quads of ball indexPelota
			// play frames 1 to 10, then the counter moves to the next ball, until indexPelota
			// equals staticVars.aumentaPelota. If haceColision raised aumentaPelota from 3 to 6,
			// balls 3, 4 and 5 animate in turn.
			if (muestraAumentoPelota) {
				string exC = string.Empty;
				exC = "celeste";
				
				// The ball lights are numbered from 1 ("P" + number + "1" or "2") while the glow
				// quads are numbered from 0, hence indexPelota + 1.
				GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + (indexPelota+1) + "1").GetComponent<Light>().enabled = true;
				GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + (indexPelota+1) + "2").GetComponent<Light>().enabled = true;

				GameObject.Find ("Guitarra").transform.Find ("brilloPelotaA" + indexPelota).renderer.material.mainTexture = staticVars.texturasBrillos [6, indexTexturaPelota];
				GameObject.Find ("Guitarra").transform.Find ("brilloPelotaB" + indexPelota).renderer.material.mainTexture = staticVars.texturasBrillos [6, indexTexturaPelota];
				aumentaTextura(ref indexTexturaPelota, fps, false);
				// Frame 10 stays on the finished ball.
				if (indexTexturaPelota >= 11) {
					GameObject.Find ("Guitarra").transform.Find ("brilloPelotaA" + indexPelota).renderer.material.mainTexture = staticVars.texturasBrillos [6, 10];
					GameObject.Find ("Guitarra").transform.Find ("brilloPelotaB" + indexPelota).renderer.material.mainTexture = staticVars.texturasBrillos [6, 10];
					indexTexturaPelota = 1;
					indexPelota++;
				}
				// starPowerReady is set only when the balls have been filled up to the ninth.
				if (indexPelota == staticVars.aumentaPelota) {
					muestraAumentoPelota = false;
					if(staticVars.aumentaPelota == 9){
						staticVars.starPowerReady = true;
					}
				}
			}
			// Each instance of this component runs this block on the shared Guitarra neck with its
			// own counter. While star power is on, one frame is drawn per call until the counter
			// passes 19; it is then clamped to 20 and drawing stops, which leaves the last drawn
			// frame in place.
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == true) {
				if (indexEfectoStarPower < 20) {
					GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTexture = staticVars.texturasStarPower [1, indexEfectoStarPower];
					GameObject.Find ("Guitarra").transform.Find ("guitarNeckExtra").renderer.material.mainTexture = staticVars.texturasStarPower [1, indexEfectoStarPower];
					aumentaTextura(ref indexEfectoStarPower, fps, false);
					if(indexEfectoStarPower > 20){
						indexEfectoStarPower = 20;
					}
				}
			} else if(staticVars.terminarStarPower == true){
				aumentaTextura(ref indexEfectoStarPower, fps, true);
				if (indexEfectoStarPower <= 0) {
					indexEfectoStarPower = 1;
					staticVars.terminarStarPower = false;
					GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTexture = guitarraTexturaAux;
					GameObject.Find ("Guitarra").transform.Find ("guitarNeckExtra").renderer.material.mainTexture = guitarraTexturaAux;
				}else{
					GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTexture = staticVars.texturasStarPower [1, indexEfectoStarPower];
					GameObject.Find ("Guitarra").transform.Find ("guitarNeckExtra").renderer.material.mainTexture = staticVars.texturasStarPower [1, indexEfectoStarPower];
				}
			}
			// Junction flash: all five efectoJuntaStarPower quads show the same frame. At frame 30
			// or more they are left on frame 29 and the flash stops.
			if (apareceJuntaStar == true) {
				GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower1").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, indexJuntaStar];
				GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower2").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, indexJuntaStar];
				GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower3").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, indexJuntaStar];
				GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower4").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, indexJuntaStar];
				GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower5").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, indexJuntaStar];
				aumentaTextura(ref indexJuntaStar, fps, false);
				if (indexJuntaStar >= 30) {
					GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower1").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, 29];
					GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower2").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, 29];
					GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower3").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, 29];
					GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower4").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, 29];
					GameObject.Find ("Guitarra").transform.Find ("efectoJuntaStarPower5").renderer.material.mainTexture = staticVars.texturasJuntaStar [1, 29];
					indexJuntaStar = 1;
					apareceJuntaStar = false;
				}
			}
			#endregion
			#region efectoPress
			// Unlike the other effects, the press flare loops: frames 1 to 18 repeat until a
			// release, a miss or the end of a hold clears apareceEfectoPress, and then both quads
			// are hidden.
			if (apareceEfectoPress == true) {
				transform.Find ("press1").renderer.enabled = true;
				transform.Find ("press2").renderer.enabled = true;
				Texture auxT = new Texture();
				int indexColor = elIndex;
				if(GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == true){
					indexColor = 6;
				}
				transform.Find("press1").renderer.material.mainTexture = staticVars.texturasPress[indexColor,indexTexturaEfectoPress];
				transform.Find("press2").renderer.material.mainTexture = staticVars.texturasPress[indexColor,indexTexturaEfectoPress];

				aumentaTextura(ref indexTexturaEfectoPress, fps, false);
				if(indexTexturaEfectoPress >= 19) {
					indexTexturaEfectoPress = 1;
				}
			}else {
				transform.Find ("press1").renderer.enabled = false;
				transform.Find ("press2").renderer.enabled = false;
			}
			#endregion
			// Continues the strip and particle slots started by llamaFranjaLuz; each call draws
			// one frame and clears its own flag when the slot is done.
			if(apareceFranja1 == true) {
				poneFranjaFrames(1, ref apareceFranja1, ref indexTexturaFranja1);
			}
			if(apareceFranja2 == true) {
				poneFranjaFrames(2, ref apareceFranja2, ref indexTexturaFranja2);
			}
			if(apareceFranja3 == true) {
				poneFranjaFrames(3, ref apareceFranja3, ref indexTexturaFranja3);
			}

			if(apareceParticula1 == true) {
				poneParticulaFrames(1, ref apareceParticula1, ref indexTexturaParticula1, ref staticVars.texturasParticulas1);
			}
			if(apareceParticula2 == true) {
				poneParticulaFrames(2, ref apareceParticula2, ref indexTexturaParticula2, ref staticVars.texturasParticulas2);
			}
			if(apareceParticula3 == true) {
				poneParticulaFrames(3, ref apareceParticula3, ref indexTexturaParticula3, ref staticVars.texturasParticulas3);
			}
			
			// Input is read only while staticVars.finCancion is 0.
			if (staticVars.rockstar == false) {
				if(staticVars.finCancion == 0) {
					basicMode();
				}
			} else {
				if(staticVars.finCancion == 0) {
					rockstarMode();
				}
			}
		}
		// Only the lane-1 instance handles pause, so a single instance acts on the key. It also
		// needs the song's AudioSource to be playing, CoreSystem.empezarJuego to be true and the
		// game not to be paused already.
		if (elIndex == 1) {
			if (GameObject.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().isPlaying) {
				if (Input.GetKeyDown (Pause) || staticMenu.getjoyDown (PauseG)) {
					
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().empezarJuego == true && staticVars.pauseGame == false) {
						GameObject.Find ("Guitarra").GetComponent<CoreSystem>().ponePause();
					} else {
					}
				}
			}
		}
	}

#region rockstarWork
	/// <summary>
	/// Rockstar helper run after a strum hit on row i. If the previous row is within
	/// staticVars.tolerancia of row i in column 0, and lies in a lane l that is held and inside the
	/// range this lane checks, it sets staticVars.botonesExcepciones[l], so lane l skips its next
	/// miss check in rockstarMode. Lane 1 checks lanes 2 to 5, lane 5 checks 2 to 4, lane 4 checks
	/// 2 to 3, lane 3 checks only 2, and lane 2 checks none. Row 0 and rows with -1 in column 0 are
	/// skipped, and only the first matching lane is flagged.
	/// </summary>
	private void analisisColision(int i) {
		if (i != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1) {
			switch (elIndex) {
			case 1:
				for(int l = 2; l <= 5; l++) {
					// Example: row 7 is in lane 2 with value 1000 and row 8 is in lane 4 with
					// value 1020, with tolerancia 30. A lane-4 hit on row 8 while lane 2 is held
					// gives 20 <= 30, so lane 2 is flagged.
					if(staticVars.botonesApretados[l] == 1 && (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1] == l) {
						staticVars.botonesExcepciones[l] = 1;
						break;
					}
				}
				break;
			case 5:
				for(int l = 2; l <= 4; l++) {
					if(staticVars.botonesApretados[l] == 1 && (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1] == l) {
						staticVars.botonesExcepciones[l] = 1;
						break;
					}
				}
				break;
			case 4:
				for(int l = 2; l <= 3; l++) {
					if(staticVars.botonesApretados[l] == 1 && (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1] == l) {
						staticVars.botonesExcepciones[l] = 1;
						break;
					}
				}
				break;
			case 3:
				for(int l = 2; l <= 2; l++) {
					if(staticVars.botonesApretados[l] == 1 && (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1] == l) {
						staticVars.botonesExcepciones[l] = 1;
						break;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Rockstar helper for a strum that hit nothing. It finds the note after the last empty slot in
	/// CoreSystem.notas. If that note is in the hit zone and within tolerancia of the note before
	/// it, and the earlier note is in a held lane l inside this lane's range (the same ranges as
	/// analisisColision), it flags this lane's own botonesExcepciones entry. rockstarMode then
	/// skips the miss in the same call.
	/// </summary>
	private void analisisMiss() {
		int ultimaNota = 0;
		int i;
		int posNoColision = 0;
		// Scans down from the last note for the first null slot; posNoColision is the slot after
		// it. For [obj, null, obj, obj] with totalNotas 4, slots 3 and 2 are set and slot 1 is
		// null, so posNoColision is 2. With no notes, or with no null slot, it stays 0, which the
		// check below rejects.
		if (staticVars.totalNotas > 0) {
			ultimaNota = staticVars.totalNotas - 1;
			for (i = ultimaNota; i >= 0; i--) {
				if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().notas[i] == null){
					posNoColision = (i + 1);
					break;
				}
			}
		}
		// Needs a live note at posNoColision, a row before it, and a column 0 value other than -1
		// in that row.
		if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().notas[posNoColision] != null
		   && posNoColision != 0
		   && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 0] != -1) {
			switch (elIndex) {
			case 1:
				for (int l = 2; l <= 5; l++) {
					if (staticVars.botonesApretados [l] == 1) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z >= staticVars.zonaMinZ) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z <= staticVars.zonaMaxZ) {
								if ((GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 1] == l) {
									staticVars.botonesExcepciones [elIndex] = 1;
									print("entro siempre porque??? ");
									break;
								}
							}
						}
					}
				}
				break;
			case 5:
				for (int l = 2; l <= 4; l++) {
					if (staticVars.botonesApretados [l] == 1) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z >= staticVars.zonaMinZ) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z <= staticVars.zonaMaxZ) {
								if ((GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 1] == l) {
									staticVars.botonesExcepciones [elIndex] = 1;
									break;
								}
							}
						}
					}
				}
				break;
			case 4:
				for (int l = 2; l <= 3; l++) {
					if (staticVars.botonesApretados [l] == 1) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z >= staticVars.zonaMinZ) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z <= staticVars.zonaMaxZ) {
								if ((GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 1] == l) {
									staticVars.botonesExcepciones [elIndex] = 1;
									break;
								}
							}
						}
					}
				}
				break;
			case 3:
				for (int l = 2; l <= 2; l++) {
					if (staticVars.botonesApretados [l] == 1) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z >= staticVars.zonaMinZ) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [posNoColision].transform.localPosition.z <= staticVars.zonaMaxZ) {
								if ((GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision, 0] - GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 0]) <= staticVars.tolerancia && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [posNoColision - 1, 1] == l) {
									staticVars.botonesExcepciones [elIndex] = 1;
									break;
								}
							}
						}
					}
				}
				break;
			}
		}
	}
#endregion

	/// <summary>
	/// Registers a hit on row i and returns i. A note with column 2 equal to 0 is a tap: it is
	/// marked in staticVars.colision, handed to CoreSystem.matarNota as a player kill and scored.
	/// Otherwise it is a hold: its line segments are lit, the press flare starts, it is marked hit,
	/// and the note is parked 0.03 past the middle of the hit zone in z (with a zone from 1.0 to
	/// 1.4 it sits at 1.23) and scored.
	/// </summary>
	private int haceColision(int i) {
		// Row i is a star note and row i + 1 exists but is not one, so i ends a star phrase: the
		// junction flash plays and three balls are added. From 6, aumentaPelota becomes 9, balls 6
		// to 8 animate, and all nine "P" + h + "2" animations play. From 9 it becomes 12, no ball
		// animates, and it is clamped back to 9.
		if ((GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 3] == 1) && (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i + 1, 0] != -1) && (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i + 1, 3] == 0)) {
			apareceJuntaStar = true;
			indexPelota = staticVars.aumentaPelota;
			staticVars.aumentaPelota = staticVars.aumentaPelota + 3;
			if (staticVars.aumentaPelota <= 9) {
				muestraAumentoPelota = true;
			}
			if (staticVars.aumentaPelota == 9) {
				int h = 0;
				for(h=1; h<=9; h++) {
					GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + (h) + "2").GetComponent<Animation>().Play();
				}
			} else if(staticVars.aumentaPelota > 9) {
				staticVars.aumentaPelota = 9;
			}
		}
		if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 2] == 0) {
			staticVars.colision [i] = 1;
			if(GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 3] == 1) {
			}
			GameObject.Find("Guitarra").GetComponent<CoreSystem>().matarNota(new objetos(){porHumano = true, index = i});
			calculaScore("nota");
			return i;
		}
		int p = 0;
		
		int lineaIndex;
		// Line frame 2 is used while the hold is being played; an early release replaces it with
		// 47.
		staticVars.indexTextura [i] = 2;
		lineaIndex = (int)GameObject.Find("Guitarra").GetComponent<CoreSystem>().notasMatrix[i, 1];
		if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().starPower == true) {
			lineaIndex = 6;
		}
		// Lights segments 0 to numLineas[i] inclusive with the lane's texture row (row 6 under
		// star power), skipping empty entries, and records them in lineaLuz so a release
		// retextures exactly these.
		for(p = 0; p <= staticVars.numLineas[i]; p++) {
			if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().lineas[i, p] != null) {
				staticVars.lineaLuz[i, p] = true;
				GameObject.Find("Guitarra").GetComponent<CoreSystem>().lineas[i, p].renderer.material.mainTexture = staticVars.texturasLineas[lineaIndex, staticVars.indexTextura[i]];
			}
		}
		
		
		apareceEfectoPress = true;

		staticVars.colision[i] = 1;
		GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition = new Vector3 (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.x,
		                                                                                                           GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.y,
		                                                                                                           ((staticVars.zonaMaxZ + staticVars.zonaMinZ) / 2) + 0.03f);
		calculaScore("nota");


		return i;
	}

	/// <summary>
	/// Finds the first note from staticVars.inicioNotas up to totalNotas that is in this lane,
	/// still exists, is visible, has not been hit, and has z inside [zonaMinZ, zonaMaxZ]. It hits
	/// that note via haceColision and returns its row, or returns -1 if there is none. Other lanes'
	/// buttons play no part.
	/// </summary>
	private int colisionBasic() {
		for (int i = staticVars.inicioNotas; i < staticVars.totalNotas; i++) {
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 1] == elIndex) {
				if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i] != null) {
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].renderer.enabled) {
						if (staticVars.colision [i] == 0) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.z >= staticVars.zonaMinZ) {
								if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.z <= staticVars.zonaMaxZ) {
									return (haceColision(i));
								}
							}
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Rockstar strum version of colisionBasic. The candidate is found the same way, but a note
	/// whose column 0 value equals a neighbour's is treated as part of a group: it is hit only if
	/// the lanes of those equal neighbours are held in staticVars.botonesApretados. A note that
	/// differs from its neighbours is hit directly. If a group's other lanes are not held, the loop
	/// goes on to later rows, and -1 means nothing was hit.
	/// </summary>
	private int colision() {
		for (int i = staticVars.inicioNotas; i < staticVars.totalNotas; i++) {
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 1] == elIndex) {
				if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i] != null) {
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].renderer.enabled) {
						if (staticVars.colision [i] == 0) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.z >= staticVars.zonaMinZ) {
								if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.z <= staticVars.zonaMaxZ) {
									// Row 0 has no previous row, so only the following rows are
									// compared.
									if(i == 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+2, 0]) {
										return (haceColision(i));
									}
									else if(i == 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0]) {
										return (haceColision(i));
									}else if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] == -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-2, 0])  {
										return (haceColision(i));
									}else if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] == -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0])  {
										return (haceColision(i));
									}else if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+2, 0] && i != 0 && (i-1) != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-2, 0] && i != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0])  {
										return (haceColision(i));
									}else if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+2, 0]) {
										if(staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 1]] == 1 && staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+2, 1]] == 1) {
											return (haceColision(i));
										}
									}else if (i != 0 && (i-1) != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-2, 0]) {
										if(staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1]] == 1 && staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-2, 1]] == 1) {
											return (haceColision(i));
										}
									}else if (i != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0] && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0]) {
										if(staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 1]] == 1 && staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1]] == 1) {
											return (haceColision(i));
										}
									}else {
										if(GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0] && i != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0]) {
											return (haceColision(i));
										}else if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] != -1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 0]) {
											if(staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i+1, 1]] == 1) {
												return (haceColision(i));
											}
										}else if (i != 0 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 0] == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 0]) {
											if(staticVars.botonesApretados[(int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i-1, 1]] == 1) {
												return (haceColision(i));
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Same search as colisionBasic, but it only returns the row of the first eligible note (or -1)
	/// without hitting it; rockstarMode uses it to read column 4 before deciding how to hit. Both
	/// branches of the column 2 test return the same row.
	/// </summary>
	private int detectaColision() {
		for (int i = staticVars.inicioNotas; i < staticVars.totalNotas; i++) {
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 1] == elIndex) {
				if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i] != null) {
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].renderer.enabled) {
						if (staticVars.colision [i] == 0) {
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.z >= staticVars.zonaMinZ) {
								if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [i].transform.localPosition.z <= staticVars.zonaMaxZ) {
									if(GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 2] == 0) {
										return (i);
									} else {
										return (i);
									}
								}
							}
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Runs the penalty for a press that hit nothing, unless bloqueo is set during a rockstar
	/// auto-hit. When CoreSystem.indexStarPower equals indexStarPower2, it first takes back a star
	/// phrase: it finds the highest row that starts a star run, increments indexStarPower2 so that
	/// later misses skip this part while the two differ, and rebuilds that phrase's notes as plain
	/// notes. The streak breaks only after the game has started, more than 2 s into the song, while
	/// staticVars.alFinal is false.
	/// </summary>
	private void miss() {
		if (bloqueo == false) {
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().indexStarPower == GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().indexStarPower2) {
				int i;
				int indexNota = 0;
				// A row starts a phrase when its column 3 is 1 and the row before has 0. The loop
				// stops above row 0, so indexNota 0 means none was found and nothing is rebuilt.
				for(i= (staticVars.totalNotas-1); i > 0; i--) {
					if(GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i, 3] == 1 && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [i - 1, 3] == 0) {
						indexNota = i;
						GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().indexStarPower2++;
						break;
					}
				}
				// largoStarArray gives how many notes the phrase has. That many rows from indexNota on
				// are checked, and only those still flagged as star notes are rebuilt.
				int largo = (int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().largoStarArray [GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().indexStarPower];
				if (indexNota != 0) {
					for (i = 1; i <= largo; i++) {
						// Rows that have already lost the flag are only stepped over, so exactly
						// largo rows from indexNota are visited.
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [indexNota, 3] == 1) {
							GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [indexNota, 3] = 0;
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota] != null) {
								bool visible = GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas[indexNota].renderer.enabled;
								int channelA = (int)GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [indexNota, 1];
								Vector3 scaleA = GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.localScale;
								Vector3 posiA = new Vector3 (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.localPosition.x, GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.localPosition.y, GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.localPosition.z);
								// The note object is replaced, not retextured: its visibility,
								// lane, scale and position are read first and put back on the new
								// instance, which is parented to Guitarra with the fixed 180, 180,
								// 0 rotation.
								Destroy (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota]);
								// Prefab choice: in rockstar mode, notes with column 4 set use the
								// "notaT" family and others use "nota". Under star power the
								// "notaTS" or "notaS" prefab, with no lane number, is used, and
								// staticVars.cambiada marks the row.
								if (staticVars.rockstar == true && GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [indexNota, 4] == 1) {
									if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
										GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota] = Instantiate (Resources.Load ("notaT" + channelA), posiA, Quaternion.identity) as GameObject;
									} else {
										GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota] = Instantiate (Resources.Load ("notaTS"), posiA, Quaternion.identity) as GameObject;
										staticVars.cambiada [indexNota] = true;
									}
								} else {
									if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
										GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota] = Instantiate (Resources.Load ("nota" + channelA), posiA, Quaternion.identity) as GameObject;
									} else {
										GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota] = Instantiate (Resources.Load ("notaS"), posiA, Quaternion.identity) as GameObject;
										staticVars.cambiada [indexNota] = true;
									}
								}
								GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.parent = GameObject.Find ("Guitarra").transform;
								GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.localScale = scaleA;
								GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].renderer.enabled = visible;
								GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.localPosition = posiA;
								GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [indexNota].transform.rotation = Quaternion.Euler (180, 180, 0);
							}
						}
						indexNota++;
					}
				}
			}
			
			if (staticVars.alFinal == false) {
				if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().empezarJuego && GameObject.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time > 2) {
					missCombo ();
				}
			}
		}
	}

	/// <summary>
	/// Basic-mode key-down entry point; it calls continuaBasic directly.
	/// </summary>
	public void laEspera() {
		continuaBasic ();
	}

	/// <summary>
	/// Called by name through Invoke 0.03 s after a rockstar key-down on a column-4 note, so that
	/// Invoke string must match this name.
	/// </summary>
	public void laEsperaRockstar() {
		continuaRockstar ();
	}

	/// <summary>
	/// One frame of basic-mode input. Key-up ends the press and cuts short the last hit note if it
	/// was a hold. Otherwise a fresh key-down is judged in continuaBasic. While the fret stays
	/// pressed, elDelay chooses between timing a hold (continuaPress) and the timed release after a
	/// tap or a miss (sueltaNota).
	/// </summary>
	private void basicMode() {
		if (Input.GetKeyUp (Tecla) || staticMenu.getjoyUp(TeclaG)) {
			presionada = false;
			tolerancia = false;
			apareceEfectoPress = false;
			staticVars.botonesApretados[elIndex] = 0;
			// The fret base has four quads: normal play shows the "on"/"off" pair, and star power
			// uses the "X" pair. Exactly one quad is enabled.
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = true;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
			} else {
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = true;
			}
			// index still holds the last hit row, and only a hold (column 2 > 0) needs undoing:
			// lines still marked in lineaLuz switch to frame 47 and the note is hidden.
			if (index != -1) {
				if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] > 0) {
					staticVars.enPress = false;

					staticVars.indexTextura[index] = 47;
					
					int lineaIndex;
					int i;
					lineaIndex = (int)GameObject.Find("Guitarra").GetComponent<CoreSystem>().notasMatrix[index, 1];
					if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().starPower == true) {
						lineaIndex = 6;
					}
					for(i = 0; i <= staticVars.numLineas[index]; i++) {
						if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().lineas[index, i] != null) {
							if(staticVars.lineaLuz[index, i] == true) {
								staticVars.lineaLuz[index, i] = false;
								GameObject.Find("Guitarra").GetComponent<CoreSystem>().lineas[index, i].renderer.material.mainTexture = staticVars.texturasLineas[lineaIndex, staticVars.indexTextura[index]];
							}
						}
					}
					
					
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index] != null) {
						GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index].renderer.enabled = false;
					}
				}
			}
			luz.enabled = false;
			// -1 marks that no hold or release timing is running.
			tiempo = -1;
		} else {
			if(elIndex == 3){
			}
			// GetKeyDown is true only on the frame the key goes down, and presionada blocks a
			// second judgment while a press is still active.
			if ((Input.GetKeyDown (Tecla) && presionada == false) || (staticMenu.getjoyDown(TeclaG) && presionada == false)) {

				staticVars.botonesApretados[elIndex] = 1;
				elDelay = true;
				laEspera();
			} else if (presionada == true && elDelay == true) {
				continuaPress();
			}else if (presionada == true && elDelay == false) {
				sueltaNota();
			}
		}
	}

	/// <summary>
	/// Judges a basic-mode press. The fret shows pressed, then colisionBasic tries a hit. A hold
	/// hit sets tiempoPress and elDelay true; a tap hit sets elDelay false and starts a strip
	/// effect. With no hit, tolerancia stays false, so the block below calls miss. A hold with
	/// column 2 = 0.5 and factorDelay 1 gives tiempoPress 500 ms.
	/// </summary>
	private void continuaBasic() {
		presionada = true;
		luz.enabled = true;
		if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = true;
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
		} else {
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = true;
			GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
		}
		index = colisionBasic ();
		if (index != -1) {
			tiempo = 0;
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] > 0) {
				tiempoPress = GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] * 1000 * staticVars.factorDelay;
				elDelay = true;

			} else {
				elDelay = false;
				llamaFranjaLuz();
				tiempoPress = 0;
			}
			tolerancia = true;
		} else {
			elDelay = false;
			tiempoPress = 0;
			tolerancia = false;
		}
		// True only when colisionBasic found nothing. tiempo is zeroed so that sueltaNota releases
		// the fret demoraBajamiento ms later.
		if (presionada == true && tolerancia == false) {
			tolerancia = true;
			tiempo = 0;
			miss ();
		}
		// First frame of a hold, handled the way continuaPress handles the later frames.
		if (tiempo >= 0 && tiempoPress > 0) {
			tiempo += Time.deltaTime * 1000;
			calculaScore("press");
			if (tiempo >= tiempoPress) {
				// tiempoPressOcupado makes the completion run once per row: the note and its lines
				// are hidden, the flare stops and a strip effect plays.
				if(staticVars.tiempoPressOcupado[index] == false) {
					staticVars.tiempoPressOcupado[index] = true;
					staticVars.enPress = false;
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index] != null) {
						GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index].renderer.enabled = false;
					}
					int p;
					for (p = 0; p <= staticVars.numLineas[index]; p++) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().lineas [index, p] != null) {
							GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().lineas [index, p].renderer.enabled = false;
							staticVars.lineaLuz[index, p] = false;
						}
					}
					apareceEfectoPress = false;
					llamaFranjaLuz();
				} else if(tiempo >= (demoraBajamiento+tiempoPress)) {
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = true;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
					} else {
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = true;
					}
					luz.enabled = false;
					tiempo = -1;
					index = -1;
				}
			}
		}
	}

	/// <summary>
	/// Times a basic-mode hold while the key stays down. tiempo grows by the frame time in ms, hold
	/// points are added each frame until the hold completes, and at tiempoPress the hold completes
	/// once. At tiempoPress + demoraBajamiento the fret is released and every press flag is
	/// cleared, so the next key-down starts fresh. If tiempo is -1, nothing happens.
	/// </summary>
	private void continuaPress() {
		if (tiempo >= 0 && tiempoPress > 0) {
			tiempo += Time.deltaTime * 1000;
			// Hold score stops once the hold has ended, while the button waits out
			// demoraBajamiento.
			if (staticVars.tiempoPressOcupado[index] == false) {
				calculaScore("press");
			}
			if (tiempo >= tiempoPress) {
				if(staticVars.tiempoPressOcupado[index] == false) {
					staticVars.tiempoPressOcupado[index] = true;
					staticVars.enPress = false;
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index] != null) {
						GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index].renderer.enabled = false;
					}
					int p;
					for (p = 0; p <= staticVars.numLineas[index]; p++) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().lineas [index, p] != null) {
							GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().lineas [index, p].renderer.enabled = false;
							staticVars.lineaLuz[index, p] = false;
						}
					}
					apareceEfectoPress = false;
					llamaFranjaLuz();
				} else if(tiempo >= (demoraBajamiento+tiempoPress)) {
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = true;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
					} else {
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
						GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = true;
					}
					luz.enabled = false;
					tiempo = -1;
					index = -1;
					elDelay = false;
					presionada = false;
					tolerancia = false;
				}
			}
		}
	}

	/// <summary>
	/// Timed release after a tap hit or a miss in basic mode. Once tiempo reaches demoraBajamiento
	/// (300 ms), the fret is shown up and the button is cleared in botonesApretados even if the key
	/// is still held, so a new judgment needs a new key-down.
	/// </summary>
	private void sueltaNota() {
		tiempo += Time.deltaTime * 1000;
		if(tiempo >= demoraBajamiento) {
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = true;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
			} else {
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
				GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = true;
			}
			luz.enabled = false;
			tiempo= -1;
			index = -1;
			presionada = false;
			tolerancia = false;
			staticVars.botonesApretados[elIndex] = 0;
		}
	}
	
	
	/// <summary>
	/// Called by name through Invoke 0.15 s after continuaRockstar; it reopens miss(), which
	/// rockstarMode locks by setting bloqueo before an auto-hit.
	/// </summary>
	private void setBloqueo() {
		bloqueo = false;
	}

	/// <summary>
	/// One frame of rockstar input. Key-up records the release in botonesSoltados and cuts short
	/// any running hold. Otherwise, a key-down with no hold running lights the fret. If the note in
	/// the zone has column 4 set, it is hit without a strum after 0.03 s; for other notes the strum
	/// key must be pressed while the fret is held, and colision or analisisMiss judge it. Holds are
	/// then timed, and an unjudged press ends in miss unless another lane flagged an exception.
	/// </summary>
	private void rockstarMode() {
		if (Input.GetKeyUp (Tecla) || staticMenu.getjoyUp(TeclaG)) {
				staticVars.botonesSoltados[elIndex] = 1;
				staticVars.botonesApretados[elIndex] = 0;
				luz.enabled = false;
				presionada = false;
				tolerancia = false;
				apareceEfectoPress = false;
				if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = true;
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = false;
				} else {
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "on").renderer.enabled = false;
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "off").renderer.enabled = false;
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xon").renderer.enabled = false;
					GameObject.Find("Nota "+elIndex).transform.Find("NotaBase"+elIndex + "Xoff").renderer.enabled = true;
				}
				// Early release of a hold: lines go to frame 47, the row loses its star flag
				// (column 3), the note is hidden, and tiempoPress returns to 0 so a new key-down
				// is accepted.
				if (index != -1 && tiempoPress > 0) {
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] > 0) {
						staticVars.indexTextura[index] = 47;
						staticVars.enPress = false;
						int lineaIndex;
						int i;
						lineaIndex = (int)GameObject.Find("Guitarra").GetComponent<CoreSystem>().notasMatrix[index, 1];
						if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().starPower == true) {
							lineaIndex = 6;
						}
						for(i = 0; i <= staticVars.numLineas[index]; i++) {
							if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().lineas[index, i] != null) {
								if(staticVars.lineaLuz[index, i] == true) {
									staticVars.lineaLuz[index, i] = false;
									GameObject.Find("Guitarra").GetComponent<CoreSystem>().lineas[index, i].renderer.material.mainTexture = staticVars.texturasLineas[lineaIndex, staticVars.indexTextura[index]];
								}
							}
						}
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 3] == 1) {
							GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 3] = 0;
						}
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index] != null) {
							GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index].renderer.enabled = false;
						}
						tiempoPress = 0;
					}
				}
				tiempo = -1;
		}else {
			// rageao is true only on the frame an auto-hit is scheduled, and that frame skips the
			// strum and hold handling below.
			bool rageao = false;
			staticVars.botonesSoltados[elIndex ] = 0;
			if ((Input.GetKeyDown (Tecla) || staticMenu.getjoyDown(TeclaG))) {
				if (tiempoPress == 0 && presionada == false) {
					staticVars.botonesApretados[elIndex] = 1;
					if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == false) {
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "on").renderer.enabled = true;
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "off").renderer.enabled = false;
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "Xon").renderer.enabled = false;
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "Xoff").renderer.enabled = false;
					} else {
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "on").renderer.enabled = false;
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "off").renderer.enabled = false;
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "Xon").renderer.enabled = true;
						GameObject.Find ("Nota " + elIndex).transform.Find ("NotaBase" + elIndex + "Xoff").renderer.enabled = false;
					}
					presionada = true;
					luz.enabled = true;
					tolerancia = true;
					// Only looks at the next note in this lane; the hit itself happens in
					// continuaRockstar.
					int anotaT = detectaColision ();
					if (anotaT != -1) {
						if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [anotaT, 4] == 1) {
							rageao = true;
							// bloqueo keeps miss() from acting until setBloqueo clears it, 0.15 s
							// after the delayed hit runs.
							bloqueo = true;
							tolerancia = true;
							Invoke ("laEsperaRockstar", 0.03f);
						}
					}
				}
			}
			
			if (rageao == false) {
				if (tiempoPress == 0) {
					// A strum is judged only while the fret is held and no hold is running.
					if ((Input.GetKeyDown (rageo) || staticMenu.getjoyDown(rageoG))) {
						if (presionada == true) {
							index = colision ();
							if (index != -1) {
								// Flags held neighbour lanes whose previous note is within
								// tolerance, so their own miss checks are skipped once.
								analisisColision (index);
								tiempo = 0;
								if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] > 0) {
									tiempoPress = GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] * 1000 * staticVars.factorDelay;
								} else {
									llamaFranjaLuz();
									tiempoPress = 0;
								}
								tolerancia = true;
							} else {
								analisisMiss ();
								tiempoPress = 0;
								// tolerancia false makes the check at the end of this method call
								// miss, unless analisisMiss has just set this lane's exception.
								tolerancia = false;
							}
						}
					}
				}
			}


			if (rageao == false && presionada == true) {
				// Hold timing adds points every frame. At tiempoPress the row completes once: the
				// note and its lines are hidden, the star flag is cleared and a strip effect
				// plays. The timing state is then reset and tiempoPress returns to 0, so strums
				// are judged again while the fret is held, with no release delay as in basic mode.
				if (tolerancia == true && index != -1 && tiempoPress > 0 && tiempo >= 0) {
					tiempo += Time.deltaTime * 1000;
					calculaScore("press");
					if (tiempo >= tiempoPress) {
						if(staticVars.tiempoPressOcupado[index] == false) {
							staticVars.tiempoPressOcupado[index] = true;
							staticVars.enPress = false;
							if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index] != null) {
								GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notas [index].renderer.enabled = false;
								if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().notasMatrix[index, 3] == 1) {
									GameObject.Find("Guitarra").GetComponent<CoreSystem>().notasMatrix[index, 3] = 0;
								}
							int p;
							for (p = 0; p <= staticVars.numLineas[index]; p++) {
								if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().lineas [index, p] != null) {
									GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().lineas [index, p].renderer.enabled = false;
									staticVars.lineaLuz[index, p] = false;
								}
							}

							apareceEfectoPress = false;
								llamaFranjaLuz();
							}
						}
						tiempo = -1;
						index = -1;
						tiempoPress = 0;
					}
				}
			}

			
			// A press that hit nothing. A botonesExcepciones entry, set by analisisColision or
			// analisisMiss, cancels one miss and is consumed here.
			if (presionada == true && tolerancia == false) {
				tolerancia = true;
				if(staticVars.botonesExcepciones[elIndex] == 0) {
					miss ();
				} else {
					staticVars.botonesExcepciones[elIndex] = 0;
				}
			}
		}
	}

	/// <summary>
	/// Delayed auto-hit for a column-4 note. colisionBasic hits the first eligible note in this
	/// lane with no strum or group rules; a hold sets tiempoPress and a tap plays a strip effect.
	/// tiempoPress had to be 0 for the key-down branch to run, so a tap leaves it at 0. If the note
	/// left the zone during the 0.03 s wait, index is -1 and nothing is scored, and since
	/// tolerancia was already set, no miss follows.
	/// </summary>
	private void continuaRockstar() {
		index = colisionBasic ();
		// Queued before the result is checked, so bloqueo is cleared even when no note is found.
		Invoke ("setBloqueo", 0.15f);
		tiempo = 0;
		if (index != -1) {
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] > 0) {
				tiempoPress = GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().notasMatrix [index, 2] * 1000 * staticVars.factorDelay;
			} else {
				llamaFranjaLuz();
			}
		}
	}
	
	
	

	/// <summary>
	/// Adds score for a note hit ("nota") or for one frame of a hold ("press"), then rewrites the
	/// 8-digit score text. Any other tipo only refreshes the text.
	/// </summary>
	private void calculaScore(string tipo) {
		if (staticVars.comboMensajeVisto == false) {
			staticVars.comboMensajeMostrar = false;
		}
		int len;
		int resto;
		// A hit also raises energy, grows the streak and may raise the multiplier.
		if (tipo == "nota") {
			staticVars.conteoNotasApretadas++;
			seteaEnergia(true);
			staticVars.streak++;

			if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().starPower == false) {
				// The multiplier changes only when the streak equals exactly 10, 20 or 30: to 2, 3
				// or 4 in normal play and to 4, 6 or 8 under star power. Between those counts it
				// keeps its value.
				switch (staticVars.streak) {
				case 10:
					staticVars.combo = 2;
					break;
				case 20:
					staticVars.combo = 3;
					break;
				case 30:
					staticVars.combo = 4;
					break;
				}
			} else {
				switch (staticVars.streak) {
				case 10:
					staticVars.combo = 4;
					break;
				case 20:
					staticVars.combo = 6;
					break;
				case 30:
					staticVars.combo = 8;
					break;
				}
			}
			
			// Combo textures: values 1 to 4 use their own column, 6 uses column 5 and 8 uses
			// column 6.
			if (staticVars.combo <= 4) {
				GameObject.Find ("Guitarra").transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, staticVars.combo];
			} else if (staticVars.combo == 6) {
				GameObject.Find ("Guitarra").transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 5];
			} else if (staticVars.combo == 8) {
				GameObject.Find ("Guitarra").transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 6];
			}

			// The streak is zero-padded to three digits, so 7 becomes "007"; a streak of 1000 or
			// more gets no padding because the loop count is negative.
			len = staticVars.streak.ToString ().Length;
			resto = 3 - len;
			string cerosStreak = string.Empty;
			int i;
			for (i = 0; i < resto; i++) {
				cerosStreak += "0";
			}
			GameObject.Find ("Guitarra").transform.Find ("scoreStreak").GetComponent<TextMesh> ().text = cerosStreak + staticVars.streak.ToString ();
			// With combo 3 and dificultad 2, a note adds 3 * 200 = 600 points.
			staticVars.score += ((staticVars.combo * (100*staticVars.dificultad)));
		} else if (tipo == "press") {
			// Added on each frame of a hold, so hold points grow with the number of frames: combo
			// 2 and dificultad 1 give 10 per frame.
			staticVars.score += ((staticVars.combo * (5*staticVars.dificultad)));
			staticVars.enPress = true;
		}
		// The score is shown as an integer padded to eight digits: 600 becomes "00000600".
		len = ((int)staticVars.score).ToString ().Length;
		resto = 8 - len;
		string cerosScore = string.Empty;
		int j;
		for (j = 0; j < resto; j++) {
			cerosScore += "0";
		}
		GameObject.Find ("Guitarra").transform.Find ("scoreTexto").GetComponent<TextMesh> ().text = cerosScore + ((int)staticVars.score).ToString ();
	}

	/// <summary>
	/// Breaks the streak: keeps the best streak in maxStreak, resets the streak to 0 and the
	/// multiplier to 1 (2 under star power), updates the streak and combo displays, plays a miss
	/// sound and takes energy.
	/// </summary>
	private void missCombo() {
		if (staticVars.maxStreak < staticVars.streak) {
			staticVars.maxStreak = staticVars.streak;
		}
		staticVars.streak = 0;
		if (staticVars.comboMensajeVisto == false) {
			staticVars.comboMensajeMostrar = false;
		}
		// The streak is 0 here, so this shows "000".
		GameObject.Find ("Guitarra").transform.Find ("scoreStreak").GetComponent<TextMesh> ().text = "00" + staticVars.streak.ToString ();
		if(GameObject.Find("Guitarra").GetComponent<CoreSystem>().starPower == true) {
			staticVars.combo = 2;
		} else {
			staticVars.combo = 1;
		}
		if (staticVars.combo <= 4) {
			GameObject.Find ("Guitarra").transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, staticVars.combo];
		} else if (staticVars.combo == 6) {
			GameObject.Find ("Guitarra").transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 5];
		} else if (staticVars.combo == 8) {
			GameObject.Find ("Guitarra").transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 6];
		}
		tocaSonidoMiss ();
		seteaEnergia (false);
	}

	/// <summary>
	/// Picks one of the miss clips at random: Random.value 0.37 gives 1.85, rounded up to 2.
	/// </summary>
	private void tocaSonidoMiss() {
		// Random.value can be 0, which makes numSonido 0, so staticVars.missS has to have a usable entry
		// at index 0 as well as at 1 to 5.
		int numSonido = (int)Mathf.Ceil (Random.value * 5);
		missS = staticVars.missS [numSonido];
		contenedorSonidoMiss.clip = missS;
		contenedorSonidoMiss.PlayOneShot (missS);
	}

	/// <summary>
	/// Moves the energy meter and triggers the good/miss indicator through staticVars and
	/// CoreSystem.configuraGoodMiss. A miss subtracts restaVida; at 1 or below, energy is held at 1
	/// and CoreSystem.finCancion(false) is called. A hit adds 1, or 2 under star power, up to 29.
	/// The meter texture column is the energy value, so texturasEnergia needs columns 1 to 29 in
	/// row 1.
	/// </summary>
	private void seteaEnergia(bool gana) {
		if (gana == false) {
			staticVars.goodOrMiss = 2;
			staticVars.indexGoodOrMissTextura = 1;
			staticVars.apareceGoodMiss = true;
			staticVars.energia -= staticVars.restaVida;
			// With energy 4, a restaVida of 3 drops it to 1 and ends the song; a restaVida of 2
			// drops it to 2 and play continues.
			if (staticVars.energia <= 1) {
				staticVars.energia = 1;
				GameObject.Find("Guitarra").GetComponent<CoreSystem>().finCancion(false);
				GameObject.Find("Guitarra").transform.Find("energia").renderer.material.mainTexture = staticVars.texturasEnergia[1, staticVars.energia];
			} else {
				GameObject.Find("Guitarra").transform.Find("energia").renderer.material.mainTexture = staticVars.texturasEnergia[1, staticVars.energia];
			}
		} else {
			staticVars.goodOrMiss = 1;
			staticVars.indexGoodOrMissTextura = 1;
			staticVars.apareceGoodMiss = true;
			if (GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().starPower == true) {
				staticVars.energia += 2;
			} else {
				staticVars.energia++;
			}
			if (staticVars.energia > 29) {
				staticVars.energia = 29;
			}
			GameObject.Find ("Guitarra").transform.Find ("energia").renderer.material.mainTexture = staticVars.texturasEnergia [1, staticVars.energia];
		}
		GameObject.Find ("Guitarra").GetComponent<CoreSystem> ().configuraGoodMiss (gana);
	}
}
