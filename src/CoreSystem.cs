/*
 * Runs one song of a five-lane rhythm stage. It loads a chart into notasMatrix, turns each hit
 * time into a spawn time, and creates note heads and sustain segments once the song's audio time
 * reaches them. It then moves them along z by interpolating against AudioSource.time. Update is
 * the hub: it drives band animations, combo banners, energy refill, the star-ready panel, neck
 * scrolling, star power, spawning and movement. Misses flow from calculaPosZ and calculaPosZLinea
 * into miss, missCombo and seteaEnergia, which can end the song through finCancion; a passed song
 * runs the calculaScore tally and finStage. State is shared heavily with staticVars and
 * staticMenu, and inicializar must run before Update touches notasMatrix, notas or lineas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CoreSystem : MonoBehaviour
{
	/// <summary>
	/// Chart sources; inicializaCancion creates only the one whose number matches
	/// staticVars.numCancion and copies its note table and star lengths.
	/// </summary>
	public S1 sonidoS1;
	public S2 sonidoS2;
	public S3 sonidoS3;
	/// <summary>
	/// Per-difficulty lead added to every note's spawn time in preCreaNotas; inicializaCancion
	/// copies one of these into delay.
	/// </summary>
	private float delayHard = 0.205f;
	private float delayMed = 0.22f;
	private float delayEasy = 0.3f;
	/// <summary>
	/// Lane x positions, assigned in posInicialesNotas; lane n of notasMatrix column 1 maps to
	/// posXn in creaNotas.
	/// </summary>
	private float posX1;
	private float posX2;
	private float posX3;
	private float posX4;
	private float posX5;
	/// <summary>
	/// Heights for note heads and sustain segments; posYlineaDespues is the height a sustain drops
	/// to after notaLargaMiss marks it lost.
	/// </summary>
	private float posY = 0.00192733f;
	private float posYlinea = -0.03243312f;
	public float posYlineaDespues = -0.02327301f;
	/// <summary>
	/// Notes travel from posZ at their spawn time to posZfin exactly `speed` seconds later;
	/// crossing posVisible marks a note as seen.
	/// </summary>
	private float posZ = -3f;
	private float posZfin = 1.4f;
	private float posVisible = -2f;
	/// <summary>
	/// Z offset that puts sustain segment 0 behind its note head; chosen per difficulty in
	/// inicializaCancion.
	/// </summary>
	private float corrimientoLinea;
	/// <summary>
	/// Multiplier on a sustain's computed length in creaNotas, so the same chart length yields more
	/// segments on hard (1.2) than on easy (0.8125).
	/// </summary>
	private float factorSpeed;
	private float corrimientoLineaE = 0.05f;
	private float corrimientoLineaM = 0.14f;
	private float corrimientoLineaH = 0.12f;
	private float factorSpeedE = 0.8125f;
	private float factorSpeedM = 1f;
	private float factorSpeedH = 1.2f;
	private float delay;
	/// <summary>
	/// Spawned objects keyed by chart row; lineas holds up to 50 segments per row, and creaNotas
	/// writes null after the last one as a terminator.
	/// </summary>
	public GameObject[] notas;
	public GameObject[,] lineas;
	public hilos.hilosKarate[] hilos;
	/// <summary>
	/// Seconds a note takes from spawn to the hit line; the smallest value (hard) gives the fastest
	/// travel.
	/// </summary>
	private float speed;
	private float speedHard = 1.7f;
	private float speedMed = 2f;
	private float speedEasy = 2.6f;
	private AudioClip cancion;
	private float tiempoCancion;
	/// <summary>
	/// One row per chart note: column 0 time, 1 lane 1–5, 2 sustain length (0 for a plain note), 3
	/// star flag, 4 a flag that picks the notaT prefabs when staticVars.rockstar is set. A row
	/// whose time is -1 ends the chart.
	/// </summary>
	public float[,] notasMatrix = new float[600, 6];
	public bool starChance;
	public bool starPower;
	/// <summary>
	/// Indexed by star phrase; miss clears the star flag on this many rows when the player misses
	/// inside the phrase.
	/// </summary>
	public float[] largoStarArray = new float[30];
	/// <summary>
	/// Extra per-song spawn offset indexed by numCancion; iniciaVars reallocates it with 16 slots.
	/// </summary>
	public float[] delayCancion = new float[15];
	/// <summary>
	/// They start at -1 and 0, so miss strips nothing until calculaPosZ sees the first star phrase
	/// and makes them equal; miss then bumps indexStarPower2 so each phrase is stripped once.
	/// </summary>
	public int indexStarPower = -1;
	public int indexStarPower2 = 0;
	/// <summary>
	/// Star power length in seconds, accumulated with Time.smoothDeltaTime in Update.
	/// </summary>
	private int tiempoStarPower = 15;
	/// <summary>
	/// Each lane's light colour as found in the scene; terminaStarPower and seteaBotonesColor put
	/// these back after star power recolours the lanes.
	/// </summary>
	private Color[] lucesArray = new Color[5];
	private float contadorStarPower;
	/// <summary>
	/// Segment spacing is shrunk by this factor in calculaPosZLinea so neighbouring segments
	/// overlap slightly instead of leaving gaps.
	/// </summary>
	private float junturaLinea = 0.997f;
	/// <summary>
	/// Countdown from 10 used by the Update drain that switches the nine meter lights off pair by
	/// pair after star power is activated.
	/// </summary>
	public int aumentaPelotaAux;
	private int contadorAux;
	private float deltaAux;
	/// <summary>
	/// Z spacing between sustain segments, set in creaNotas and reused when positioning them each
	/// frame.
	/// </summary>
	private float largoLineaZ;
	/// <summary>
	/// totalNotas is the chart length counted by preCreaNotas; notasMuertas counts heads destroyed
	/// through matarNota and is forced to totalNotas when the audio stops.
	/// </summary>
	private int totalNotas;
	private int notasMuertas;
	private bool animInicial;
	private AudioClip missS;
	private AudioSource contenedorSonidoMiss;
	/// <summary>
	/// Gates all note spawning and movement in Update; set by comenzarJuego and cleared by
	/// cancionTerminada.
	/// </summary>
	public bool empezarJuego = false;
	/// <summary>
	/// Rest positions of the result panels, captured in inicializar; sacaHud slides the panels back
	/// to these.
	/// </summary>
	private float hudPlano1X;
	private float hudPlano2X;
	private float hudMedallaZ;
	private float hudMedallaY;
	private int indexTexturaBrillo;
	/// <summary>
	/// scoreEnPantalla makes Update call calculaScore each frame; tipoScore is that routine's step
	/// counter.
	/// </summary>
	private bool scoreEnPantalla = false;
	private int tipoScore = 0;
	/// <summary>
	/// Snapshot of the running totals at the start of the current song; reiniciaCancion restores
	/// them so a retry does not keep points from the failed attempt.
	/// </summary>
	private float scoreAux;
	private int streakAux;
	private int malasAux;
	private int buenasAux;
	private int pelotasAux;
	private int comboAux;
	private int energiaAux;
	private int energiaBonus = 0;
	/// <summary>
	/// Frame index 1–72 of the star-ready animation stepped in Update.
	/// </summary>
	private int indexTexturaStarReady;
	/// <summary>
	/// Set by seteaLuces when a song starts below the 28-point energy cap; Update then plays the
	/// refill animation and adds 8 energy once.
	/// </summary>
	private bool bonusEnergia;
	private int indexTexturaEnergiaFill;
	
	/// <summary>
	/// Current animation state per band member; cambiaLabelsMusicos and compruebaLabelsMusicos pick
	/// clips from these.
	/// </summary>
	private string labelSanta;
	private string labelBajista;
	private string labelBatero;
	/// <summary>
	/// Each counter accumulates frame time and triggers a state change in compruebaLabelsMusicos
	/// once it passes its tiempoCambio value.
	/// </summary>
	private float contadorSantaAnim;
	private float tiempoCambioSantaAnim;
	private float contadorBateroAnim;
	private float tiempoCambioBateroAnim;
	private float contadorBajistaAnim;
	private float tiempoCambioBajistaAnim;
	
	private void posInicialesNotas ()
	{
		
		// Lets the game keep updating, so the audio-time-driven note positions keep tracking the
		// song while the window is not focused.
		Application.runInBackground = true;
		posX1 = 0.398124f;
		posX2 = 0.2012475f;
		posX3 = 0.0003439486f;
		posX4 = -0.2006599f;
		posX5 = -0.4016538f;
		 
		 // Writes slots 0 through 15, so it needs the 16-slot array that iniciaVars creates;
		 // inicializar calls iniciaVars first for that reason.
		 delayCancion [0] = 0;
		 delayCancion [1] = 0;
		 delayCancion [2] = 0;
		 delayCancion [3] = 0;
		 delayCancion [4] = 0;
		 delayCancion [5] = 0;
		 delayCancion [6] = 0;
		 delayCancion [7] = 0;
		 delayCancion [8] = 0;
		 delayCancion [9] = 0;
		 delayCancion [10] = 0;
		 delayCancion [11] = 0;
		 delayCancion [12] = 0;
		 delayCancion [13] = 0;
		 delayCancion [14] = 0;
		 delayCancion [15] = 0;

		
	}
	
	/// <summary>
	/// Puts every per-song field back to its default so inicializar can be rerun for retries and
	/// next songs without leftovers from the previous run.
	/// </summary>
	private void iniciaVars ()
	{
		labelSanta = "LoopA";
		labelBatero = "LoopA";
		labelBajista = "LoopA";
		contadorSantaAnim = 0;
		tiempoCambioSantaAnim = 6f;
		contadorBateroAnim = 0;
		tiempoCambioBateroAnim = 5;
		contadorBajistaAnim = 0;
		tiempoCambioBajistaAnim = 7;
		indexTexturaStarReady = 1;
		indexTexturaEnergiaFill = 1;
		scoreAux = 0;
		streakAux = 0;
		malasAux = 0;
		buenasAux = 0;
		pelotasAux = 0;
		// The snapshot defaults describe a fresh stage: no score, combo multiplier 1, energy at
		// its 28 cap.
		comboAux = 1;
		energiaAux = 28;
		energiaBonus = 0;
		
		delayHard = 0.205f;
		delayMed = 0.22f;
		delayEasy = 0.3f;
		scoreEnPantalla = false;
		posY = 0.00192733f;
		posYlinea = -0.03243312f;
		posYlineaDespues = -0.02327301f;
		posZ = -3f;
		posZfin = 1.4f;
		posVisible = -2f;
		indexTexturaBrillo = 1;
		corrimientoLineaE = 0.05f;
		corrimientoLineaM = 0.14f;
		corrimientoLineaH = 0.12f;
		factorSpeedE = 0.8125f;
		factorSpeedM = 1f;
		factorSpeedH = 1.2f;
		totalNotas = 0;
		notasMuertas = 0;
		speedHard = 1.7f;
		speedMed = 2f;
		speedEasy = 2.6f;
		// Fresh arrays here are replaced again by the chart's arrays in inicializaCancion.
		notasMatrix = new float[600, 6];
		largoStarArray = new float[30];
		// Sixteen slots so posInicialesNotas can write up to index 15.
		delayCancion = new float[16];
		junturaLinea = 0.997f;
		starChance = false;
		starPower = false;
		tipoScore = 0;
		indexStarPower = -1;
		indexStarPower2 = 0;
		contadorStarPower = 0;
		tiempoStarPower = 15;
		lucesArray = new Color[5];
		aumentaPelotaAux = 0;
		contadorAux = 0;
		deltaAux = 0;
		bonusEnergia = false;
	}
	
	/// <summary>
	/// Audio is started before the flag so the first gameplay frame already reads a playing
	/// AudioSource and a valid time.
	/// </summary>
	private void comenzarJuego ()
	{
		reproduceCancion ();
		empezarJuego = true;
	}
	
	/// <summary>
	/// Order matters: defaults first, then textures and lane colours, then chart and difficulty
	/// (which set speed and delay), then preCreaNotas, which reads them.
	/// </summary>
	public void inicializar ()
	{
		iniciaVars ();
		staticMenu.reiniciar();
		// Panel positions are read from the scene before the panels are hidden; the result
		// sequence later tweens them out and back to these values.
		hudPlano1X = transform.Find("hudPlano1").transform.localPosition.x;
		hudPlano2X = transform.Find("hudPlano2").transform.localPosition.x;
		hudMedallaZ = transform.Find("hudMedalla").transform.localPosition.z;
		hudMedallaY = transform.Find("hudMedalla").transform.localPosition.y;
		transform.Find("hudPlano1").transform.renderer.enabled = false;
		transform.Find("hudPlano2").transform.renderer.enabled = false;
		transform.Find("hudMedalla").transform.renderer.enabled = false;
		
		// Lane colours are captured before seteaBotonesColor, which writes lucesArray back onto
		// the lane lights.
		for(int i = 1;i <= 5 ; i++){
			lucesArray [i - 1] = new Color();
			lucesArray [i - 1] = GameObject.Find ("Nota " + i).transform.Find ("Luz").GetComponent<Light> ().color;
		}
		
		// Texture tables load only when staticVars.reiniciar asks for it, so retries and next
		// songs reuse what is already loaded.
		if (staticVars.reiniciar) {
			staticVars.inicializar ();
			staticVars.cargaTexturas ();
			staticVars.reiniciar = false;
		}

		staticVars.totalNotas = 0;
		starChance = false;
		starPower = false;
		// Must follow iniciaVars, which sizes delayCancion to 16 entries.
		posInicialesNotas ();
		contenedorSonidoMiss = (AudioSource)transform.Find ("botonMiss").GetComponent (typeof(AudioSource));
		// Sets notasMatrix, speed and delay; preCreaNotas below depends on all three.
		inicializaCancion ();
		seteaBotonesColor ();
		seteaLuces ();
		
		
		// Capacity is 600 chart rows and 50 sustain segments per row; creaNotas writes a
		// terminator one past the last segment.
		notas = new GameObject[600];
		lineas = new GameObject[600, 50];
		
		// Frame 29 is the energy meter's top frame, matching the cap seteaEnergia applies.
		transform.Find ("energia").renderer.material.mainTexture = staticVars.texturasEnergia [1, 29];
		

		
		// Rewrites column 0 of notasMatrix in place, so it must run only once per chart load.
		preCreaNotas ();
		
		// On the first song of a stage on the first attempt, the camera waits at its start pose
		// and play begins only when empezarStage is called; otherwise the ready banner appears and
		// the song starts at once.
		if (staticVars.cicloCancion == 1 && staticVars.reintentos == 0) {
			GameObject.Find ("Main Camera").transform.localPosition = new Vector3 (GameObject.Find ("Main Camera").transform.localPosition.x, 0.5711662f, -3.148935f);
		} else {
			getReadyAparece ();
			comenzarJuego ();
		}
	}
	
	/// <summary>
	/// Shows the song banner; it removes itself through two timed steps, sacaMensajeReady after 2.5
	/// s and apagaMensajeReady 0.5 s later.
	/// </summary>
	public void getReadyAparece ()
	{
		GameObject.Find ("sMensajesReadyFranja").renderer.enabled = true;
		GameObject.Find ("sMensajesNombreCancion2").renderer.enabled = true;
		GameObject.Find ("sMensajesAreYouReady2").renderer.enabled = true;
		GameObject.Find ("sMensajesReadyFranja").GetComponent<Animation> ().Play ("animacionFranjaPanelEnterReady");
		GameObject.Find ("sMensajesAreYouReady2").GetComponent<Animation> ().Play ("animPanelAlpha");
		GameObject.Find ("sMensajesNombreCancion2").GetComponent<Animation> ().Play ("animPanelAlpha");
		
		// Banner texture path is built from the song number, e.g. song 2 loads
		// "Texturas/nombreCanciones/song02".
		GameObject.Find ("sMensajesNombreCancion2").renderer.material.mainTexture = (Texture)Resources.Load("Texturas/nombreCanciones/song0"+staticVars.numCancion);
		
		Invoke ("sacaMensajeReady", 2.5f);
		print ("la wea de mierda q pasa q no lalmaa al saca");
	}
	
	/// <summary>
	/// Plays the exit animations and leaves the renderers on until apagaMensajeReady hides them, so
	/// the fade can finish first.
	/// </summary>
	public void sacaMensajeReady ()
	{
		print ("llamo al saca");
		GameObject.Find ("sMensajesReadyFranja").GetComponent<Animation> ().Play ("AnimacionFranjaPanelSaleReady");
		GameObject.Find ("sMensajesAreYouReady2").GetComponent<Animation> ().Play ("animPanelAlpha2");
		GameObject.Find ("sMensajesNombreCancion2").GetComponent<Animation> ().Play ("animPanelAlpha2");
		Invoke ("apagaMensajeReady", 0.5f);
	}
	
	public void apagaMensajeReady ()
	{
		GameObject.Find ("sMensajesReadyFranja").renderer.enabled = false;
		GameObject.Find ("sMensajesNombreCancion2").renderer.enabled = false;
		GameObject.Find ("sMensajesAreYouReady2").renderer.enabled = false;
	}
	
	/// <summary>
	/// Resets the HUD for a song start from the values in staticVars: score, streak, combo, star
	/// meter lights, lane effects, and the star-ready flags.
	/// </summary>
	public void seteaLuces ()
	{
		string textoScore = staticVars.score.ToString ();
		if (textoScore == "0") {
			transform.Find ("scoreTexto").GetComponent<TextMesh> ().text = "00000000";
		} else {
			// Left-pads to 8 digits, e.g. 1234 becomes "00001234"; a score longer than 8 digits
			// gets no padding because the loop runs zero times.
			int tamanoN = textoScore.Length;
			int dif = 8 - tamanoN;
			string prefijo = string.Empty;
			for (int i = 0; i < dif; i++) {
				prefijo += "0";
			}
			transform.Find ("scoreTexto").GetComponent<TextMesh> ().text = prefijo + textoScore;
		}
		
		string textoStreak = staticVars.streak.ToString ();
		if (textoStreak == "0") {
			transform.Find ("scoreStreak").GetComponent<TextMesh> ().text = "000";
		} else {
			int tamanoNS = textoStreak.Length;
			int dif = 3 - tamanoNS;
			string prefijoS = string.Empty;
			for (int i = 0; i < dif; i++) {
				prefijoS += "0";
			}
			transform.Find ("scoreStreak").GetComponent<TextMesh> ().text = prefijoS + textoStreak;
		}
		// The combo value is used directly as the column of the number texture.
		transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, staticVars.combo];
		
		// Any energy below the cap arms the refill animation that Update plays.
		if(staticVars.energia < 28){
			bonusEnergia = true;
		}
		///codigo starpower
		transform.Find ("starReady").renderer.material.mainTexture = staticVars.texturasStarReady [1, 1];
		// Star-ready panel and its flags are cleared so Update can show the panel again once the
		// meter reads 9.
		transform.Find ("starReadyPanel").renderer.enabled = false;
		indexTexturaStarReady = 1;
		staticVars.apareceStarReady = false;
		staticVars.starReadyMostrado = false;
		
		// Resets both rows of the nine meter glow sprites, 0 through 8, to frame 11.
		for(int i=0;i<=8;i++){
			transform.Find("brilloPelotaA"+i).transform.renderer.material.mainTexture = staticVars.texturasBrillos [1, 11];
			
			transform.Find ("brilloPelotaB"+i).transform.renderer.material.mainTexture = staticVars.texturasBrillos [1, 11];
		}
		
		// Turns off all nine light pairs P11..P92 and stops the second light's animation before
		// relighting from the current meter value.
		for (int i = 1; i <= 9; i++) {
			for (int j = 1; j <= 2; j++) {
				GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + i + j).GetComponent<Light> ().enabled = false;
				if (j == 2) {
					GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + i + j).GetComponent<Animation> ().Stop ();
				}
			}
		}
			
		// Relights one pair per meter step, e.g. aumentaPelota 4 lights P11/P12 through P41/P42.
		for (int i = 0; i < staticVars.aumentaPelota; i++) {
			for (int j = 1; j <= 2; j++) {
				GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + (i + 1) + j).GetComponent<Light> ().enabled = true;
			}
		}
		
		// A full meter starts every second light's animation to signal star power is available.
		if (staticVars.aumentaPelota == 9) {
			int j = 2;
			for (int i = 1; i <= 9; i++) {
				GameObject.Find ("Guitarra").transform.Find ("_starpower").transform.Find ("P" + i + j).GetComponent<Animation> ().Play ();
			}
		}
			
		// Per lane: glows to frame 11, their lights off, base strips to frame 12 with lights off,
		// particles to frame 27, press sprites hidden.
		for (int i = 1; i <= 5; i++) {
			for (int j =1; j <= 6; j++) {
				transform.Find ("Nota " + i).transform.Find ("brillo" + j).renderer.material.mainTexture = staticVars.texturasBrillos [1, 11];
				if (j == 2 || j == 4 || j == 6) {
					transform.Find ("Nota " + i).transform.Find ("brillo" + j).transform.Find ("LuzD").GetComponent<Light> ().enabled = false;
				}
				if (j <= 3) {
					transform.Find ("Nota " + i).transform.Find ("franjaBase" + j).renderer.material.mainTexture = staticVars.texturasFranjas [1, 12];

					transform.Find ("Nota " + i).transform.Find ("franjaBase" + j).transform.Find ("Luz").GetComponent<Light> ().enabled = false;
					transform.Find ("Nota " + i).transform.Find ("particulas" + j).renderer.material.mainTexture = staticVars.texturasParticulas2 [1, 27];
				}
				if (j <= 2) {
					transform.Find ("Nota " + i).transform.Find ("press" + j).renderer.enabled = false;
					transform.Find ("Nota " + i).transform.Find ("press" + j).renderer.enabled = false;
				}
			}
		}
		// Makes activation possible immediately when a song starts with a full meter.
		if(staticVars.aumentaPelota >= 9){
			staticVars.starPowerReady = true;
		}
	}
	
	/// <summary>
	/// Entry point for the first song of a stage: pans the camera in, then starts the song.
	/// </summary>
	public void empezarStage ()
	{
		
		camaraInicialPaneo ();
	
		
		comenzarJuego ();
	}
	
	/// <summary>
	/// Places the camera at its start pose and tweens both position and rotation over 1.2 s into
	/// the gameplay view stored in staticVars.
	/// </summary>
	private void camaraInicialPaneo ()
	{
		float endRotation = 3.716665f;
		// Same start pose that inicializar applies on the first song of a stage.
		GameObject.Find ("Main Camera").transform.localPosition = new Vector3 (GameObject.Find ("Main Camera").transform.localPosition.x, 0.5711662f, -3.148935f);
		Quaternion q;
		q = new Quaternion ();
		q = Quaternion.Euler (30f, 180, 0);
		
		GameObject.Find ("Main Camera").transform.rotation = q;
		GameObject.Find ("Main Camera").audio.Play ();
		
		Hashtable hash = new Hashtable ();
		hash.Clear ();
		// Target position comes from staticVars.camaraX/Y/Z; both tweens share the 1.2 s duration
		// and easing so they finish together.
		hash.Add ("position", new Vector3 (staticVars.camaraX, staticVars.camaraY, staticVars.camaraZ));
		hash.Add ("delay", 0f);
		hash.Add ("oncompletetarget", GameObject.Find ("Guitarra"));
		hash.Add ("time", 1.2f);
		hash.Add ("name", "tweenCamara");
		hash.Add ("easetype", "easeInOutSine");
		iTween.MoveTo (GameObject.Find ("Main Camera"), hash);
		
		hash.Clear ();
		q = Quaternion.Euler (endRotation, GameObject.Find ("Main Camera").transform.rotation.y, GameObject.Find ("Main Camera").transform.rotation.z);
		hash.Add ("rotation", new Vector3(endRotation, 180f, 0f));
		hash.Add ("delay", 0f);
		hash.Add ("time", 1.2f);
		hash.Add ("name", "tweenCamaraRotate");
		hash.Add ("easetype", "easeInOutSine");
		iTween.RotateTo (GameObject.Find ("Main Camera"), hash);
	}
	
	/// funciones hud resultado cancion
	
	private void apareceHudScore ()
	{
		// Slides the second panel in first, then the first panel after a 0.9 s delay; when that
		// tween finishes, iTween sends hudMuestraScore to the Guitarra object.
		Hashtable hash = new Hashtable ();
		transform.Find("hudPlano1").transform.renderer.enabled = true;
		transform.Find("hudPlano2").transform.renderer.enabled = true;
		
		hash.Clear ();
		// Targets are staticVars positions, not the rest positions captured in inicializar, which
		// sacaHud uses to slide the panels out.
		hash.Add ("position", new Vector3(staticVars.hudPlano2X, transform.Find("hudPlano2").transform.localPosition.y, transform.Find("hudPlano2").transform.localPosition.z));
		hash.Add ("delay", 0.1f);
		hash.Add ("time", 0.75f);
		hash.Add ("name", "tweenPlano2");
		hash.Add ("easetype", "easeOutSine");
		iTween.MoveTo (GameObject.Find ("hudPlano2"), hash);
		
		hash.Clear ();
		hash.Add ("position", new Vector3(staticVars.hudPlano1X, transform.Find("hudPlano1").transform.localPosition.y, transform.Find("hudPlano1").transform.localPosition.z));
		hash.Add ("delay", 0.90f);
		hash.Add ("oncomplete", "hudMuestraScore");
		hash.Add ("oncompletetarget", GameObject.Find ("Guitarra"));
		hash.Add ("time", 1f);
		hash.Add ("name", "tweenPlano1");
		hash.Add ("easetype", "easeOutSine");
		iTween.MoveTo (GameObject.Find ("hudPlano1"), hash);
	}
	
	/// <summary>
	/// Sets the score label to "0" as the count-up start and lets Update call calculaScore every
	/// frame.
	/// </summary>
	private void hudMuestraScore ()
	{
		scoreEnPantalla = true;
		transform.Find("hudScoreT").GetComponent<TextMesh>().text = "0";
	}
	
	/// <summary>
	/// One step per frame of the result tally. States: 0 score, 1 accuracy, 2 max streak, 3–4 hits,
	/// 5 misses, 6 medal drop, 7 wait for hudFinScore, 8 medal shine, 9–139 pause, then sacaHud.
	/// </summary>
	private void calculaScore ()
	{
		// Counts up by 5000 per frame, e.g. a score of 12000 shows 5000, 10000, then 15000, which
		// is clamped to 12000 and ends the step.
		if (tipoScore == 0) {
			
			// The label text is parsed back each frame, so it must hold only a number during this
			// step.
			transform.Find ("hudScoreT").GetComponent<TextMesh> ().text = (double.Parse (transform.Find ("hudScoreT").GetComponent<TextMesh> ().text) + 5000d).ToString ();
			
			
			if(!transform.Find ("starReadyPanel").GetComponent<AudioSource>().isPlaying){
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load ("sonidos/ruletaloop");
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = true;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Play();
				
			}
			// On reaching the target the loop sound stops, the end sound plays once, and the
			// machine moves on; every count step ends the same way.
			if (double.Parse (transform.Find ("hudScoreT").GetComponent<TextMesh> ().text) >= staticVars.score) {
				transform.Find ("hudScoreT").GetComponent<TextMesh> ().text = staticVars.score.ToString ();
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Stop();
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = false;
				AudioClip sonidoFinRuleta = (AudioClip)Resources.Load ("sonidos/ruletaEND");
				transform.Find ("starReadyPanel").GetComponent<AudioSource> ().PlayOneShot (sonidoFinRuleta);
				tipoScore = 1;
			}
		}else if(tipoScore == 1){
			// Accuracy is shown in one frame, with no count-up, e.g. 0.9 shows "90%".
			tipoScore = 2;
			transform.Find("hudScoreTa").GetComponent<TextMesh>().text = (staticVars.acurracy * 100).ToString()+"%";
			transform.Find("hudScoreTmc").GetComponent<TextMesh>().text = "0";
			transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = false;
			AudioClip sonidoFinRuleta = (AudioClip)Resources.Load ("sonidos/ruletaEND");
			transform.Find ("starReadyPanel").GetComponent<AudioSource> ().PlayOneShot (sonidoFinRuleta);
		}else if(tipoScore == 2){
			transform.Find("hudScoreTmc").GetComponent<TextMesh>().text = (double.Parse(transform.Find("hudScoreTmc").GetComponent<TextMesh>().text)+5).ToString();
			
			if(!transform.Find("starReadyPanel").GetComponent<AudioSource>().isPlaying){
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load ("sonidos/ruletaloop");
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = true;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Play();
				
			}
			
			if(double.Parse(transform.Find("hudScoreTmc").GetComponent<TextMesh>().text) >= staticVars.maxStreak){
				transform.Find("hudScoreTmc").GetComponent<TextMesh>().text = staticVars.maxStreak.ToString();
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Stop();
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = false;
				AudioClip sonidoFinRuleta = (AudioClip)Resources.Load ("sonidos/ruletaEND");
				transform.Find ("starReadyPanel").GetComponent<AudioSource> ().PlayOneShot (sonidoFinRuleta);
				tipoScore = 3;
			}
		}else if(tipoScore == 3){
			transform.Find("hudScoreTg").GetComponent<TextMesh>().text = "0";
			tipoScore = 4;
		}else if(tipoScore == 4){
			transform.Find("hudScoreTg").GetComponent<TextMesh>().text = (double.Parse(transform.Find("hudScoreTg").GetComponent<TextMesh>().text)+20).ToString();
			
			if(!transform.Find ("starReadyPanel").GetComponent<AudioSource>().isPlaying){
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load ("sonidos/ruletaloop");
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = true;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Play();
				
			}
			
			if(double.Parse(transform.Find("hudScoreTg").GetComponent<TextMesh>().text) >= staticVars.conteoNotasApretadas){
				transform.Find("hudScoreTg").GetComponent<TextMesh>().text = staticVars.conteoNotasApretadas.ToString();
				transform.Find("hudScoreTm").GetComponent<TextMesh>().text = "0";
				tipoScore = 5;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Stop();
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = false;
				AudioClip sonidoFinRuleta = (AudioClip)Resources.Load ("sonidos/ruletaEND");
				transform.Find ("starReadyPanel").GetComponent<AudioSource> ().PlayOneShot (sonidoFinRuleta);
			}
		}else if(tipoScore == 5){
			transform.Find("hudScoreTm").GetComponent<TextMesh>().text = (double.Parse(transform.Find("hudScoreTm").GetComponent<TextMesh>().text)+5).ToString();
			
			if(!transform.Find ("starReadyPanel").GetComponent<AudioSource>().isPlaying){
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load ("sonidos/ruletaloop");
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = true;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Play();
				
			}
			
			if(double.Parse(transform.Find("hudScoreTm").GetComponent<TextMesh>().text) >= staticVars.conteoNotasMiss){
				transform.Find("hudScoreTm").GetComponent<TextMesh>().text = staticVars.conteoNotasMiss.ToString();
				tipoScore = 6;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Stop();
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().loop = false;
				AudioClip sonidoFinRuleta = (AudioClip)Resources.Load ("sonidos/ruletaEND");
				transform.Find ("starReadyPanel").GetComponent<AudioSource> ().PlayOneShot (sonidoFinRuleta);
			}
		}else if(tipoScore == 6){
			Hashtable hash = new Hashtable ();
			hash.Clear ();
			
			transform.Find("hudMedalla").transform.renderer.enabled = true;
			
			string medalla = string.Empty;
			
			// Thresholds are strict: 0.98 exactly gives A, not S; e.g. 0.93 gives A.
			if((staticVars.acurracy * 100) > 98){
				medalla = "S";
			}else if((staticVars.acurracy * 100) > 90){
				medalla = "A";
			}else if((staticVars.acurracy * 100) > 80){
				medalla = "B";
			}else if((staticVars.acurracy * 100) > 70){
				medalla = "C";
			}else if((staticVars.acurracy * 100) > 0){
				medalla = "D";
			}
			transform.Find("hudMedalla").transform.renderer.material.mainTexture = (Texture) Resources.Load ("texturasMedallas/MEDAL---"+medalla);
			
			hash.Add ("position", new Vector3(transform.Find("hudMedalla").transform.localPosition.x,staticVars.hudMedallaY,staticVars.hudMedallaZ));
			hash.Add ("delay", 0f);
			hash.Add ("oncomplete", "hudFinScore");
			hash.Add ("oncompletetarget", GameObject.Find ("Guitarra"));
			hash.Add ("time", 1.4f);
			hash.Add ("name", "tweenPlano1");
			hash.Add ("easetype", "easeOutBounce");
			iTween.MoveTo (GameObject.Find ("hudMedalla"), hash);
			
			tipoScore = 7;
		}else if(tipoScore == 8){
			transform.Find("hudBrilloMedalla").renderer.material.mainTexture = staticVars.texturasBrillos[5,indexTexturaBrillo];
			indexTexturaBrillo++;
			if(indexTexturaBrillo == 11){
				indexTexturaBrillo = 1;
				tipoScore = 9;
			}
		}else if (tipoScore >= 9 && tipoScore < 140) {
			tipoScore++;
			
			if(tipoScore == 140){
				sacaHud ();
			}
		}
	}
	
	private void tocaSonidoMedalla ()
	{
		GameObject.Find ("hudMedalla").GetComponent<AudioSource> ().Play ();
	}
	
	/// <summary>
	/// Clears the tally labels, hides medal and grade, and slides the panels back to the rest
	/// positions captured in inicializar; finStage runs when the first panel arrives.
	/// </summary>
	private void sacaHud() {
		Hashtable hash = new Hashtable ();
		
		transform.Find ("hudScoreT").GetComponent<TextMesh> ().text = string.Empty;
		transform.Find ("hudScoreTa").GetComponent<TextMesh> ().text = string.Empty;
		transform.Find ("hudScoreTmc").GetComponent<TextMesh> ().text = string.Empty;
		transform.Find ("hudScoreTg").GetComponent<TextMesh> ().text = string.Empty;
		transform.Find ("hudScoreTm").GetComponent<TextMesh> ().text = string.Empty;
		
		transform.Find ("hudMedalla").transform.renderer.enabled = false;
		transform.Find ("hudLetra").transform.renderer.enabled = false;
		
		hash.Clear ();
		hash.Add ("position", new Vector3(hudPlano2X, transform.Find("hudPlano2").transform.localPosition.y, transform.Find("hudPlano2").transform.localPosition.z));
		hash.Add ("delay", 0.1f);
		hash.Add ("time", 1.5f);
		hash.Add ("name", "tweenPlano2");
		hash.Add ("easetype", "easeOutSine");
		iTween.MoveTo (GameObject.Find ("hudPlano2"), hash);
		
		hash.Clear ();
		hash.Add ("position", new Vector3(hudPlano1X, transform.Find("hudPlano1").transform.localPosition.y, transform.Find("hudPlano1").transform.localPosition.z));
		hash.Add ("delay", 0.25f);
		// finStage is sent to the Guitarra object on completion, as the other result tweens do.
		hash.Add ("oncomplete", "finStage");
		hash.Add ("oncompletetarget", GameObject.Find ("Guitarra"));
		hash.Add ("time", 1.2f);
		hash.Add ("name", "tweenPlano1");
		hash.Add ("easetype", "easeOutSine");
		iTween.MoveTo (GameObject.Find ("hudPlano1"), hash);
	}
	
	/// <summary>
	/// Hides the panels, returns the medal to its start height for the next drop, and stops the
	/// tally. Quick play and the third song of a stage go to the menu; otherwise the next song
	/// starts.
	/// </summary>
	private void finStage(){
		transform.Find("hudPlano1").transform.renderer.enabled = false;
		transform.Find("hudPlano2").transform.renderer.enabled = false;
		transform.Find("hudMedalla").transform.localPosition = new Vector3(transform.Find("hudMedalla").transform.localPosition.x, hudMedallaY,hudMedallaZ);
		scoreEnPantalla = false;
		
		if(staticMenu.tipoPlay == "quick"){
			mueveCamara ();
		}else if(staticVars.cicloCancion == 3){
			mueveCamara ();
		}else{
			siguienteCancion ();
		}	
	}
	
	/// <summary>
	/// Shows the grade caption, unlocks the shine step by setting tipoScore to 8, and saves the
	/// grade. Story keys look like "s2medal3" (stage 2, song 3); quick play keys look like
	/// "q2medal".
	/// </summary>
	private void hudFinScore ()
	{
		// Must be set here because the tally has no branch for 7 and would otherwise wait forever.
		tipoScore = 8;
		if((staticVars.acurracy * 100) > 98){
			transform.Find("hudLetra").transform.renderer.enabled = true;
			transform.Find("hudLetra").transform.renderer.material.mainTexture = (Texture)Resources.Load("texturasMedallas/hudMSG_medalS");
			if(staticMenu.tipoPlay != "quick"){
				PlayerPrefs.SetString("s"+staticMenu.currentStage+"medal"+staticMenu.currentCancion,"S");
			}else{
				PlayerPrefs.SetString("q"+staticMenu.currentStage+"medal","S");
			}
		}else if((staticVars.acurracy * 100) > 90){
			transform.Find("hudLetra").transform.renderer.enabled = true;
			transform.Find("hudLetra").transform.renderer.material.mainTexture = (Texture)Resources.Load("texturasMedallas/hudMSG_medalA");
			if(staticMenu.tipoPlay != "quick"){
				PlayerPrefs.SetString("s"+staticMenu.currentStage+"medal"+staticMenu.currentCancion,"A");
			}else{
				PlayerPrefs.SetString("q"+staticMenu.currentStage+"medal","A");
			}
		}else if((staticVars.acurracy * 100) > 80){
			transform.Find("hudLetra").transform.renderer.enabled = true;
			transform.Find("hudLetra").transform.renderer.material.mainTexture = (Texture)Resources.Load("texturasMedallas/hudMSG_medalB");
			if(staticMenu.tipoPlay != "quick"){
				PlayerPrefs.SetString("s"+staticMenu.currentStage+"medal"+staticMenu.currentCancion,"B");
			}else{
				PlayerPrefs.SetString("q"+staticMenu.currentStage+"medal","B");
			}
		}else if((staticVars.acurracy * 100) > 70){
			transform.Find("hudLetra").transform.renderer.enabled = true;
			transform.Find("hudLetra").transform.renderer.material.mainTexture = (Texture)Resources.Load("texturasMedallas/hudMSG_medalC");
			if(staticMenu.tipoPlay != "quick"){
				PlayerPrefs.SetString("s"+staticMenu.currentStage+"medal"+staticMenu.currentCancion,"C");
			}else{
				PlayerPrefs.SetString("q"+staticMenu.currentStage+"medal","C");
			}
		}else if((staticVars.acurracy * 100) > 0){
			transform.Find("hudLetra").transform.renderer.enabled = true;	
			transform.Find("hudLetra").transform.renderer.material.mainTexture = (Texture)Resources.Load("texturasMedallas/hudMSG_medalD");
			if(staticMenu.tipoPlay != "quick"){
				PlayerPrefs.SetString("s"+staticMenu.currentStage+"medal"+staticMenu.currentCancion,"D");
			}else{
				PlayerPrefs.SetString("q"+staticMenu.currentStage+"medal","D");
			}
		}
		tocaSonidoMedalla();
	}
	
	/// fin funciones hud resultado
	
	void Start ()
	{
		// Every song setup, first or later, goes through inicializar.
		inicializar ();
	}
	
	/// <summary>
	/// Puts every lane back to its idle look: unpressed base, no star-power bases, lane light off,
	/// and the saved lane colour on each strip light. The hit indicator shows the neutral botonNada
	/// sprite.
	/// </summary>
	private void seteaBotonesColor ()
	{
		for(int i = 1; i <= 5;i++){
			GameObject.Find ("Nota "+i).transform.Find("NotaBase"+i+"off").renderer.enabled = true;
			GameObject.Find ("Nota "+i).transform.Find("NotaBase"+i+"on").renderer.enabled = false;
			GameObject.Find ("Nota "+i).transform.Find("NotaBase"+i+"Xon").renderer.enabled = false;
			GameObject.Find ("Nota "+i).transform.Find("NotaBase"+i+"Xoff").renderer.enabled = false;
			GameObject.Find ("Nota "+i).transform.Find("Luz").GetComponent<Light>().enabled = false;
			
			for(int j = 1; j <= 3;j++){
				// brillo2, brillo4 and brillo6 are the glows that carry LuzD lights, matched to
				// franjaBase1..3.
				GameObject.Find ("Nota "+i).transform.Find("franjaBase"+j).transform.Find ("Luz").GetComponent<Light>().color = lucesArray[i-1];
				GameObject.Find ("Nota "+i).transform.Find("brillo"+j*2).transform.Find ("LuzD").GetComponent<Light>().color = lucesArray[i-1];
			}
		}
		
		for(int i = 1; i <= 3;i++){
			GameObject.Find ("botonGood").transform.Find ("Luz"+i).GetComponent<Light>().enabled = false;
			GameObject.Find ("botonMiss").transform.Find ("Luz"+i).GetComponent<Light>().enabled = false;
		}
		
		GameObject.Find ("botonGood").transform.renderer.enabled = false;
		GameObject.Find ("botonMiss").transform.renderer.enabled = false;
		GameObject.Find ("botonNada").transform.renderer.enabled = true;
	}
	
	
	
	/// <summary>
	/// Starts the song clip and the speaker and band loops together so visuals begin with the audio
	/// clock that drives note positions.
	/// </summary>
	private void reproduceCancion ()
	{
		transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().clip = cancion;
		transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Play ();
	
		
		// Animates the four speaker objects guitarSpeaker00 through guitarSpeaker03.
		for (int i = 0; i < 4; i++)
			transform.Find ("guitarSpeaker0" + i).GetComponent<Animation> ().Play ();
		
		
		
		GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("LoopA1");
		GameObject.Find ("platillos solos3").GetComponent<Animation> ().Play ("LoopA");
		GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("LoopA");
		
		GameObject.Find ("batero sinplatiillos").GetComponent<Animation> ().Play ("LoopA");
		
	}
	
	/// <summary>
	/// Picks the chart for song 1, 2 or 3, then copies the difficulty's timing constants into the
	/// working fields.
	/// </summary>
	private void inicializaCancion ()
	{
		switch (staticVars.numCancion) {
		case 1:
			sonidoS1 = new S1 ();
			cancion = staticVars.canciones [staticVars.numCancion];

			// notasMatrix takes the chart's array before easy, normal or hard runs, so it sees
			// their changes only if they fill that same array object.
			notasMatrix = sonidoS1.notas;
			largoStarArray = sonidoS1.largoStar;
			switch (staticVars.dificultad) {
			case 1:
				sonidoS1.easy ();
				break;
			case 2:
				sonidoS1.normal ();
				break;
			case 3:
				sonidoS1.hard ();
				break;
			}
			break;
		case 2:
			sonidoS2 = new S2 ();
			cancion = staticVars.canciones [staticVars.numCancion];
			notasMatrix = sonidoS2.notas;
			largoStarArray = sonidoS2.largoStar;
			switch (staticVars.dificultad) {
			case 1:
				sonidoS2.easy ();
				break;
			case 2:
				sonidoS2.normal ();
				break;
			case 3:
				sonidoS2.hard ();
				break;
			}
			break;
		case 3:
			sonidoS3 = new S3 ();
			cancion = staticVars.canciones [staticVars.numCancion];
			notasMatrix = sonidoS3.notas;
			largoStarArray = sonidoS3.largoStar;
			switch (staticVars.dificultad) {
			case 1:
				sonidoS3.easy ();
				break;
			case 2:
				sonidoS3.normal ();
				break;
			case 3:
				sonidoS3.hard ();
				break;
			}
			break;
		}

		
		// Difficulty 1 easy, 2 medium, 3 hard; e.g. hard gives delay 0.205, speed 1.7, line offset
		// 0.12 and length factor 1.2.
		switch (staticVars.dificultad) {
		case 1:
			delay = delayEasy;
			speed = speedEasy;
			corrimientoLinea = corrimientoLineaE;
			factorSpeed = factorSpeedE;
			break;
		case 2:
			delay = delayMed;
			speed = speedMed;
			corrimientoLinea = corrimientoLineaM;
			factorSpeed = factorSpeedM;
			break;
		case 3:
			delay = delayHard;
			speed = speedHard;
			corrimientoLinea = corrimientoLineaH;
			factorSpeed = factorSpeedH;
			break;
		}
	}
	
	/// <summary>
	/// Walks rows until the -1 sentinel, counts them into totalNotas, and turns each hit time into
	/// a spawn time.
	/// </summary>
	private void preCreaNotas ()
	{
		int i = 0;
		while (true) {
			
			if (notasMatrix [i, 0] != -1) {
				totalNotas++;
				// spawn = hit − speed + delay + per-song delay; e.g. medium, hit at 10.0 s: 10 − 2
				// + 0.22 = 8.22 s. The note spawns then and reaches posZfin at 10.22 s.
				notasMatrix [i, 0] = notasMatrix [i, 0] - speed + (delay + delayCancion [staticVars.numCancion]);
				
			} else
				break;
			i++;
		}
	}
	
	/// <summary>
	/// Instantiates the head for row i and, for a sustain, its chain of segments; everything starts
	/// hidden and Update enables it.
	/// </summary>
	private void creaNotas (int i)
	{
		//primero posicionamos la nota
		float posX = 0.0f;
		// Lanes outside 1–5 leave posX at 0.
		switch ((int)notasMatrix [i, 1]) {
		case 1:
			posX = posX1;
			break;
		case 2:
			posX = posX2;
			break;
		case 3:
			posX = posX3;
			break;
		case 4:
			posX = posX4;
			break;
		case 5:
			posX = posX5;
			break;
		}
		
		Vector3 pos = new Vector3 (posX, posY, posZ);
		
		// With rockstar on, a note with the same time as the previous row (a chord note) loses its
		// column-4 flag, so it uses the plain prefab.
		if (staticVars.rockstar == true && notasMatrix [i, 4] == 1) {
			if(Mathf.Abs(notasMatrix [i, 0] - notasMatrix [i-1, 0]) <= 0f &&
			   Mathf.Abs(notasMatrix [i, 0] - notasMatrix [i-1, 0]) >= 0f){
				notasMatrix [i, 4] = 0;
			}
		}
		
		// Prefab name is "nota" or "notaT" plus the lane, plus "s" for star notes; e.g. lane 3
		// star without the flag loads "nota3s".
		if (staticVars.rockstar == true && notasMatrix [i, 4] == 1) {
			if (notasMatrix [i, 3] == 0)
				notas [i] = Instantiate (Resources.Load ("notaT" + (int)notasMatrix [i, 1]), pos, Quaternion.identity) as GameObject;
			else
				notas [i] = Instantiate (Resources.Load ("notaT" + (int)notasMatrix [i, 1] + "s"), pos, Quaternion.identity) as GameObject;
		} else {
			if (notasMatrix [i, 3] == 0)
				notas [i] = Instantiate (Resources.Load ("nota" + (int)notasMatrix [i, 1]), pos, Quaternion.identity) as GameObject;
			else
				notas [i] = Instantiate (Resources.Load ("nota" + (int)notasMatrix [i, 1] + "s"), pos, Quaternion.identity) as GameObject;
		}
		
		
		
		
		// Parent and local position are set after Instantiate because the spawn vector is meant as
		// a position relative to Guitarra.
		notas [i].transform.parent = GameObject.Find ("Guitarra").transform;
		notas [i].renderer.enabled = false;
		
		

		notas [i].transform.localPosition = new Vector3 (posX, posY, posZ);
		notas [i].transform.rotation = Quaternion.Euler (180f, 180f, 0f);
		
		//luego comprobamos si es una nota larga
		if (notasMatrix [i, 2] > 0) {
			// Segment 0 sits at the spawn z moved back by corrimientoLinea.
			Vector3 posLinea = new Vector3 (posX, posYlinea, posZ - corrimientoLinea);
			lineas [i, 0] = Instantiate (Resources.Load ("linea" + (int)notasMatrix [i, 1]), posLinea, Quaternion.identity) as GameObject;
			lineas [i, 0].transform.rotation = Quaternion.Euler (270f, 180f, 180f);
			lineas [i, 0].renderer.enabled = false;

			
			lineas [i, 0].transform.parent = GameObject.Find ("Guitarra").transform;
			lineas [i, 0].transform.localPosition = new Vector3 (posX, posYlinea, posZ - corrimientoLinea);
			
			
			float d_x = 0.0f;
			float r_y = 0.0f;
			float d_x2 = 0.0f;
			float r_y2 = 0.0f;
			
			// All three difficulties set the same calibration points.
			switch (staticVars.dificultad) {
			case 1:
				d_x = 1.015715f;
				r_y = 1.0f;
				d_x2 = 4.72f;
				r_y2 = 5.0f;
				break;
			case 2:
				d_x = 1.015715f;
				r_y = 1.0f;
				d_x2 = 4.72f;
				r_y2 = 5.0f;
				break;
			case 3:
				d_x = 1.015715f;
				r_y = 1.0f;
				d_x2 = 4.72f;
				r_y2 = 5.0f;
				break;
			}
			
			// Straight line through (1.015715, 1) and (4.72, 5) maps chart length to segment
			// units; e.g. length 2.0 gives m ≈ 1.0798 and r ≈ 2.063.
			float m = (r_y2 - r_y) / (d_x2 - d_x);
			float r = m * notasMatrix [i, 2] - m * d_x + r_y;
			
			
			
			// On medium the factor is 1, so 2.063 stays 2.063; on hard it would be about 2.475.
			r *= factorSpeed;
			
			int j = 0;
			largoLineaZ = 0.944567f;
			float largoTramo = 0.5f;
			
			

			// Removes whole 0.5 pieces; 2.063 gives j = 4 with 0.063 left, so segments 0 to 4
			// exist.
			while (r > largoTramo) {
				j++;
				r -= largoTramo;
			}
			
			
			
			// Segment k sits k × largoLineaZ further back; segment 0 already exists from above.
			for (int k = 1; k <= j; k++) {
				
				
				posLinea = new Vector3 (posX, posYlinea, (posZ - ((k) * largoLineaZ)) - corrimientoLinea);
				lineas [i, k] = Instantiate (Resources.Load ("linea" + (int)notasMatrix [i, 1]), posLinea, Quaternion.identity) as GameObject;
				lineas [i, k].transform.rotation = Quaternion.Euler (270f, 180f, 180f);
				lineas [i, k].renderer.enabled = false;

				
				lineas [i, k].transform.parent = GameObject.Find ("Guitarra").transform;
				lineas [i, k].transform.localPosition = new Vector3 (posX, posYlinea, posZ - (k * largoLineaZ) - corrimientoLinea);


			}
			// The last segment is scaled to the remainder, e.g. 0.063; with j = 0 segment 0 itself
			// takes the scale.
			lineas [i, j].transform.localScale = new Vector3 (lineas [i, j].transform.localScale.x, r, lineas [i, j].transform.localScale.z);
			
			// Loops elsewhere run k from 0 to numLineas[i] inclusive.
			staticVars.numLineas [i] = j;
			// Null terminator read by the enabling loop in Update; with 50 columns, j can reach at
			// most 48.
			lineas [i, j + 1] = null;
		}
	}

	/// <summary>
	/// Destroys row objeto.index's head and counts it. The shared scan start inicioNotas moves up
	/// one only while at least 25 spawned notes lie beyond it, e.g. 40 spawned and start 10 gives
	/// 30, so it becomes 11.
	/// </summary>
	public void matarNota (objetos objeto)
	{
		if (staticVars.totalNotas - staticVars.inicioNotas >= 25) {
			staticVars.inicioNotas++;
		}

		Destroy (notas [objeto.index]);
		notasMuertas++;


	}
	
	/// <summary>
	/// Destroys a single segment; the head is handled separately by matarNota.
	/// </summary>
	public void matarLinea (objetos objeto)
	{
		Destroy (lineas [objeto.index, objeto.index2]);
	}

	
	/// <summary>
	/// Drops a sustain: every remaining segment gets the dropped frame, lane colour (or row 6 in
	/// star power), and the lower posYlineaDespues height.
	/// </summary>
	private void notaLargaMiss (int index, bool soltada)
	{
		if (notasMatrix [index, 2] > 0) {
			staticVars.notaLargaPerdida [index] = true;
			// Walks up to numLineas inclusive and skips segments already destroyed.
			for (int i=0; i<=staticVars.numLineas[index]; i++) {
				if (lineas [index, i] != null) {
					int indexTextura = (int)notasMatrix [index, 1];

					if (starPower) {
						indexTextura = 6;
					}
					// Frame 58 is the dropped-sustain texture. The note is marked lost above, so
					// `calculaPosZLinea` no longer advances its index.
					staticVars.indexTextura [index] = 58;
					lineas [index, i].renderer.material.mainTexture = staticVars.texturasLineas [indexTextura, staticVars.indexTextura [index]];
					// Keeps x and z and changes only the height; later movement in
					// calculaPosZLinea also keeps y.
					lineas [index, i].transform.localPosition = new Vector3 (lineas [index, i].transform.localPosition.x, posYlineaDespues, lineas [index, i].transform.localPosition.z);
				}
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Handles a missed note. If the current star phrase has not been stripped yet, it strips it so
	/// the phrase can no longer be earned. It then always applies the combo and energy penalty
	/// through missCombo.
	/// </summary>
	private void miss (int index)
	{
		// Equal indices mean calculaPosZ has seen a new phrase start that no miss has stripped
		// yet.
		if (indexStarPower == indexStarPower2) {
			int j;
			int primerJ = 0;
			// Searches backward from the newest spawned row for the latest row where a star note
			// follows a non-star row; row 0 is never tested as a start.
			for (j = staticVars.totalNotas-1; j > 0; j--) {
				if (notasMatrix [j, 3] == 1 && notasMatrix [j-1, 3] == 0) {
					primerJ = j;
					indexStarPower2++;
					break;
				}
			}
		
			// Phrase length comes from the phrase counter, e.g. a phrase starting at row 120 with
			// length 6 affects rows 120 to 125.
			int largoStar = (int)largoStarArray [indexStarPower];
			// primerJ stays 0 when no phrase start is found, and nothing is stripped.
			if (primerJ != 0) {
				for (j = 1; j <= largoStar; j++) {
					if (notasMatrix [primerJ, 3] == 1) {
						notasMatrix [primerJ, 3] = 0;
						if (notas [primerJ] != null) {
							// Visibility and position of the old object are copied onto the
							// replacement, so the note keeps moving where it was.
							bool visible = notas [primerJ].renderer.enabled;
							int numNota = (int)notasMatrix [primerJ, 1];
							Vector3 posM = new Vector3 (notas [primerJ].transform.localPosition.x, notas [primerJ].transform.localPosition.y, notas [primerJ].transform.localPosition.z);
							Destroy (notas [primerJ]);

							// In star power the replacement is the star-power prefab, and cambiada
							// is set so compruebaStarPowerNotas restores the lane prefab when star
							// power ends.
							if (staticVars.rockstar == true && notasMatrix [primerJ, 4] == 1) {
								if (starPower == false)
									notas [primerJ] = Instantiate (Resources.Load ("notaT" + numNota),posM, Quaternion.identity) as GameObject;
								else{
									notas [primerJ] = Instantiate (Resources.Load ("notaTS"),posM, Quaternion.identity) as GameObject;
									staticVars.cambiada[primerJ] = true;
								}
							} else if (starPower == false)
								notas [primerJ] = Instantiate (Resources.Load ("nota" + numNota), posM, Quaternion.identity) as GameObject;
							else{
								notas [primerJ] = Instantiate (Resources.Load ("notaS"), posM, Quaternion.identity) as GameObject;
								staticVars.cambiada[primerJ] = true;
							}

							notas [primerJ].renderer.enabled = visible;
							notas [primerJ].transform.parent = GameObject.Find ("Guitarra").transform;
							notas [primerJ].transform.localPosition = posM;
							notas [primerJ].transform.rotation = Quaternion.Euler (180f, 180f, 0f);
						}
					}

						// Advances for every phrase slot, including rows whose flag was already
						// clear.
						primerJ++;


				}
			}
		}
		// Penalty applies to every miss, star phrase or not.
		missCombo ();
		
	}
	
	/// <summary>
	/// Builds an iTween fade hash whose delay is a line through (12.5, 0) and (16.3, 0.7) on the
	/// object's world z, plus 0.5 s on easy or 0.25 s on medium.
	/// </summary>
	private void calculaAlpha (int i, GameObject mc, string nombre)
	{
		Hashtable hashBrillo = new Hashtable ();
		hashBrillo.Add ("name", nombre + i);
		hashBrillo.Add ("time", 0.6f);
		hashBrillo.Add ("alpha", 1f);
		hashBrillo.Add ("easetype", "linear");

		// e.g. world z 14.4: slope 0.7/3.8 ≈ 0.184, giving a 0.35 s delay, or 0.85 s on easy.
		float d_x2 = 12.5f;
		float r_y2 = 0.0f;
		float d_x3 = 16.3f;
		float r_y3 = 0.7f;
		
		float m = (r_y3 - r_y2) / (d_x3 - d_x2);
		float r = m * mc.transform.position.z - m * d_x2 + r_y2;
		switch (staticVars.dificultad) {
		case 1:
			r += 0.5f;
			break;
		case 2:
			r += 0.25f;
			break;
		}
		
		hashBrillo.Add ("delay", r);
			
	}
	
	/// <summary>
	/// Ends star power: halves the doubled combo, restores lane colours and bases, clears the
	/// staticVars flags, and returns the santafbx model to its A loops.
	/// </summary>
	private void terminaStarPower ()
	{
		starPower = false;
		contadorStarPower = 0;

		staticVars.terminarStarPower = true;
		staticVars.starReadyMostrado = false;
		staticVars.apareceStarReady = false;
		// Undoes the doubling from activation: 2→1, 4→2, 6→3, 8→4; other values stay as they are.
		switch (staticVars.combo) {
		case 2:
			staticVars.combo = 1;
			break;
		case 4:
			staticVars.combo = 2;
			break;
		case 6:
			staticVars.combo = 3;
			break;
		case 8:
			staticVars.combo = 4;
			break;
		}
		// Combo texture columns: values up to 4 map directly, 6 uses column 5 and 8 uses column 6.
		if (staticVars.combo <= 4) {
			transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, staticVars.combo];	
		} else if (staticVars.combo == 6) {
			transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 5];
		} else if (staticVars.combo == 8) {
			transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 6];
		}

		// Lanes pressed during star power, shown by Xon, switch to the normal pressed base; the
		// others go back to off.
		for (int i = 1; i <= 5; i++) {
			GameObject.Find ("Nota " + i).transform.Find("Luz").GetComponent<Light> ().color = lucesArray[i-1];
			if(GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xon").renderer.enabled){
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xon").renderer.enabled = false;
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xoff").renderer.enabled = false;
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"on").renderer.enabled = true;
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"off").renderer.enabled = false;
			}else{
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xoff").renderer.enabled = false;
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xon").renderer.enabled = false;
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"on").renderer.enabled = false;
				GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"off").renderer.enabled = true;
			}
			
			for (int j = 1; j <= 3; j++) {
				GameObject.Find ("Nota "+i).transform.Find("franjaBase"+j).transform.Find ("Luz").GetComponent<Light>().color = lucesArray[i-1];
				GameObject.Find ("Nota "+i).transform.Find("brillo"+j*2).transform.Find ("LuzD").GetComponent<Light>().color = lucesArray[i-1];
			}
		}
		
		staticVars.enStarPower = false;
		GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("DtoA");
		GameObject.Find ("particulasSanta").GetComponent<ParticleRenderer> ().enabled = false;
		// With the label back at LoopA, cambiaLabelsMusicos resumes the random A loops after the
		// DtoA clip ends.
		labelSanta = "LoopA";
		print ("termino el starPower");
	}
	
	/// <summary>
	/// Clears empezarJuego first so Update stops moving notes before the win sequence starts.
	/// </summary>
	private void cancionTerminada ()
	{
		empezarJuego = false;
		finCancion (true);
	}
	
	
	/// <summary>
	/// Reached when the camera tween from mueveCamara completes: stops all song activity, resets
	/// shared state, shows the loading view, then loads the next scene after a short wait.
	/// </summary>
	public void volverMenu ()
	{
		staticMenu.currentCancion = 1;
		for (int i = 0; i < 4; i++) {
			transform.Find ("guitarSpeaker0" + i).GetComponent<Animation> ().Stop ();
		}
		transform.Find ("starReady").renderer.material.mainTexture = staticVars.texturasStarReady [1, 1];
		indexTexturaStarReady = 1;
		staticVars.apareceStarReady = false;
		transform.Find ("starReadyPanel").renderer.enabled = false;
		seteaBotonesColor ();
		
		// Marks the song as ended so any Update before the scene change skips gameplay.
		staticVars.finCancion = 1;
		if (starPower) {
			terminaStarPower();
		}
		
		// The next visit starts at song 1 with no retries, so inicializar will wait at the start
		// pose for empezarStage.
		staticVars.cicloCancion = 1;
		staticVars.reintentos = 0;
		staticVars.inicializar ();
		
		
		
		
		transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Stop ();
		mataNotas ();
		
		
		// Stages 1, 2 and 5 have a Particle System that is switched off before leaving.
		switch (staticMenu.currentStage) {
		case 1:
		case 2:
		case 5:
			GameObject.Find ("Particle System").GetComponent<ParticleEmitter> ().enabled = false;
			GameObject.Find ("Particle System").GetComponent<ParticleRenderer> ().enabled = false;
			break;
		}
		
		// Loading tips rotate 1, 2, 3, 1…
		staticMenu.tip++;
		if (staticMenu.tip > 3) {
			staticMenu.tip = 1;
		}
		GameObject.Find ("Loading").GetComponent<controlaTip> ().setear ();

		GameObject.Find ("CamaraLoading").transform.camera.enabled = true;
		// Story play returns to the world map; quick play returns to its own menu.
		if(staticMenu.tipoPlay != "quick"){
			staticMenu.ir = "worldmap";
		}
		else{
			staticMenu.ir = "quickPlay";
		}
		// Loading is delayed through a coroutine so the loading camera and tip are shown first.
		StartCoroutine (startMenu ());
	}
	
	/// <summary>
	/// Waits 1.5 s, then loads Ending if stage 5 was just played with maxStage at 6 (finishing
	/// stage 5 as the newest stage raises it there); otherwise it loads mainMenu.
	/// </summary>
	private IEnumerator startMenu ()
	{
		yield return new WaitForSeconds (1.5f);

		if(staticMenu.currentStage == 5 && staticMenu.maxStage == 6){
			staticMenu.ir = "normal";
			Application.LoadLevel("Ending");
		}else{
			Application.LoadLevel ("mainMenu");
		}
	}
	
	/// <summary>
	/// Moves the camera forward over 1.5 s, calls volverMenu when done, and saves the score right
	/// away.
	/// </summary>
	private void mueveCamara ()
	{
		Hashtable hash = new Hashtable ();
		hash.Clear ();
		hash.Add ("position", new Vector3 (GameObject.Find ("Main Camera").transform.localPosition.x, 0.5711662f, -2.148935f));
		hash.Add ("delay", 0.05f);
		hash.Add ("oncomplete", "volverMenu");
		hash.Add ("oncompletetarget", GameObject.Find ("Guitarra"));
		hash.Add ("time", 1.5f);
		hash.Add ("name", "tweenCamara");
		hash.Add ("easetype", "easeInOutSine");
		iTween.MoveTo (GameObject.Find ("Main Camera"), hash);

		if(staticMenu.tipoPlay != "quick"){
			// Saves the running score per stage. Outside the demo, completing the newest unlocked
			// stage in story play also raises and saves `maxStage`.
			PlayerPrefs.SetFloat ("s" + staticMenu.currentStage + "score", staticVars.score);
		}else{
			PlayerPrefs.SetFloat ("q" + staticMenu.currentStage + "score", staticVars.score);
		}
		

		if (staticMenu.isDemo == false) {
			if (staticMenu.tipoPlay != "quick" && staticMenu.currentStage == staticMenu.maxStage) {
				staticMenu.maxStage++;
				PlayerPrefs.SetInt ("maxStage", staticMenu.maxStage);
			}
		}
  		
	}
	
	/// <summary>
	/// Per frame, once a band member's current clip has stopped, picks the next clip from its
	/// label.
	/// </summary>
	private void cambiaLabelsMusicos ()
	{
		// Random.Range(1,3) on integers yields 1 or 2, e.g. LoopA picks "LoopA1" or "LoopA2";
		// "Win" and "Lose" have no case, so after the end clip the model is not restarted here.
		if (!GameObject.Find ("santafbx").GetComponent<Animation> ().isPlaying) {
			int rand = 0;
			switch (labelSanta) {
			case "LoopD":
				GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("LoopD");
				break;
			case "LoopA":
				rand = UnityEngine.Random.Range(1,3);
				GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("LoopA"+rand);
				break;
			case "LoopB":
				rand = UnityEngine.Random.Range(1,3);
				GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("LoopB"+rand);
				break;
			case "LoopC":
				GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("LoopC");
				break;
			}
		}

		// Win or Lose plays once; the label then becomes finWin or finLose so the clip does not
		// loop.
		if (!GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().isPlaying) {
			int rand = 0;
			switch (labelBajista) {
			case "Win":
				GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("Win");
				labelBajista = "finWin";
				break;
			case "Lose":
				GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("Lose");
				labelBajista = "finLose";
				break;
			}		
		}
		
		// This object reads labelBatero but never changes it; once the drummer below rewrites the
		// label, this one stops matching.
		if (!GameObject.Find ("platillos solos3").GetComponent<Animation> ().isPlaying) {
			int rand = 0;
			switch (labelBatero) {
			case "Win":
				GameObject.Find ("platillos solos3").GetComponent<Animation> ().Play ("Win");
				break;
			case "Lose":
				GameObject.Find ("platillos solos3").GetComponent<Animation> ().Play ("Lose");
				break;
			}
		}
		
		
		if (!GameObject.Find ("batero sinplatiillos").GetComponent<Animation> ().isPlaying) {
			int rand = 0;
			switch (labelBatero) {
			case "Win":
				GameObject.Find ("batero sinplatiillos").GetComponent<Animation> ().Play ("Win");
				labelBatero = "finWin";
				break;
			case "Lose":
				GameObject.Find ("batero sinplatiillos").GetComponent<Animation> ().Play ("Lose");
				labelBatero = "finLose";
				break;
			}		
		}
		

	}



	/// <summary>
	/// Timed state changes while the song runs. santafbx changes about every 6 s and RENOBAJISTA
	/// about every 7 s, counted with smoothDeltaTime.
	/// </summary>
	private void compruebaLabelsMusicos ()
	{

		// Uses <=, so the change fires on the first frame after the counter exceeds the limit,
		// then the counter restarts from 0.
		if (contadorSantaAnim <= tiempoCambioSantaAnim) {
			contadorSantaAnim += Time.smoothDeltaTime;
		} else {
			contadorSantaAnim = 0f;
			int rand = 0;
			// Both random outcomes choose the same transition, so the cycle is fixed: LoopA, AtoB,
			// LoopB, BtoC, LoopC, CtoA, LoopA. LoopD (star power) and the end labels are left
			// alone.
			switch (labelSanta) {
			case "LoopA":
				rand = UnityEngine.Random.Range(1,3);
				switch(rand){
				case 1:
					labelSanta = "LoopB";
					GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("AtoB");
					break;
				case 2:
					labelSanta = "LoopB";
					GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("AtoB");
					break;
				}
				break;
			case "LoopB":
				rand = UnityEngine.Random.Range(1,3);
				switch(rand){
				case 1:
					labelSanta = "LoopC";
					GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("BtoC");
					break;
				case 2:
					labelSanta = "LoopC";
					GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("BtoC");
					break;
				}
				break;
			case "LoopC":
				rand = UnityEngine.Random.Range(1,3);
				switch(rand){
				case 1:
					labelSanta = "LoopA";
					GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("CtoA");
					break;
				case 2:
					labelSanta = "LoopA";
					GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("CtoA");
					break;
				}

				break;
			}
		}
		
		// Alternates LoopA and LoopB only while the label is one of them, so Win and Lose are
		// never overwritten.
		if (contadorBajistaAnim <= tiempoCambioBajistaAnim) {
			contadorBajistaAnim += Time.smoothDeltaTime;
		} else {
			contadorBajistaAnim = 0f;
			switch (labelBajista) {
			case "LoopA":
				GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("LoopB");
				labelBajista = "LoopB";
				break;
			case "LoopB":
				GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("LoopA");
				labelBajista = "LoopA";
				break;
			}
		}
	}
	
	/// <summary>
	/// Clip name is "sonidos/" + tipo + "combo", e.g. "sonidos/50combo".
	/// </summary>
	private void tocaSonidoCombo (string tipo)
	{
		GameObject.Find ("sMensajesPanel").GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load ("sonidos/" + tipo + "combo");
		GameObject.Find ("sMensajesPanel").GetComponent<AudioSource> ().Play ();
	}
	
	/// <summary>
	/// Shows a streak banner when the streak is 25–26, 50–51, 100–101, 150–151, 200–201 or 250–251;
	/// other values show nothing.
	/// </summary>
	private void compruebaComboMensaje ()
	{
		// Each milestone accepts two values, e.g. both 25 and 26 trigger the 25 banner.
		if (staticVars.streak >= 25 && staticVars.streak <= 26) {
			tocaSonidoCombo ("25");
			GameObject.Find ("sMensajesPanel").renderer.enabled = true;
			GameObject.Find ("sMensajesAlpha").renderer.enabled = true;
			staticVars.comboMensajeVisto = true;
			GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("animacionFranjaPanelEnter");
			GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha");
			GameObject.Find ("sMensajesAlpha").renderer.material.mainTexture = (Texture)Resources.Load ("Texturas/combos/combo25");
			// comboMensajeVisto stays true until sacaMensajes runs 2.5 s later, which blocks
			// Update from checking again meanwhile.
			Invoke ("sacaMensajes", 2.5f);
		} else if (staticVars.streak >= 50 && staticVars.streak <= 51) {
			tocaSonidoCombo ("50");
			GameObject.Find ("sMensajesPanel").renderer.enabled = true;
			GameObject.Find ("sMensajesAlpha").renderer.enabled = true;
			staticVars.comboMensajeVisto = true;
			GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("animacionFranjaPanelEnter");
			GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha");
			GameObject.Find ("sMensajesAlpha").renderer.material.mainTexture = (Texture)Resources.Load ("Texturas/combos/combo50");
			Invoke ("sacaMensajes", 2.5f);
		} else if (staticVars.streak >= 100 && staticVars.streak <= 101) {
			tocaSonidoCombo ("100");
			GameObject.Find ("sMensajesPanel").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("sMensajesPanel").renderer.enabled = true;
			GameObject.Find ("sMensajesAlpha").renderer.enabled = true;
			staticVars.comboMensajeVisto = true;
			GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("animacionFranjaPanelEnter");
			GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha");
			GameObject.Find ("sMensajesAlpha").renderer.material.mainTexture = (Texture)Resources.Load ("Texturas/combos/combo100");
			Invoke ("sacaMensajes", 2.5f);
		} else if (staticVars.streak >= 150 && staticVars.streak <= 151) {
			tocaSonidoCombo ("150");
			GameObject.Find ("sMensajesPanel").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("sMensajesPanel").renderer.enabled = true;
			GameObject.Find ("sMensajesAlpha").renderer.enabled = true;
			staticVars.comboMensajeVisto = true;
			GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("animacionFranjaPanelEnter");
			GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha");
			GameObject.Find ("sMensajesAlpha").renderer.material.mainTexture = (Texture)Resources.Load ("Texturas/combos/combo150");
			Invoke ("sacaMensajes", 2.5f);
		} else if (staticVars.streak >= 200 && staticVars.streak <= 201) {
			tocaSonidoCombo ("200");
			GameObject.Find ("sMensajesPanel").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("sMensajesPanel").renderer.enabled = true;
			GameObject.Find ("sMensajesAlpha").renderer.enabled = true;
			staticVars.comboMensajeVisto = true;
			GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("animacionFranjaPanelEnter");
			GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha");
			GameObject.Find ("sMensajesAlpha").renderer.material.mainTexture = (Texture)Resources.Load ("Texturas/combos/combo200");
			Invoke ("sacaMensajes", 2.5f);
		} else if (staticVars.streak >= 250 && staticVars.streak <= 251) {
			tocaSonidoCombo ("250");
			GameObject.Find ("sMensajesPanel").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("sMensajesPanel").renderer.enabled = true;
			GameObject.Find ("sMensajesAlpha").renderer.enabled = true;
			staticVars.comboMensajeVisto = true;
			GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("animacionFranjaPanelEnter");
			GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha");
			GameObject.Find ("sMensajesAlpha").renderer.material.mainTexture = (Texture)Resources.Load ("Texturas/combos/combo250");
			Invoke ("sacaMensajes", 2.5f);
		}
	}
	
	/// <summary>
	/// Starts the exit animations and hides the renderers 1.2 s later in apagaMensajes, so the fade
	/// completes before they vanish.
	/// </summary>
	private void sacaMensajes ()
	{
		staticVars.comboMensajeVisto = false;
		GameObject.Find ("sMensajesPanel").GetComponent<Animation> ().Play ("AnimacionFranjaPanelSale");
		GameObject.Find ("sMensajesAlpha").GetComponent<Animation> ().Play ("animPanelAlpha2");
		Invoke ("apagaMensajes", 1.2f);
	}
	
	private void apagaMensajes ()
	{
		GameObject.Find ("sMensajesPanel").renderer.enabled = false;
		GameObject.Find ("sMensajesAlpha").renderer.enabled = false;
	}
	
	/// <summary>
	/// Per-frame driver. Visual state runs every frame; note spawning, movement, star power and the
	/// end-of-song check run only while not paused and after the song has started.
	/// </summary>
	void Update ()
	{
		// Runs even while paused or after the song ends, so end-of-song Win/Lose clips play out.
		cambiaLabelsMusicos ();
		
		// Checks the streak once each time comboMensajeMostrar is cleared, as missCombo does, and
		// only while the song plays and no banner is up.
		if (staticVars.comboMensajeMostrar == false && staticVars.comboMensajeVisto == false
			&& transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().isPlaying
			&& staticVars.pauseGame == false) {
			staticVars.comboMensajeMostrar = true;
			compruebaComboMensaje ();
		}
		
		//codigo starpower
		if (bonusEnergia) {
			// Steps the refill animation one frame per Update; on frame 4 it adds 8 energy, capped
			// at 28, e.g. 22 becomes 28. The animation ends after frame 21.
			indexTexturaEnergiaFill++;
			transform.Find ("energiaRefil").renderer.material.mainTexture = staticVars.texturasEnergyRefill [1, indexTexturaEnergiaFill];
			if(indexTexturaEnergiaFill == 4){
				staticVars.energia += 8;
				if(staticVars.energia > 28){
					staticVars.energia = 28;
				}
				transform.Find ("energia").renderer.material.mainTexture = staticVars.texturasEnergia [1, staticVars.energia];
			}
			
			if(indexTexturaEnergiaFill >= 21){
				indexTexturaEnergiaFill = 1;
				bonusEnergia = false;
			}
		}

		// Shows the star-ready panel once per full meter, after 3.5 s of song time: sound and
		// panel on the first frame, then frames stepped up to 72.
		if (staticVars.apareceStarReady == false
			&& staticVars.aumentaPelota == 9
			&& staticVars.starReadyMostrado == false
		    && empezarJuego
			&& staticVars.pauseGame == false
			&& staticVars.finCancion == 0 
			&& transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time > 3.5f) {
			
			// Only the first frame (index 1) enables the panel and plays the sound.
			if(indexTexturaStarReady == 1
				   && transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().isPlaying
				& staticVars.pauseGame == false
				& staticVars.finCancion == 0 
				& transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time > 3.5f)
			{
				transform.Find ("starReadyPanel").renderer.enabled = true;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().clip = staticVars.starReadyS;
				transform.Find ("starReadyPanel").GetComponent<AudioSource>().Play();
			}
			
			indexTexturaStarReady++;
			
			transform.Find ("starReady").renderer.material.mainTexture = staticVars.texturasStarReady [1, indexTexturaStarReady];
			// Frame 72 ends the effect and sets both flags, so it does not repeat until seteaLuces
			// or terminaStarPower clears them.
			if(indexTexturaStarReady >= 72){
				transform.Find ("starReadyPanel").renderer.enabled = false;
				indexTexturaStarReady = 1;
				staticVars.apareceStarReady = true;
				staticVars.starReadyMostrado = true;
			}
		}
		
		// Runs the tally from hudMuestraScore until sacaHud; it is outside the pause check.
		if (scoreEnPantalla) {
			calculaScore();
		}
			
		// Gameplay runs only when not paused; because ponePause sets pauseGame, a paused
		// AudioSource that reports not playing is never taken for the end of the song.
		if (staticVars.pauseGame == false && empezarJuego) {
			// The row at notasMuertas is the sentinel once as many heads were destroyed as the
			// chart has rows.
			if (notasMatrix [notasMuertas, 0] == -1) {
				staticVars.alFinal = true;
			}

			compruebaLabelsMusicos ();
			
			// When the song audio stops and the song is still open (finCancion 0), the stage ends
			// as passed: star power is closed, finCancion becomes 2, and cancionTerminada runs.
			if (transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().isPlaying == false) {
				notasMuertas = totalNotas;
				// preCreaNotas stopped counting at the sentinel, so this row test holds whenever
				// the chart loaded.
				if (notasMatrix [totalNotas, 0] == -1 && staticVars.finCancion == 0) {
					if (notasMatrix [notasMuertas, 2] > 0) {
						int k;
						int lineasDestruidas = 0;
						// Counts leading destroyed segments of that row and finishes only when the
						// count equals numLineas.
						for (k = 0; k <= staticVars.numLineas[notasMuertas]; k++) {
							if (lineas [notasMuertas, k] != null) {
								break;
							}
							lineasDestruidas++;

						}
						if (lineasDestruidas == staticVars.numLineas[notasMuertas]) {
							if (starPower) {
								terminaStarPower ();
							}
							staticVars.finCancion = 2;
							cancionTerminada ();
							
						}
					} else {
						if (starPower) {
							terminaStarPower ();
						}
						staticVars.finCancion = 2;
						cancionTerminada ();
					}
					
				}
			} else if (staticVars.finCancion != 1) {
				// Hit/miss indicator: lit at frame -1 or 1, stepped to 16, then back to 1. It
				// turns off only once the lane press flag enPress is clear, so holding keeps
				// relighting it every 15 frames.
				if (staticVars.apareceGoodMiss) {

					if (staticVars.indexGoodOrMissTextura == -1) {
						if (staticVars.goodOrMiss == 1) {
							seteaGoodMiss (true);
						} else {
							seteaGoodMiss (false);
						}
					} else if (staticVars.indexGoodOrMissTextura == 1) {
						if (staticVars.goodOrMiss == 1) {
							seteaGoodMiss (true);
						} else {
							seteaGoodMiss (false);
						}
					}
					staticVars.indexGoodOrMissTextura ++;
					if (staticVars.indexGoodOrMissTextura >= 16) {
						staticVars.indexGoodOrMissTextura = 1;
						if (!staticVars.enPress) {
							staticVars.apareceGoodMiss = false;
							restauraGoodMiss ();
						}
					}

				}

				// Neck texture scroll: offset = (4.37 / speed) × song time × texture scale,
				// keeping only the fraction.
				float y = GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTextureOffset.y;
				
				float d_x = 0.0f;
				float r_y = 0.0f;
				float d_x2 = speed;
				float r_y2 = 4.37f;
				// e.g. medium (speed 2) at 10 s with scale 1: slope 2.185, r = 21.85, offset 0.85.
				float m = (r_y2 - r_y) / (d_x2 - d_x);
				float r = m * transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time - m * d_x + r_y;
				
				GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTextureScale = new Vector2 (1, staticVars.guitarTextureScale);
				GameObject.Find ("Guitarra").transform.Find ("guitarNeckExtra").renderer.material.mainTextureScale = new Vector2 (1, staticVars.guitarTextureScale);
				
				r *= GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTextureScale.y;
				
				
				// Song time is not negative, so the fraction stays in [0, 1).
				y = r % 1;
				
				if (y > 1) {
					y = 0.0f;
				}
				GameObject.Find ("Guitarra").transform.Find ("guitarNeck").renderer.material.mainTextureOffset = new Vector2 (0f, y);
				GameObject.Find ("Guitarra").transform.Find ("guitarNeckExtra").renderer.material.mainTextureOffset = new Vector2 (0f, y);

				// Stops the drain below from running in the same frame as an activation.
				bool starPowerActivado = false;
				
				// Activation needs star power off, a full meter, the keyboard or gamepad key this
				// frame, and starPowerReady.
				if (starPower == false && staticVars.aumentaPelota >= 9) {
					if (Input.GetKeyDown (staticVars.starPowerKey) || staticMenu.getjoyDown (staticVars.starPowerKeyG)) {
						if (staticVars.starPowerReady == true) {
							print ("aprete Star Power");
							GameObject.Find ("scoreCombo").audio.Play ();
							staticVars.enStarPower = true;
							GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("AtoD");
							labelSanta = "LoopD";
							GameObject.Find ("particulasSanta").GetComponent<ParticleRenderer> ().enabled = true;
							transform.Find ("starReady").renderer.material.mainTexture = staticVars.texturasStarReady [1, 72];
							transform.Find ("starReadyPanel").renderer.enabled = false;
							starPower = true;
							staticVars.starPowerReady = false;
							staticVars.quitaStarPower = true;
							// Meter empties at once in the data, while the lights are switched off
							// gradually by the drain, which starts from aumentaPelotaAux 10.
							staticVars.aumentaPelota = 0;
							staticVars.starReadyMostrado = false;
							aumentaPelotaAux = 10;
							
							// Doubles the multiplier 1→2, 2→4, 3→6, 4→8; terminaStarPower undoes
							// it.
							switch (staticVars.combo) {
							case 1:
								staticVars.combo = 2;
								break;
							case 2:
								staticVars.combo = 4;
								break;
							case 3:
								staticVars.combo = 6;
								break;
							case 4:
								staticVars.combo = 8;
								break;
							}
							if (staticVars.combo <= 4) {
								transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, staticVars.combo];	
							} else if (staticVars.combo == 6) {
								transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 5];
							} else if (staticVars.combo == 8) {
								transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 6];
							}

							for (int i = 1; i <= 5; i++) {
								// All lane and strip lights take one fixed star-power colour;
								// lucesArray keeps the originals.
								GameObject.Find ("Nota " + i).transform.Find("Luz").GetComponent<Light> ().color = new Color((0/256f),(171/256f),(256/256f));
								// Pressed lanes switch to the Xon base and unpressed ones to Xoff,
								// so the press state carries over.
								if(GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"on").renderer.enabled){
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xon").renderer.enabled = true;
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xoff").renderer.enabled = false;
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"on").renderer.enabled = false;
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"off").renderer.enabled = false;
								}else{
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xoff").renderer.enabled = true;
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"Xon").renderer.enabled = false;
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"on").renderer.enabled = false;
									GameObject.Find ("Nota "+i).transform.Find ("NotaBase"+i+"off").renderer.enabled = false;
								}
								
								for (int j = 1; j <= 3; j++) {
									GameObject.Find ("Nota "+i).transform.Find("franjaBase"+j).transform.Find ("Luz").GetComponent<Light>().color = new Color((0/256f),(171/256f),(256/256f));
									GameObject.Find ("Nota "+i).transform.Find("brillo"+j*2).transform.Find ("LuzD").GetComponent<Light>().color = new Color((0/256f),(171/256f),(256/256f));
								}
							}
							starPowerActivado = true;
						}
					}
				}
				
				// Drain: one light pair goes off every four frames, stepping quitaStarPower2 and
				// quitaStarPower3 as a small cycle. Frame 1 lowers the counter and turns off
				// P{n}2, frames 2 and 4 only toggle, frame 3 turns off P{n}1. From 10 the pairs go
				// off from P9 down to P1.
				if (staticVars.quitaStarPower && !starPowerActivado) {
					
					// This side handles the first two frames of each cycle.
					if (!staticVars.quitaStarPower2) {
						
						if (!staticVars.quitaStarPower3) {
							staticVars.quitaStarPower2 = true;
							aumentaPelotaAux--;
							print ("el aumento de la pelota rq " + aumentaPelotaAux);
							transform.Find ("_starpower").transform.Find ("P" + aumentaPelotaAux + "2").GetComponent<Animation> ().Stop ();
							if (aumentaPelotaAux > staticVars.aumentaPelota) {
								transform.Find ("_starpower").transform.Find ("P" + aumentaPelotaAux + "2").GetComponent<Light> ().enabled = false;
							}
						} else {
							staticVars.quitaStarPower3 = false;
						}
					} else {
						// Lights at positions the player has already refilled (aumentaPelota at or
						// above the counter) are kept on.
						if (staticVars.quitaStarPower3) {
							staticVars.quitaStarPower2 = false;
							if (aumentaPelotaAux > staticVars.aumentaPelota) {
								transform.Find ("_starpower").transform.Find ("P" + aumentaPelotaAux + "1").GetComponent<Light> ().enabled = false;
							}
							// The drain stops after pair 1 is handled.
							if (aumentaPelotaAux == 1) {
								aumentaPelotaAux = 0;
								staticVars.quitaStarPower = false;
							}
						} else {
							
							staticVars.quitaStarPower3 = true;
						}
					}
				}
				
				// Ends star power after 15 s of smoothed frame time; pausing stops the count
				// because this block is skipped.
				if (starPower) {
					contadorStarPower += Time.smoothDeltaTime;
					if (contadorStarPower > tiempoStarPower) {
						terminaStarPower ();
					}
				}

				// Spawns every row whose spawn time has passed, scanning from inicioNotas; it
				// stops at the sentinel or at the first row not yet due, so rows are expected in
				// time order.
				for (int i = staticVars.inicioNotas; i < staticVars.inicioNotas+600; i++) {
					
					if (notasMatrix [i, 0] != -1) {

						// A row spawns only once: not hit, no live object, and not already counted
						// as lost.
						if (staticVars.colision [i] == 0 && notas [i] == null && staticVars.perdida [i] == false
						    && notasMatrix [i, 0] <= transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time) {
							creaNotas (i);
							staticVars.totalNotas++;
							notas [i].renderer.enabled = true;
							
							// seVe is cleared so calculaPosZ can detect when this note first
							// becomes visible.
							staticVars.seVe [i] = false;
							
							
							
							
							//largas comprueba que sea nota larga, y abajo lo prende
							if (notasMatrix [i, 2] > 0) {

								for (int k=0; lineas[i,k]!=null; k++) {

									// Segments are enabled until the null terminator, starting at
									// frame 1 with the lane's texture row, or row 6 in star power.
									int indexTextura = (int)notasMatrix [i, 1];
									if (starPower) {
										indexTextura = 6;
									}

									staticVars.indexTextura [i] = 1;
									lineas [i, k].renderer.enabled = true;
									lineas [i, k].renderer.material.mainTexture = staticVars.texturasLineas [indexTextura, staticVars.indexTextura [i]];
								}
							}
							
							
						} else if (notasMatrix [i, 0] > transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time) {
							// The rest of the chart is later still, so scanning further is
							// pointless this frame.
							break;
						}
					} else {
						break;
					}
				}
				
				//animacion de notas y lineas
				for (int i = staticVars.inicioNotas; i < staticVars.totalNotas; i++) {
					// Moves every live, due object from inicioNotas up to the spawned count in
					// staticVars.totalNotas.
					if (notas [i] != null && notasMatrix[i,0] <= transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time) {
						
						
						// Plain notes move and resolve in calculaPosZ; sustains move in
						// calculaPosZLinea.
						if (notasMatrix [i, 2] == 0) {
							calculaPosZ (i);
						} else {
							// The head keeps moving while any segment is shown and not yet lit by
							// a hold; once none remains, the head is hidden.
							bool hayLinea = false;
							calculaPosZLinea (i);
							//codigo largas
							
							for (int j = 0; j<=staticVars.numLineas[i]; j++) {
								
						
								// lineaLuz is set outside this class; a lit segment does not keep
								// the head moving.
								if (lineas [i, j] != null && lineas [i, j].renderer.enabled && staticVars.lineaLuz [i, j] == false) {
									hayLinea = true;  
									break;
								}
							}
					
							if (hayLinea) {
					
								if (notas [i].renderer.enabled && staticVars.colision [i] == 0) {
									calculaPosZ (i);
								}
							} else {
								
								// The hidden head still gets its prefab swapped so star-power
								// state stays in step.
								notas [i].renderer.enabled = false;
								compruebaStarPowerNotas(i);
							}
						}
						
						
					}
				}
			}
		}
	}

	/// <summary>
	/// Swaps note i's prefab when star power turns on or off, using cambiada so each note swaps
	/// once per change. Position, visibility and rotation are copied across.
	/// </summary>
	private void compruebaStarPowerNotas (int i)
	{
		if (starPower) {
			// e.g. a lane 2 star note without rockstar becomes "notaSs" now and returns to
			// "nota2s" afterwards.
			if(staticVars.cambiada[i] == false){
				staticVars.cambiada[i] = true;
				bool visible = notas [i].renderer.enabled;
				int numNota = (int)notasMatrix [i, 1];
				int esStar = (int)notasMatrix [i, 3];
				int hammS = (int)notasMatrix [i, 4];
				// Without rockstar the notaT variants are never used, regardless of column 4.
				if (staticVars.rockstar == false){
					hammS = 0;
				}

				// Destroy is deferred to the end of the frame, but notas[i] is replaced
				// immediately, so the old object is no longer tracked.
				Vector3 posM = new Vector3 (notas [i].transform.localPosition.x, notas [i].transform.localPosition.y, notas [i].transform.localPosition.z);
				Destroy(notas[i]);
				if (hammS == 0) {
					if (esStar == 0) {
						notas [i] = Instantiate (Resources.Load ("notaS"), posM, Quaternion.identity) as GameObject;
					} else {
						notas [i] = Instantiate (Resources.Load ("notaSs"), posM, Quaternion.identity) as GameObject;
					}
				} else {
					if (esStar == 0) {
						notas [i] = Instantiate (Resources.Load ("notaTS"), posM, Quaternion.identity) as GameObject;
					} else {
						notas [i] = Instantiate (Resources.Load ("notaTSs"), posM, Quaternion.identity) as GameObject;
					}
				}
				
				notas [i].renderer.enabled = visible;
				notas [i].transform.parent = GameObject.Find ("Guitarra").transform;
				notas [i].transform.localPosition = posM;
				notas [i].transform.rotation = Quaternion.Euler (180f, 180f, 0f);

			}

		} else {
			// Restores the lane prefab chosen from lane, star flag and column 4.
			if(staticVars.cambiada[i]){
				staticVars.cambiada[i] = false;
				bool visible = notas [i].renderer.enabled;
				int numNota = (int)notasMatrix [i, 1];
				int esStar = (int)notasMatrix [i, 3];
				int hammS = (int)notasMatrix [i, 4];
				if (staticVars.rockstar == false){
					hammS = 0;
				}
				Vector3 posM = new Vector3 (notas [i].transform.localPosition.x, notas [i].transform.localPosition.y, notas [i].transform.localPosition.z);
				Destroy(notas[i]);
				if (hammS == 0) {
					if (esStar == 0) {
						notas [i] = Instantiate (Resources.Load ("nota" + numNota), posM, Quaternion.identity) as GameObject;
					} else {
						notas [i] = Instantiate (Resources.Load ("nota" + numNota + "s"), posM,Quaternion.identity) as GameObject;
					}
				} else {
					if (esStar == 0) {
						notas [i] = Instantiate (Resources.Load ("notaT" + numNota), posM, Quaternion.identity) as GameObject;
					} else {
						notas [i] = Instantiate (Resources.Load ("notaT" + numNota + "s"), posM,Quaternion.identity) as GameObject;
					}
				}

				notas [i].renderer.enabled = visible;
				notas [i].transform.parent = GameObject.Find ("Guitarra").transform;
				notas [i].transform.localPosition = posM;
				notas [i].transform.rotation = Quaternion.Euler (180f, 180f, 0f);
				
			}
		}
	}
	
	/// <summary>
	/// Segment version of the star-power swap, tracked per segment in lineaCambiada; it keeps
	/// scale, so a shortened last segment stays short.
	/// </summary>
	private void compruebaStarPowerLineas(int i, int j){

		if (starPower) {
			if(staticVars.lineaCambiada[i,j] == false){
				staticVars.lineaCambiada[i,j] = true;
				bool visible = lineas [i, j].renderer.enabled;
				int numNota = (int)notasMatrix [i, 1];
				int esStar = (int)notasMatrix [i, 3];
				int hammS = (int)notasMatrix [i, 4];
				// Scale is read before Destroy because the new instance comes from the prefab at
				// default scale.
				Vector3 scaleM = lineas[i,j].transform.localScale;


				Vector3 posM = new Vector3 (lineas [i, j].transform.localPosition.x, lineas [i, j].transform.localPosition.y, lineas [i, j].transform.localPosition.z);
				Destroy(lineas[i,j]);
				lineas [i, j] = Instantiate (Resources.Load ("lineaS"), posM, Quaternion.identity) as GameObject;
				lineas [i, j].transform.parent = GameObject.Find ("Guitarra").transform;
				lineas [i, j].transform.rotation = Quaternion.Euler (270f, 180f, 180f);
				lineas [i, j].transform.localScale = scaleM;
				int indexTextura = 6;

				// The hold frame in staticVars.indexTextura carries over, so the animation
				// continues in the new colour row.
				lineas [i, j].renderer.material.mainTexture = staticVars.texturasLineas [indexTextura, staticVars.indexTextura [i]];
				lineas [i, j].transform.localPosition = posM;

			}
			
		} else {
			// Restores "linea" + lane with the lane's texture row at the current frame.
			if(staticVars.lineaCambiada[i,j]){
				staticVars.lineaCambiada[i,j] = false;
				bool visible = lineas [i, j].renderer.enabled;
				int numNota = (int)notasMatrix [i, 1];
				int esStar = (int)notasMatrix [i, 3];
				int hammS = (int)notasMatrix [i, 4];
				Vector3 scaleM = lineas[i,j].transform.localScale;
				Vector3 posM = new Vector3 (lineas [i, j].transform.localPosition.x, lineas [i, j].transform.localPosition.y, lineas [i, j].transform.localPosition.z);
				Destroy(lineas[i,j]);
				lineas [i, j] = Instantiate (Resources.Load ("linea" + numNota ), posM,Quaternion.identity) as GameObject;
				lineas [i, j].transform.parent = GameObject.Find ("Guitarra").transform;
				lineas [i, j].transform.rotation = Quaternion.Euler (270f, 180f, 180f);
				lineas [i, j].transform.localScale = scaleM;
				int indexTextura = (int)notasMatrix [i, 1];
				
				print ("no se q mierda pasa " + (int)notasMatrix [i, 1] + " la awea po " + staticVars.indexTextura [i]);
				lineas [i, j].renderer.material.mainTexture = staticVars.texturasLineas [indexTextura, staticVars.indexTextura [i]];
				lineas [i, j].transform.localPosition = posM;
			}
		}
	}

	/// <summary>
	/// Places plain note i on the line from (spawn time, posZ) to (spawn time + speed, posZfin),
	/// marks first visibility, and counts a miss plus destroy once it passes the hit line.
	/// </summary>
	private void calculaPosZ (int i)
	{

		float d_x = notasMatrix [i, 0];
		float r_y = posZ;
		float d_x2 = notasMatrix [i, 0] + speed;
		float r_y2 = posZfin;
		
		// Slope is (posZfin − posZ) / speed, e.g. medium (4.4 / 2) = 2.2 units per second.
		float m = (r_y2 - r_y) / (d_x2 - d_x);
		
		// e.g. spawn 8.22 s, audio at 9.22 s: 2.2 × 1 − 3 = −0.8; at 10.22 s it reaches 1.4.
		float r = m * transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time - m * d_x + r_y;
		notas [i].transform.localPosition = new Vector3 (notas [i].transform.localPosition.x, notas [i].transform.localPosition.y, r);
		
		// First frame past posVisible; on medium that is about 0.45 s after spawn.
		if (r > posVisible && staticVars.seVe [i] == false) {
			staticVars.seVe [i] = true;
			// The first visible note of a star phrase advances the phrase counter and arms miss to
			// strip it.
			if(i != 0 && notasMatrix [i, 3] == 1 && notasMatrix[i-1, 3] == 0){
				indexStarPower++;
				indexStarPower2 = indexStarPower;
			}
		}
		
		//codigo starpower 2
		compruebaStarPowerNotas(i);
		
		//fin codigo star power
		
		if (notasMatrix [i, 2] == 0 && r > posZfin) {
			
			//colision con notas
			
			if (staticVars.colision [i] == 0 && staticVars.perdida [i] == false) {
				// perdida stops a repeat miss and stops a respawn of this row.
				staticVars.perdida [i] = true;
				miss (i);
				
				
			}
			
			// The note is destroyed whether it was hit or missed once it passes posZfin.
			objetos objeto = new objetos ();
			objeto.porHumano = false;
			objeto.index = i;
			matarNota (objeto);
		}
	}
	
	
	/// <summary>
	/// Advances sustain frame i by about the same amount per second at any frame rate: above 40 fps
	/// +1, 20–40 +2, 10–20 +3, otherwise +4.
	/// </summary>
	private void aumentaTextura (int i, float fps)
	{
		// Exactly 40 or exactly 20 fps fall into no range and take +4.
		if (fps > 40) {
			staticVars.indexTextura [i] += 1;
		} else if (fps < 40 && fps > 20) {
			staticVars.indexTextura [i] += 2;
		} else if (fps < 20 && fps >= 10) {
			staticVars.indexTextura [i] += 3;
		} else {
			staticVars.indexTextura [i] += 4;
		}
	}

	/// <summary>
	/// Moves sustain i and its segments, steps its texture through the hold stages, and handles
	/// miss, drop and cleanup. It shares the spawn-to-hit-line mapping of calculaPosZ, offset by
	/// corrimientoLinea.
	/// </summary>
	private void calculaPosZLinea (int i)
	{
		
		// This r follows segment 0 and decides miss and drop; each segment is recomputed below.
		float d_x = notasMatrix [i, 0];
		float r_y = posZ - corrimientoLinea;
		float d_x2 = notasMatrix [i, 0] + speed;
		float r_y2 = posZfin - corrimientoLinea;
		
		float m = (r_y2 - r_y) / (d_x2 - d_x);

		float r = m * transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time - m * d_x + r_y;
		
		int j = 0; 
		
		
		// Frame rate from the smoothed frame time; it picks the step size in aumentaTextura.
		float fps = 1f / Time.smoothDeltaTime;
		
		


		// Sustain texture frames advance in stages. Frame 1 is idle. Frames 2–17 are the opening.
		// Frames 18–46 loop back to 18 while held. Frames 47–59 play out the ending. Reaching 59
		// triggers the dropped look, which rests on frame 58.
		if (staticVars.indexTextura[i] != 1 && staticVars.indexTextura[i] < 18 ||
		    staticVars.indexTextura[i] != 59 && staticVars.indexTextura[i] > 46 && !staticVars.notaLargaPerdida[i]) {
			// At most one step per frame, taken at the first existing segment.
			j = 0;
			for (; j<=staticVars.numLineas[i]; j++) {
				if (lineas [i, j] != null) {
					if (staticVars.lineaLuz [i, j] == true) {
						
						aumentaTextura (i, fps);
						
						break;
					} else {
						aumentaTextura (i, fps);
					
						// Capping at 59 ensures the next frame reaches the drop branch.
						if (staticVars.indexTextura [i] > 59) {
						
							staticVars.indexTextura [i] = 59;
						}
						break;
					}
				}
			}
		} else if (staticVars.indexTextura [i] == 59) {
			// Moving past 59 first keeps the drop from being triggered twice; notaLargaMiss then
			// parks the frame at 58.
			staticVars.indexTextura [i] = 60;
			notaLargaMiss (i, true);
		}

		
		// Hold loop: e.g. at 60 fps 44→45→46, and 46 wraps to 18; at 30 fps 45+2 = 47 is capped to
		// 46 and wraps the same way.
		if (staticVars.indexTextura [i] >= 18 && staticVars.indexTextura [i] <= 46) {
			aumentaTextura (i, fps);
			if (staticVars.indexTextura [i] > 46) {
				staticVars.indexTextura [i] = 46;
			}
		}
		
		if (staticVars.indexTextura [i] == 46)
			staticVars.indexTextura [i] = 18;
		
		// Passing the hit line unplayed counts as one miss for the whole sustain.
		if (r > posZfin) {
			//colision con notas largas
			
			if (staticVars.colision [i] == 0 && staticVars.perdida [i] == false) {
				staticVars.perdida[i]=true;
				miss (i);
			}
			
		} else {
			
			// Frame 1 means the hold never started; once past zonaMaxZ it counts as dropped.
			if (staticVars.indexTextura [i] == 1 && staticVars.notaLargaPerdida [i] == false) {
				if (r > staticVars.zonaMaxZ) {
					staticVars.notaLargaPerdida [i] = true;
					notaLargaMiss (i, false);
				}
			}
		}

		
		// Each segment follows its own line, so the chain keeps its spacing while it moves.
		j = 0;
		for (; j<=staticVars.numLineas[i]; j++) {
			if (lineas [i, j] != null) {
				//codigo starpower
				
				compruebaStarPowerLineas(i,j);
				
				//fin codigo starpower
				float sustitutoLargoLinea = largoLineaZ * junturaLinea;
				// d_x2 still holds spawn + speed from the top, so all segments share the head's
				// slope.
				d_x = notasMatrix [i, 0];
				// e.g. segment 2 starts 2 × 0.944567 × 0.997 ≈ 1.883 units behind segment 0.
				r_y = posZ - (sustitutoLargoLinea * j) - corrimientoLinea;
				r_y2 = posZfin - (sustitutoLargoLinea * j) - corrimientoLinea;
				
				m = (r_y2 - r_y) / (d_x2 - d_x);
				
				r = m * transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().time - m * d_x + r_y;

				lineas [i, j].transform.localPosition = new Vector3 (lineas [i, j].transform.localPosition.x, lineas [i, j].transform.localPosition.y, r);
				
				// Texture is refreshed only for frames 2–58, so idle and dropped segments keep
				// what they have.
				if (staticVars.indexTextura[i] != 1 && staticVars.indexTextura[i] < 59) {
					int indexTextura = (int)notasMatrix[i,1];
					if(starPower){
						indexTextura = 6;
					}
					lineas [i, j].renderer.enabled = true;
					lineas [i, j].renderer.material.mainTexture = staticVars.texturasLineas [indexTextura, staticVars.indexTextura [i]];
				}
				
				// Compares world z with a threshold built from local constants: (posZfin +
				// spacing) × 1.2.
				if (lineas [i, j].transform.position.z > (posZfin + sustitutoLargoLinea) * 1.2) {
					objetos objeto = new objetos ();
					objeto.porHumano = false;
					objeto.index = i;
					
					objeto.index2 = j;
					matarLinea (objeto);
					// When the last segment goes, the head goes too, which also advances
					// notasMuertas.
					if (j == staticVars.numLineas[i]) {
					
						objeto = new objetos ();
						objeto.porHumano = false;
						objeto.index = i;

						matarNota (objeto);
					}
					
				}
			}

		}
	}

	/// <summary>
	/// Miss penalty: counts the miss, cuts energy, stores the best streak, resets streak and combo,
	/// and updates the HUD.
	/// </summary>
	private void missCombo ()
	{
		staticVars.conteoNotasMiss++;
		// Lets Update check streak milestones again, unless a banner is still showing.
		if (staticVars.comboMensajeVisto == false) {
			staticVars.comboMensajeMostrar = false;
		}
		// seteaEnergia with false can end the song through finCancion before the lines below run.
		seteaEnergia (false);
		// Best streak is saved before the reset so the tally can show it.
		if (staticVars.maxStreak < staticVars.streak) {
			staticVars.maxStreak = staticVars.streak;
		}

		staticVars.streak = 0;
		// Streak is always 0 here, so the label becomes "000".
		transform.Find ("scoreStreak").GetComponent<TextMesh> ().text = "00"+staticVars.streak.ToString();
		
		// In star power the base multiplier is 2, otherwise 1.
		if (starPower) {
			staticVars.combo = 2;
		} else {
			staticVars.combo = 1;
		}
		if (staticVars.combo <= 4) {
			transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, staticVars.combo];	
		} else if (staticVars.combo == 6) {
			transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 5];
		} else if (staticVars.combo == 8) {
			transform.Find ("scoreCombo").renderer.material.mainTexture = staticVars.texturasNumeros [1, 6];
		}
	}
	
	/// <summary>
	/// Restarts the indicator frame at 1 and clears both indicators; Update's indicator loop then
	/// lights the right one.
	/// </summary>
	public void configuraGoodMiss (bool gana)
	{
		staticVars.indexGoodOrMissTextura = 1;
		restauraGoodMiss ();
	}
	
	private void restauraGoodMiss ()
	{
		transform.Find ("botonGood").renderer.enabled = false;
		transform.Find ("botonMiss").renderer.enabled = false; 


		transform.Find ("botonMiss").transform.Find ("Luz1").GetComponent<Light>().enabled = false;
		transform.Find ("botonMiss").transform.Find ("Luz2").GetComponent<Light>().enabled = false;
		transform.Find ("botonMiss").transform.Find ("Luz3").GetComponent<Light>().enabled = false;
		
		transform.Find("botonGood").transform.Find("Luz1").GetComponent<Light>().enabled = false;	
		transform.Find("botonGood").transform.Find("Luz2").GetComponent<Light>().enabled = false;	
		transform.Find("botonGood").transform.Find("Luz3").GetComponent<Light>().enabled = false;	
		
		transform.Find ("botonNada").renderer.enabled = true;
		
		
	}
	
	/// <summary>
	/// true lights the good indicator, false the miss one, and each hides the neutral sprite.
	/// </summary>
	private void seteaGoodMiss (bool gana)
	{
		
		if (gana) {
			transform.Find ("botonGood").renderer.enabled = true;
			transform.Find ("botonMiss").renderer.enabled = false; 
			transform.Find ("botonNada").renderer.enabled = false;
			
			transform.Find ("botonMiss").transform.Find ("Luz1").GetComponent<Light>().enabled = false;
			transform.Find ("botonMiss").transform.Find ("Luz2").GetComponent<Light>().enabled = false;
			transform.Find ("botonMiss").transform.Find ("Luz3").GetComponent<Light>().enabled = false;
			
			transform.Find("botonGood").transform.Find("Luz1").GetComponent<Light>().enabled = true;	
			transform.Find("botonGood").transform.Find("Luz2").GetComponent<Light>().enabled = true;	
			transform.Find("botonGood").transform.Find("Luz3").GetComponent<Light>().enabled = true;
		} else {
			transform.Find ("botonGood").renderer.enabled = false;
			transform.Find ("botonMiss").renderer.enabled = true; 
			transform.Find ("botonNada").renderer.enabled = false;
			
			transform.Find("botonGood").transform.Find("Luz1").GetComponent<Light>().enabled = false;	
			transform.Find("botonGood").transform.Find("Luz2").GetComponent<Light>().enabled = false;	
			transform.Find("botonGood").transform.Find("Luz3").GetComponent<Light>().enabled = false;
			
			transform.Find ("botonMiss").transform.Find ("Luz1").GetComponent<Light>().enabled = true;
			transform.Find ("botonMiss").transform.Find ("Luz2").GetComponent<Light>().enabled = true;
			transform.Find ("botonMiss").transform.Find ("Luz3").GetComponent<Light>().enabled = true;
		}
	}
	
	/// <summary>
	/// Applies the result of one note to energy, with texture frames 1–29. A miss subtracts
	/// restaVida and fails the song at 1 or below; a hit adds 1, or 2 in star power, capped at 29.
	/// </summary>
	private void seteaEnergia (bool gana)
	{
		if (gana == false) {
			staticVars.goodOrMiss = 2;
			staticVars.indexGoodOrMissTextura = 1;
			staticVars.apareceGoodMiss = true;
			// e.g. energy 5 with restaVida 6 gives −1, which is set to 1 and fails the song.
			staticVars.energia -= staticVars.restaVida;
			if(staticVars.energia <= 1){
				staticVars.energia = 1;
				transform.Find ("energia").renderer.material.mainTexture = staticVars.texturasEnergia [1, staticVars.energia];
				finCancion (false);
			}
			transform.Find ("energia").renderer.material.mainTexture = staticVars.texturasEnergia [1, staticVars.energia];
			tocaSonidoMiss ();
		} else {
			staticVars.goodOrMiss = 1;
			staticVars.indexGoodOrMissTextura = 1;
			staticVars.apareceGoodMiss = true;
			// A value over 29 is clamped and the texture left as is, since it already shows the
			// top frame.
			if (starPower) {
				staticVars.energia += 2;
			} else {
				staticVars.energia++;
			}
			if (staticVars.energia > 29) {
				staticVars.energia = 29;
			} else {
				transform.Find ("energia").renderer.material.mainTexture = staticVars.texturasEnergia [1, staticVars.energia];
			}
		}	
		configuraGoodMiss (gana);
	}
	
	private void tocaSonidoMiss ()
	{
		// Picks miss1 to miss3 by rounding up Random.value × 3, e.g. 0.4 gives 1.2, which becomes
		// 2.
		int rand = (int)Mathf.Ceil (UnityEngine.Random.value*3);
		missS = (AudioClip)Resources.Load ("sonidos/miss"+rand);
		contenedorSonidoMiss.clip = missS;
		contenedorSonidoMiss.PlayOneShot (missS);
	}
	
	/// <summary>
	/// Slides the pause panel on screen with Continue selected, then pauses the audio; Update stops
	/// moving notes because they follow audio time and pauseGame gates gameplay.
	/// </summary>
	public void ponePause ()
	{
		transform.Find("hudPause").transform.localPosition = new Vector3(staticVars.posPanelesXp,transform.Find("hudPause").transform.localPosition.y, transform.Find("hudPause").transform.localPosition.z);
		transform.Find("hudPause").GetComponent<controlaselected>().ponerRojo("textoContinue");
		transform.Find("hudPause").GetComponent<controlaselected>().activo = true;
		transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Pause ();
		staticVars.pauseGame = true;
		
	}
	
	/// <summary>
	/// Resumes audio and gameplay together; time picks up where Pause left it.
	/// </summary>
	public void sacaPause ()
	{
		transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Play ();
		staticVars.pauseGame = false;
	}
	
	
	/// <summary>
	/// Retry from the pause menu: stops everything, counts a retry, and restarts the song from its
	/// snapshot.
	/// </summary>
	public void finCancionPorPause ()
	{
		for (int i = 0; i < 4; i++) {
			transform.Find ("guitarSpeaker0" + i).GetComponent<Animation> ().Stop ();
		}
		seteaBotonesColor ();
		transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Stop ();
		mataNotas ();
		staticVars.reintentos++;
		reiniciaCancion ();
	}
	
	/// <summary>
	/// Ends the song. false is a loss: end animations, notes destroyed, a retry counted, and the
	/// try-again panel after 3 s. true is a pass: end animations, accuracy computed, and the result
	/// tally started.
	/// </summary>
	public void finCancion (bool pasada)
	{

		for (int i = 0; i < 4; i++) {
			transform.Find ("guitarSpeaker0" + i).GetComponent<Animation> ().Stop ();
		}
		seteaBotonesColor ();

		if (pasada == false) {
			// Setting 1 first stops Update's note movement and indicator handling.
			staticVars.finCancion = 1;
			if (starPower) {
				terminaStarPower ();
			}
			GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("Lose");
			GameObject.Find ("platillos solos3").GetComponent<Animation> ().Play ("AtoLose");
			GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("AtoLose");
			GameObject.Find ("batero sinplatiillos").GetComponent<Animation> ().Play ("AtoLose");

			// Labels tell cambiaLabelsMusicos to play the Lose clip once after the transition.
			labelBatero = "Lose";
			labelBajista = "Lose";
			labelSanta = "Lose";
		
			transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Stop ();
			mataNotas ();
			staticVars.reintentos++;
			AudioClip sonidoDerrota = (AudioClip)Resources.Load ("sonidos/LOSE SOUND");
			GameObject.Find ("starReadyPanel").audio.PlayOneShot (sonidoDerrota);
			Invoke ("llamaTryAgain", 3f);
			
		} else {

			AudioClip sonidoVictoria = (AudioClip)Resources.Load ("sonidos/YOUROCK");
			GameObject.Find ("starReadyPanel").audio.PlayOneShot (sonidoVictoria);

			GameObject.Find ("santafbx").GetComponent<Animation> ().Play ("Win");
			GameObject.Find ("platillos solos3").GetComponent<Animation> ().Play ("AtoWin");
			GameObject.Find ("RENOBAJISTA").GetComponent<Animation> ().Play ("AtoWin");
			GameObject.Find ("batero sinplatiillos").GetComponent<Animation> ().Play ("AtoWin");

			labelBatero = "Win";
			labelBajista = "Win";
			labelSanta = "Win";
			
			
			transform.Find ("SonidoCancionGuitarra").GetComponent<AudioSource> ().Stop ();
			staticVars.finCancion = 2;
			// Accuracy = hits / (hits + misses), rounded to two decimals through text, e.g. 180
			// hits and 20 misses gives 0.9.
			staticVars.conteoNotasTotales = staticVars.conteoNotasMiss + staticVars.conteoNotasApretadas;
			staticVars.acurracy = (float)staticVars.conteoNotasApretadas / (float)staticVars.conteoNotasTotales;
			staticVars.acurracy = float.Parse(staticVars.acurracy.ToString("0.00"));
			apareceHudScore();
			print("el score "+staticVars.score+"  el maxCombo "+staticVars.maxStreak+"   la precision "+staticVars.acurracy.ToString()+"  notas buenas "+staticVars.conteoNotasApretadas+"  notas malas "+staticVars.conteoNotasMiss+" notas Totales "+staticVars.conteoNotasTotales);
		}
		
		// Star-ready graphic is reset to frame 1 in both outcomes.
		transform.Find ("starReady").renderer.material.mainTexture = staticVars.texturasStarReady [1, 1];
		indexTexturaStarReady = 1;
	}
	
	/// <summary>
	/// Slides the try-again panel on screen with Retry selected and makes it take input.
	/// </summary>
	private void llamaTryAgain ()
	{		
		transform.Find("hudTryAgain").transform.localPosition = new Vector3(staticVars.posPanelesXt,transform.Find("hudTryAgain").transform.localPosition.y, transform.Find("hudTryAgain").transform.localPosition.z);
		transform.Find("hudTryAgain").GetComponent<controlaselected>().ponerRojo("textoRetry");
		transform.Find("hudTryAgain").GetComponent<controlaselected>().activo = true;
	}

	/// <summary>
	/// Reinitialises each lane's input component after a restart.
	/// </summary>
	private void inicializaApretaNotas()
	{
		transform.Find ("Nota " + 1).GetComponent<ApretaNota> ().inicializar ();
		transform.Find ("Nota " + 5).GetComponent<ApretaNota> ().inicializar ();
		transform.Find ("Nota " + 4).GetComponent<ApretaNota> ().inicializar ();
		transform.Find ("Nota " + 3).GetComponent<ApretaNota> ().inicializar ();
		transform.Find ("Nota " + 2).GetComponent<ApretaNota> ().inicializar ();

	}

	/// <summary>
	/// Retry: clears shared state but keeps stage position, song and retry count, and restores the
	/// totals saved at the start of this song.
	/// </summary>
	public void reiniciaCancion ()
	{
		// Kept in locals because staticVars.inicializar resets them.
		int cicloCancion = staticVars.cicloCancion;
		int numCancion = staticVars.numCancion;
		int reintentos = staticVars.reintentos;
		// The snapshot must go back into staticVars before inicializar, because iniciaVars inside
		// it resets the Aux fields; on a stage's first song they hold iniciaVars' defaults (0
		// score, combo 1, energy 28).
		staticVars.inicializar ();
		staticVars.score = scoreAux;
		staticVars.streak = streakAux;
		staticVars.conteoNotasMiss = malasAux;
		staticVars.conteoNotasApretadas = buenasAux;
		staticVars.aumentaPelota = pelotasAux;
		staticVars.energia = energiaAux;
		staticVars.combo = comboAux;
		staticVars.cicloCancion = cicloCancion;
		staticVars.numCancion = numCancion;
		staticVars.reintentos = reintentos;
		// Rebuilds the song; it does not wait at the start pose because reintentos is now above
		// zero.
		inicializar ();
		// Re-saved so a later retry restores the same values.
		scoreAux = staticVars.score;
		streakAux = staticVars.streak;
		malasAux = staticVars.conteoNotasMiss;
		buenasAux = staticVars.conteoNotasApretadas;
		pelotasAux = staticVars.aumentaPelota;
		energiaAux = staticVars.energia;
		comboAux = staticVars.combo;
		inicializaApretaNotas ();
		staticVars.apareceStarReady = false;
		staticVars.starReadyMostrado = false;
		
	}
	
	/// <summary>
	/// Moves to the next song of the stage, carrying the running totals over through
	/// staticVars.inicializar.
	/// </summary>
	private void siguienteCancion ()
	{
		// cicloCancion and numCancion both rise by one, so a stage plays consecutive chart
		// numbers.
		staticMenu.currentCancion++;
		int cicloCancion = staticVars.cicloCancion;
		int numCancion = staticVars.numCancion;
		float score = staticVars.score;
		int streak = staticVars.streak;
		int malas = staticVars.conteoNotasMiss;
		int buenas = staticVars.conteoNotasApretadas;
		int pelotas = staticVars.aumentaPelota;
		int combo = staticVars.combo;
		int energia = staticVars.energia;
		staticVars.inicializar ();
		staticVars.score = score;
		staticVars.streak = streak;
		staticVars.conteoNotasMiss = malas;
		staticVars.conteoNotasApretadas = buenas;
		staticVars.aumentaPelota = pelotas;
		staticVars.combo = combo;
		staticVars.energia = energia;
		staticVars.cicloCancion = cicloCancion + 1;
		staticVars.numCancion = numCancion + 1;
		// With cicloCancion above 1, inicializar shows the ready banner and starts at once.
		inicializar ();
		scoreAux = score;
		streakAux = streak;
		malasAux = malas;
		buenasAux = buenas;
		pelotasAux = pelotas;
		comboAux = combo;
		energiaAux = energia;
		inicializaApretaNotas ();
	}
	
	/// <summary>
	/// Destroys every spawned head and segment for rows up to the chart sentinel; rows never
	/// spawned are skipped by the null checks.
	/// </summary>
	private void mataNotas (){ 
		int i = 0;
		int j = 0;
		while (true) {
			if (notasMatrix[i,0] == -1)
				break;
			if (notas[i] != null)
				Destroy (notas [i]);
			// Segments are walked up to numLineas inclusive, as elsewhere.
			if (notasMatrix [i, 2] > 0) {
				j = 0;
				for (; j<=staticVars.numLineas[i]; j++) {
					
					if (lineas[i,j] != null)
						Destroy(lineas[i,j]);
				}
			}
			i++;
	 	}
	}

	/// <summary>
	/// Freezes scaled time only; the song's AudioSource is paused separately by ponePause.
	/// </summary>
	public void pauseAll ()
	{
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Restores normal time scale.
	/// </summary>
	public void resumeAll ()
	{
		Time.timeScale = 1;
	}
	
	public void otroTipoControl(){
	}
	
}
