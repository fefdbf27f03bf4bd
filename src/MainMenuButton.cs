/*
 * Each instance is one main-menu entry that reacts to hover, click, vertical-axis input and the
 * first key press. It responds by moving shared menu containers between z depths, scaling them in
 * with iTween and queueing camera animations. The main container's z acts as a state flag: at -5
 * the title screen waits for input, and pressAnyKey or OnGUI move it to -10 so their work runs
 * once. Selection state is shared through the parent's controlaselected and the staticMenu
 * statics.
 */
using UnityEngine;
using System.Collections;

public class MainMenuButton : MonoBehaviour
{
	/// <summary>
	/// Each Find must locate its object by scene name, or the transform access after it throws;
	/// main starts at z -5 and scale 0.5, and three other containers start at z -10.
	/// </summary>
	private void Start()
	{
		GameObject.Find("CamaraBackground").GetComponent<AudioSource>().Play();
		this.cSeguro = GameObject.Find("mensajenGame");
		this.cData = GameObject.Find("mensajenoData");
		this.cMain = GameObject.Find("ContenedorMain");
		this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, -5f);
		this.cOptions = GameObject.Find("ContenedorOptions");
		this.cOptions.transform.localPosition = new Vector3(this.cOptions.transform.localPosition.x, 0f, -10f);
		this.cDificultad = GameObject.Find("ContenedorDificultad");
		this.cDificultad.transform.localPosition = new Vector3(this.cDificultad.transform.localPosition.x, 0f, -10f);
		this.cModo = GameObject.Find("contenedorModo");
		this.cModo.transform.localPosition = new Vector3(this.cModo.transform.localPosition.x, 0f, -10f);
		this.cMap = GameObject.Find("worldmap");
		this.cMain.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		this.cSong = GameObject.Find("quickPlay");
		this.cCredits = GameObject.Find("creditos");
		// Each sibling raises the parent's maximo to its own indexMenu, so after all Starts it
		// holds the highest index, e.g. 5 for buttons 1 to 5.
		if (this.indexMenu > transform.parent.GetComponent<controlaselected>().maximo)
		{
			transform.parent.GetComponent<controlaselected>().maximo = this.indexMenu;
		}
		if (!staticMenu.isDemo)
		{
			GameObject.Find("demo1").renderer.enabled = false;
			GameObject.Find("starReadyPanel").renderer.enabled = false;
			GameObject.Find("MENSAJEDEMO").renderer.enabled = false;
		}
	}

	/// <summary>
	/// Chooses the OnMouseUp action; any unlisted value only runs the deactivation after the
	/// switch.
	/// </summary>
	public string tipo;

	/// <summary>
	/// Position among siblings, starting at 1; Update compares it with staticMenu.indexMenu.
	/// </summary>
	public int indexMenu;

	private GameObject cMain;

	private GameObject cOptions;

	private GameObject cDificultad;

	private GameObject cModo;

	private GameObject cMap;

	private GameObject cSong;

	private GameObject cCredits;

	private GameObject cSeguro;

	private GameObject cData;

	/// <summary>
	/// Shared iTween argument table; every use clears it first so keys such as delay and onStart
	/// from pressAnyKey don't reach later tweens.
	/// </summary>
	private Hashtable ht = new Hashtable();

	/// <summary>
	/// Update calls this too, so axis navigation and mouse hover share one highlight path.
	/// </summary>
	private void OnMouseEnter()
	{
		transform.parent.GetComponent<controlaselected>().ponerRojo(name);
		// Hovering plays sonidomenu1, while clicks play sonidomenu2.
		GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);
	}

	public void OnMouseUp()
	{
		switch (this.tipo)
		{
		// Brings the confirmation container to z 5 with txt_yes selected, leaving main in place.
		case "play":
			this.cSeguro.transform.localPosition = new Vector3(this.cSeguro.transform.localPosition.x, 0f, 5f);
			this.cSeguro.GetComponent<controlaselected>().ponerRojo("txt_yes");
			this.cSeguro.GetComponent<controlaselected>().activo = true;
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			break;
		// Only opens a web page; the parent is still deactivated below.
		case "continue":
			Application.OpenURL("http://www.game-site.example/");
			break;
		case "quick":
			this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, -10f);
			this.cDificultad.transform.localPosition = new Vector3(this.cDificultad.transform.localPosition.x, 0f, 10f);
			this.cDificultad.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this.ht.Clear();
			this.ht.Add("time", 0.4);
			this.ht.Add("scale", new Vector3(1f, 1f, 1f));
			iTween.ScaleTo(this.cDificultad, this.ht);
			this.cDificultad.GetComponent<controlaselected>().activo = true;
			this.cDificultad.GetComponent<controlaselected>().ponerRojo("txt_easy");
			// Resets the song and stage counters to 1 so a quick game starts at the beginning.
			staticMenu.tipoPlay = "quick";
			GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("mainToSelect1");
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			staticMenu.contNew = "newGame";
			staticVars.numCancion = 1;
			staticMenu.currentStage = 1;
			break;
		case "options":
			this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, -10f);
			this.cOptions.transform.localPosition = new Vector3(this.cOptions.transform.localPosition.x, 0f, 10f);
			this.cOptions.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this.ht.Clear();
			this.ht.Add("time", 0.4);
			this.ht.Add("scale", new Vector3(1f, 1f, 1f));
			iTween.ScaleTo(this.cOptions, this.ht);
			this.cOptions.GetComponent<controlaselected>().activo = true;
			this.cOptions.GetComponent<controlaselected>().ponerRojo("txt_Calidad");
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("mainToOptions");
			break;
		case "credits":
			this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, -10f);
			this.cCredits.transform.localPosition = new Vector3(0f, 0f, 30f);
			this.cCredits.GetComponent<controlaselected>().activo = true;
			this.cCredits.GetComponent<controlaselected>().ponerRojo("Volver");
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			break;
		// Application.Quit does nothing in the editor.
		case "exit":
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
			Application.Quit();
			break;
		}
		// Runs for every tipo, so releasing any button stops the main menu from taking input.
		transform.parent.GetComponent<controlaselected>().sacaRojo();
		transform.parent.GetComponent<controlaselected>().activo = false;
	}

	/// <summary>
	/// Skips the title screen when staticMenu.ir is not "normal". The guard needs an active parent
	/// and main at z -5, and moving main to -10 and clearing activo keeps the body from repeating,
	/// since OnGUI can run several times per frame.
	/// </summary>
	private void OnGUI()
	{
		if (transform.parent.GetComponent<controlaselected>().activo && 
			this.cMain.transform.localPosition.z == -5f && staticMenu.ir != "normal")
		{
			// Only one AudioListener should be active, so the background camera's is disabled
			// before the menu camera's is enabled.
			GameObject.Find("CamaraBackground").GetComponent<AudioSource>().Stop();
			GameObject.Find("CamaraBackground").GetComponent<AudioListener>().enabled = false;
			GameObject.Find("CamaraMenu").GetComponent<AudioListener>().enabled = true;
			GameObject.Find("CamaraMenu").GetComponent<AudioSource>().Play();
			GameObject.Find("CamaraMenu").GetComponent<setBloom>().SetBloom();
			GameObject.Find("PlanoLogo").transform.renderer.enabled = false;
			GameObject.Find("pressStart").transform.renderer.enabled = false;
			this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, -10f);
			transform.parent.GetComponent<controlaselected>().activo = false;
			GameObject.Find("demo1").renderer.enabled = false;
			GameObject.Find("starReadyPanel").renderer.enabled = false;
			// The map tweens from scale 50 to 100 in 0.4 s and preselects the highest stage, e.g.
			// maxStage 3 selects "stage3"; the return skips the song container.
			if (staticMenu.ir == "worldmap")
			{
				this.cMap.transform.localPosition = new Vector3(0f, 0f, 30f);
				this.cMap.transform.localScale = new Vector3(50f, 50f, 50f);
				this.ht.Clear();
				this.ht.Add("time", 0.4);
				this.ht.Add("scale", new Vector3(100f, 100f, 100f));
				iTween.ScaleTo(this.cMap, this.ht);
				this.cMap.GetComponent<controlaselected>().ponerRojo("stage" + staticMenu.maxStage);
				this.cMap.GetComponent<controlaselected>().activo = true;
				GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("mainToSelect3");
				staticMenu.contNew = "continue";
				return;
			}
			this.cSong.transform.localPosition = new Vector3(0f, 0f, 30f);
			this.cSong.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this.ht.Clear();
			this.ht.Add("time", 0.4);
			this.ht.Add("scale", new Vector3(1f, 1f, 1f));
			iTween.ScaleTo(this.cSong, this.ht);
			this.cSong.GetComponent<controlaselected>().ponerRojo("Play");
			this.cSong.GetComponent<controlaselected>().activo = true;
			GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("mainToSelect3");
			staticMenu.contNew = "continue";
			this.cSong.transform.Find("img_Up").GetComponent<controlaquick>().startt();
		}
	}

	/// <summary>
	/// Sent by iTween's onStart from pressAnyKey to the txt_NewGame object when the delayed
	/// scale-in begins; it brings main forward to z 10, starts the menu music and selects
	/// txt_NewGame.
	/// </summary>
	public void fstart()
	{
		this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, 10f);
		GameObject.Find("CamaraMenu").GetComponent<AudioSource>().Play();
		transform.parent.GetComponent<controlaselected>().ponerRojo("txt_NewGame");
	}

	private void Update()
	{
		if (Input.anyKeyDown)
		{
			this.pressAnyKey();
		}
		// Navigation waits until the parent's scale is exactly 1, that is, until its scale-in
		// tween has finished.
		if (transform.parent.GetComponent<controlaselected>().activo && transform.parent.localScale.x == 1f)
		{
			// Up selects this button when the current index is one above it, wrapping from 1 to
			// maximo: with maximo 5 and current 1, button 5 selects itself.
			if (Input.GetAxis("Vertical") >= 0.8f && (staticMenu.indexMenu == this.indexMenu + 1 || (staticMenu.indexMenu == 1 && this.indexMenu == transform.parent.GetComponent<controlaselected>().maximo)) && !staticMenu.presed)
			{
				staticMenu.tiempo = 0f;
				staticMenu.presed = true;
				this.OnMouseEnter();
			}
			// Down mirrors this; current maximo wraps to button 1.
			if (Input.GetAxis("Vertical") <= -0.8f && (staticMenu.indexMenu == this.indexMenu - 1 || (staticMenu.indexMenu == transform.parent.GetComponent<controlaselected>().maximo && this.indexMenu == 1)) && !staticMenu.presed)
			{
				staticMenu.tiempo = 0f;
				staticMenu.presed = true;
				this.OnMouseEnter();
			}
			// The presed latch allows one step per push; it reopens when the axis is within ±0.5
			// or tiempo exceeds 0.8.
			if ((Input.GetAxis("Vertical") <= 0.5f && Input.GetAxis("Vertical") >= -0.5f) || staticMenu.tiempo > 0.8f)
			{
				staticMenu.tiempo = 0f;
				staticMenu.presed = false;
			}
		}
	}

	private void pressAnyKey()
	{
		// Runs only on the title screen; moving main to -10 below stops further keys from
		// restarting the sequence.
		if (transform.parent.GetComponent<controlaselected>().activo && 
			this.cMain.transform.localPosition.z == -5f)
		{
			GameObject.Find("demo1").renderer.enabled = false;
			GameObject.Find("starReadyPanel").renderer.enabled = false;
			GameObject.Find("CamaraBackground").GetComponent<AudioSource>().Stop();
			GameObject.Find("CamaraBackground").GetComponent<AudioSource>().clip = (Resources.Load("sonidos/guitar_wank07") as AudioClip);
			GameObject.Find("CamaraBackground").GetComponent<AudioSource>().volume = 0.15f;
			GameObject.Find("CamaraBackground").GetComponent<AudioSource>().loop = false;
			GameObject.Find("CamaraBackground").GetComponent<AudioSource>().PlayOneShot(GameObject.Find("CamaraBackground").GetComponent<AudioSource>().clip);
			this.cMain.transform.localPosition = new Vector3(this.cMain.transform.localPosition.x, 0f, -10f);
			this.ht.Clear();
			this.ht.Add("time", 0.4);
			// Main waits 1.05 s, then scales from 0.5 to 1 in 0.4 s, and fstart fires as that
			// tween starts.
			this.ht.Add("delay", 1.05);
			this.ht.Add("onStart", "fstart");
			this.ht.Add("onstarttarget", GameObject.Find("txt_NewGame"));
			this.ht.Add("scale", new Vector3(1f, 1f, 1f));
			iTween.ScaleTo(this.cMain, this.ht);
			GameObject.Find("PlanoLogo").GetComponent<Animation>().Play();
			GameObject.Find("pressStart").transform.renderer.enabled = false;
			GameObject.Find("cameradummy").GetComponent<Animation>().Play("logoToMain");
			GameObject.Find("CamaraMenu").GetComponent<setBloom>().SetBloom();
		}
	}
}
