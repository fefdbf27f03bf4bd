/*
 * Each instance drives one entry of a control-binding menu whose entries are TextMesh siblings
 * under a parent holding controlaselected. On Start the entry shows its current binding from
 * staticMenu: a KeyCode name when control is "teclado", otherwise a joystick name string. A click
 * either returns to the options menu, restores every default binding, or starts a wait in which
 * the next key (read in OnGUI) or joystick button or axis (polled in Update) becomes the binding,
 * stored in staticMenu and PlayerPrefs by seteaTeclado or seteaJoy. When no wait is pending,
 * Update moves the highlight over an indexMenu by indexMenu2 grid from stick input. All entries
 * share that navigation state through static staticMenu fields.
 */
using UnityEngine;
using System.Collections;

public class definekeysbuttons : MonoBehaviour
{

	/// <summary>
	/// Names the binding this entry shows and writes ("c1" to "c5", "sp", "rc1" to "rc5", "rsp",
	/// "renter", "rpause"); keyboard and joystick entries use the same names and differ only in
	/// control. "volver" and "restaurar" are actions handled in OnMouseUp and have no binding.
	/// </summary>
	public string tipo;
	private GameObject cOptions;
	private GameObject cDefine;
	/// <summary>
	/// True from the click until an input is captured; sueltaEsperas clears it on every sibling
	/// first, so at most one entry of the menu waits at a time.
	/// </summary>
	private bool esperandoTecla;

	/// <summary>
	/// "teclado" makes OnGUI capture a keyboard key; any other value makes Update poll joystick
	/// buttons and axes instead.
	/// </summary>
	public string control="teclado";

	/// <summary>
	/// Row of this entry for stick navigation. Start raises the parent's maximo to the largest row,
	/// which the up and down moves use to wrap between row 1 and the last row.
	/// </summary>
	public int indexMenu; 
	/// <summary>
	/// Column of this entry, compared with staticMenu.indexMenu2; 0 means the entry has no column
	/// and can be reached from any column. Columns run from 1 to 4 and wrap.
	/// </summary>
	public int indexMenu2; 


	/// <summary>
	/// Argument table for iTween, reused across calls.
	/// </summary>
	Hashtable ht = new Hashtable ();

	void Start ()
	{

		cOptions = GameObject.Find ("ContenedorOptions");
		cDefine = GameObject.Find ("ContenedorDefine");
		// The menu starts unhighlighted and inactive, so its navigation in Update stays off until
		// the parent's activo is set to true.
		transform.parent.GetComponent<controlaselected> ().sacaRojo ();
		transform.parent.GetComponent<controlaselected> ().activo = false;

		// Tipo values with no case below, such as "volver", keep the text they already have.
		if (control == "teclado") {
			switch (tipo) {
			case "c1":
				GetComponent<TextMesh> ().text = staticMenu.c1.ToString ();
				break;
			case "c2":
				GetComponent<TextMesh> ().text = staticMenu.c2.ToString ();
				break;
			case "c3":
				GetComponent<TextMesh> ().text = staticMenu.c3.ToString ();
				break;
			case "c4":
				GetComponent<TextMesh> ().text = staticMenu.c4.ToString ();
				break;
			case "c5":
				GetComponent<TextMesh> ().text = staticMenu.c5.ToString ();
				break;
			case "sp":
				GetComponent<TextMesh> ().text = staticMenu.sp.ToString ();
				break;
			case "rc1":
				GetComponent<TextMesh> ().text = staticMenu.rc1.ToString ();
				break;
			case "rc2":
				GetComponent<TextMesh> ().text = staticMenu.rc2.ToString ();
				break;
			case "rc3":
				GetComponent<TextMesh> ().text = staticMenu.rc3.ToString ();
				break;
			case "rc4":
				GetComponent<TextMesh> ().text = staticMenu.rc4.ToString ();
				break;
			case "rc5":
				GetComponent<TextMesh> ().text = staticMenu.rc5.ToString ();
				break;
			case "rsp":
				GetComponent<TextMesh> ().text = staticMenu.rsp.ToString ();
				break;
			case "renter":
				GetComponent<TextMesh> ().text = staticMenu.renter.ToString ();
				break;
			case "rpause":
				GetComponent<TextMesh> ().text = staticMenu.rpause.ToString ();
				break;
			}
		} else {
			switch (tipo) {
			case "c1":
				GetComponent<TextMesh> ().text = staticMenu.jc1;
				break;
			case "c2":
				GetComponent<TextMesh> ().text = staticMenu.jc2;
				break;
			case "c3":
				GetComponent<TextMesh> ().text = staticMenu.jc3;
				break;
			case "c4":
				GetComponent<TextMesh> ().text = staticMenu.jc4;
				break;
			case "c5":
				GetComponent<TextMesh> ().text = staticMenu.jc5;
				break;
			case "sp":
				GetComponent<TextMesh> ().text = staticMenu.jsp;
				break;
			case "rc1":
				GetComponent<TextMesh> ().text = staticMenu.jrc1;
				break;
			case "rc2":
				GetComponent<TextMesh> ().text = staticMenu.jrc2;
				break;
			case "rc3":
				GetComponent<TextMesh> ().text = staticMenu.jrc3;
				break;
			case "rc4":
				GetComponent<TextMesh> ().text = staticMenu.jrc4;
				break;
			case "rc5":
				GetComponent<TextMesh> ().text = staticMenu.jrc5;
				break;
			case "rsp":
				GetComponent<TextMesh> ().text = staticMenu.jrsp;
				break;
			case "renter":
				GetComponent<TextMesh> ().text = staticMenu.jrenter;
				break;
			case "rpause":
				GetComponent<TextMesh> ().text = staticMenu.jrpause;
				break;
			}
		}
	


		// Each entry compares itself with maximo, so after all Starts have run maximo holds the
		// highest row; with rows 1 to 9, maximo ends at 9.
		if(indexMenu>transform.parent.GetComponent<controlaselected>().maximo){
			transform.parent.GetComponent<controlaselected>().maximo=indexMenu;
		}

		// Puts the prompt back at z -20, the same place it is sent after every capture.
		transform.parent.Find("presionatecla").transform.localPosition=new Vector3(0f,0f,-20f);
	}

	void OnMouseEnter ()
	{

		// A column-less entry leaves the shared column as it is, so hovering it does not lose the
		// column the stick was in.
		if(indexMenu2!=0){
			staticMenu.indexMenu2=indexMenu2;
		}

		menter ();
	}
			
	/// <summary>
	/// Shared highlight step for mouse hover and stick moves. It marks this entry by its GameObject
	/// name and plays "sonidos/sonidomenu1".
	/// </summary>
	void menter(){
		transform.parent.GetComponent<controlaselected>().ponerRojo(name);

		GameObject.Find ("CamaraMenu").GetComponent<AudioSource> ().PlayOneShot (Resources.Load ("sonidos/sonidomenu1") as AudioClip);
	}

	public void OnMouseUp ()
	{

		switch (tipo) {

		case "volver": 

			// Pushes this menu back to z -10 and brings the options container to z 10 at half
			// scale, then grows it to full scale over 0.4 seconds.
			cDefine.transform.localPosition = new Vector3 (0f, 0f, -10f);
			cOptions.transform.localPosition = new Vector3 (cOptions.transform.localPosition.x, 0f, 10f);
			cOptions.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

			// Hashtable.Add throws when a key is already present, so the table has to be emptied
			// before the keys are added again.
			ht.Clear ();
			ht.Add ("time", 0.4);
			ht.Add ("scale", new Vector3 (1f, 1f, 1f));
			iTween.ScaleTo (cOptions, ht);



			// This menu stops answering the stick before the options menu takes over.
			transform.parent.GetComponent<controlaselected> ().sacaRojo ();
			transform.parent.GetComponent<controlaselected> ().activo = false;
			// Control is handed back to the options menu, with "txt_resolucion" selected. A
			// pending binding is dropped and esperaInput is cleared so that menu's navigation is
			// not blocked.
			sueltaEsperas ();
			cOptions.GetComponent<controlaselected> ().activo = true;
			cOptions.GetComponent<controlaselected> ().ponerRojo ("txt_resolucion");
			staticMenu.esperaInput = false;
			// PlayQueued starts the camera move only after the animation already playing on that
			// object ends.
			GameObject.Find ("cameradummy").GetComponent<Animation> ().PlayQueued ("defineToOptions");
			break;
		
		case "restaurar":	
			

			//control teclado

			staticMenu.c1 = KeyCode.A;
			// Each default follows the same three steps: set the static, persist its string under
			// the same key, and update the sibling label named "btn" plus that key. Every such
			// label must exist as a sibling, or Find returns null and the GetComponent call
			// throws.
			PlayerPrefs.SetString ("c1", staticMenu.c1.ToString ());
			transform.parent.Find ("btnc1").GetComponent<TextMesh> ().text = staticMenu.c1.ToString ();

			staticMenu.c2 = KeyCode.S;
			PlayerPrefs.SetString ("c2", staticMenu.c2.ToString ());
			transform.parent.Find ("btnc2").GetComponent<TextMesh> ().text = staticMenu.c2.ToString ();

			staticMenu.c3 = KeyCode.D;
			PlayerPrefs.SetString ("c3", staticMenu.c3.ToString ());
			transform.parent.Find ("btnc3").GetComponent<TextMesh> ().text = staticMenu.c3.ToString ();

			staticMenu.c4 = KeyCode.K;
			PlayerPrefs.SetString ("c4", staticMenu.c4.ToString ());
			transform.parent.Find ("btnc4").GetComponent<TextMesh> ().text = staticMenu.c4.ToString ();

			staticMenu.c5 = KeyCode.L;
			PlayerPrefs.SetString ("c5", staticMenu.c5.ToString ());
			transform.parent.Find ("btnc5").GetComponent<TextMesh> ().text = staticMenu.c5.ToString ();

			staticMenu.sp = KeyCode.Space;
			PlayerPrefs.SetString ("sp", staticMenu.sp.ToString ());
			transform.parent.Find ("btnsp").GetComponent<TextMesh> ().text = staticMenu.sp.ToString ();




			staticMenu.rc1 = KeyCode.Alpha1;
			PlayerPrefs.SetString ("rc1", staticMenu.rc1.ToString ());
			transform.parent.Find ("btnrc1").GetComponent<TextMesh> ().text = staticMenu.rc1.ToString ();

			staticMenu.rc2 = KeyCode.Alpha2;
			PlayerPrefs.SetString ("rc2", staticMenu.rc2.ToString ());
			transform.parent.Find ("btnrc2").GetComponent<TextMesh> ().text = staticMenu.rc2.ToString ();

			staticMenu.rc3 = KeyCode.Alpha3;
			PlayerPrefs.SetString ("rc3", staticMenu.rc3.ToString ());
			transform.parent.Find ("btnrc3").GetComponent<TextMesh> ().text = staticMenu.rc3.ToString ();

			staticMenu.rc4 = KeyCode.Alpha4;
			PlayerPrefs.SetString ("rc4", staticMenu.rc4.ToString ());
			transform.parent.Find ("btnrc4").GetComponent<TextMesh> ().text = staticMenu.rc4.ToString ();

			staticMenu.rc5 = KeyCode.Alpha5;
			PlayerPrefs.SetString ("rc5", staticMenu.rc5.ToString ());
			transform.parent.Find ("btnrc5").GetComponent<TextMesh> ().text = staticMenu.rc5.ToString ();

			staticMenu.rsp = KeyCode.Space;
			PlayerPrefs.SetString ("rsp", staticMenu.rsp.ToString ());
			transform.parent.Find ("btnrsp").GetComponent<TextMesh> ().text = staticMenu.rsp.ToString ();

			staticMenu.renter = KeyCode.Return;
			PlayerPrefs.SetString ("renter", staticMenu.renter.ToString ());
			transform.parent.Find ("btnrenter").GetComponent<TextMesh> ().text = staticMenu.renter.ToString ();

			staticMenu.rpause = KeyCode.Escape;
			PlayerPrefs.SetString ("rpause", staticMenu.rpause.ToString ());
			transform.parent.Find ("btnrpause").GetComponent<TextMesh> ().text = staticMenu.rpause.ToString ();


			//control joystick

			staticMenu.jc1 = "joy4";
			// Joystick bindings are strings of the same forms Update records: "joy" plus a button
			// number, or a digit plus "axis".
			PlayerPrefs.SetString ("jc1", staticMenu.jc1);
			transform.parent.Find ("btnjc1").GetComponent<TextMesh> ().text = staticMenu.jc1.ToString ();

			staticMenu.jc2 = "joy5";
			PlayerPrefs.SetString ("jc2", staticMenu.jc2);
			transform.parent.Find ("btnjc2").GetComponent<TextMesh> ().text = staticMenu.jc2.ToString ();

			staticMenu.jc3 = "9axis";
			PlayerPrefs.SetString ("jc3", staticMenu.jc3);
			transform.parent.Find ("btnjc3").GetComponent<TextMesh> ().text = staticMenu.jc3.ToString ();

			staticMenu.jc4 = "0axis";
			PlayerPrefs.SetString ("jc4", staticMenu.jc4);
			transform.parent.Find ("btnjc4").GetComponent<TextMesh> ().text = staticMenu.jc4.ToString ();

			staticMenu.jc5 = "joy0";
			PlayerPrefs.SetString ("jc5", staticMenu.jc5);
			transform.parent.Find ("btnjc5").GetComponent<TextMesh> ().text = staticMenu.jc5.ToString ();

			staticMenu.jsp = "joy2";
			PlayerPrefs.SetString ("jsp", staticMenu.jsp);
			transform.parent.Find ("btnjsp").GetComponent<TextMesh> ().text = staticMenu.jsp.ToString ();




			staticMenu.jrc1 = "joy0";
			PlayerPrefs.SetString ("jrc1", staticMenu.jrc1);
			transform.parent.Find ("btnjrc1").GetComponent<TextMesh> ().text = staticMenu.jrc1.ToString ();

			staticMenu.jrc2 = "joy1";
			PlayerPrefs.SetString ("jrc2", staticMenu.jrc2);
			transform.parent.Find ("btnjrc2").GetComponent<TextMesh> ().text = staticMenu.jrc2.ToString ();

			staticMenu.jrc3 = "joy3";
			PlayerPrefs.SetString ("jrc3", staticMenu.jrc3);
			transform.parent.Find ("btnjrc3").GetComponent<TextMesh> ().text = staticMenu.jrc3.ToString ();

			staticMenu.jrc4 = "joy2";
			PlayerPrefs.SetString ("jrc4", staticMenu.jrc4);
			transform.parent.Find ("btnjrc4").GetComponent<TextMesh> ().text = staticMenu.jrc4.ToString ();

			staticMenu.jrc5 = "joy4";
			PlayerPrefs.SetString ("jrc5", staticMenu.jrc5);
			transform.parent.Find ("btnjrc5").GetComponent<TextMesh> ().text = staticMenu.jrc5.ToString ();

			staticMenu.jrsp = "5axis";
			PlayerPrefs.SetString ("jrsp", staticMenu.jrsp);
			transform.parent.Find ("btnjrsp").GetComponent<TextMesh> ().text = staticMenu.jrsp.ToString ();

			staticMenu.jrenter = "7axis";
			PlayerPrefs.SetString ("jrenter", staticMenu.jrenter);
			transform.parent.Find ("btnjrenter").GetComponent<TextMesh> ().text = staticMenu.jrenter.ToString ();

			staticMenu.jrpause = "joy7";
			PlayerPrefs.SetString ("jrpause", staticMenu.jrpause);
			transform.parent.Find ("btnjrpause").GetComponent<TextMesh> ().text = staticMenu.jrpause.ToString ();

			// Clears the input wait so the stick can navigate again after the reset.
			staticMenu.esperaInput = false;
			break;

		default: 
			// Shows the prompt at z -8 and centres it on world x 0, keeping its height and depth.
			// esperandoTecla marks this entry, and no other, as the one taking the next input.
			// esperaInput blocks stick navigation while the wait lasts.
			sueltaEsperas ();
			transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -8f);
			transform.parent.Find ("presionatecla").transform.position = new Vector3 (0f, transform.parent.Find ("presionatecla").transform.position.y, transform.parent.Find ("presionatecla").transform.position.z);
			// seteaTeclado or seteaJoy clears this flag when the input arrives.
			esperandoTecla = true;
			staticMenu.esperaInput = true;

			break;
		}
		// Runs after the switch, so the click sound plays for every tipo.
		GameObject.Find ("CamaraMenu").GetComponent<AudioSource> ().PlayOneShot ((AudioClip)Resources.Load ("sonidos/sonidomenu2"));
	}

	void Update ()
	{

		// Navigation and capture exclude each other: the capture branch below is reached only when
		// the menu is inactive or esperaInput is true. Capture also needs esperandoTecla, a
		// control other than "teclado" and a false staticMenu.apretada.
		if (transform.parent.GetComponent<controlaselected> ().activo == true && staticMenu.esperaInput==false) {

			// Entries in the current column, or with no column, may take an up move. Rows 8 and 6
			// may also take it from the column to their left, to match the jumps listed below.
			if (indexMenu2 == 0 || staticMenu.indexMenu2==indexMenu2 || (staticMenu.indexMenu2==(indexMenu2-1) && (indexMenu==8 || indexMenu==6))) {
				if (Input.GetAxis ("Vertical") >= 0.8f) {
					// The entry one row above the current one highlights itself. Row 1 wraps to
					// the entry whose row equals maximo. From row 9 in column 1 or 3, the move
					// goes to row 8 in column 2 or 4. From row 8 in column 1 or 3, it goes to row
					// 6 in the same column, skipping row 7.
					if (staticMenu.indexMenu == (indexMenu + 1)||
						(staticMenu.indexMenu==1 && indexMenu==transform.parent.GetComponent<controlaselected>().maximo) ||
						(staticMenu.indexMenu==9 && staticMenu.indexMenu2==1 && indexMenu==8 && indexMenu2==2) ||
						(staticMenu.indexMenu==8 && staticMenu.indexMenu2==1 && indexMenu==6 && indexMenu2==1) ||
						(staticMenu.indexMenu==9 && staticMenu.indexMenu2==3 && indexMenu==8 && indexMenu2==4) ||
						(staticMenu.indexMenu==8 && staticMenu.indexMenu2==3 && indexMenu==6 && indexMenu2==3)) {
						// presed latches the move, so only the first entry that qualifies in a
						// frame moves, and a held stick does not step again until the latch is
						// released below.
						if (staticMenu.presed == false) {
							staticMenu.tiempo = 0f;
							staticMenu.presed = true;
							menter ();
						}
					}
				}
			}

			// Down moves use the current column or no column. Row 8 may also be reached from
			// column 1 or 3.
			if (indexMenu2 == 0 || staticMenu.indexMenu2==indexMenu2 || ((staticMenu.indexMenu2==1 || staticMenu.indexMenu2==3) && indexMenu==8)) {
				if (Input.GetAxis ("Vertical") <= -0.8f) {
					// The entry one row below the current one highlights itself. The row equal to
					// maximo wraps to row 1. From row 6 in column 1 or 3, the move goes to row 8
					// in column 2 or 4.
					if (staticMenu.indexMenu == (indexMenu - 1)||
						(staticMenu.indexMenu==transform.parent.GetComponent<controlaselected>().maximo && indexMenu==1)||
						(staticMenu.indexMenu==6 && staticMenu.indexMenu2==1 && indexMenu==8 && indexMenu2==2) ||
						(staticMenu.indexMenu==6 && staticMenu.indexMenu2==3 && indexMenu==8 && indexMenu2==4)) {
						if (staticMenu.presed == false) {
							staticMenu.tiempo = 0f;
							staticMenu.presed = true;
							menter ();
						}
					}
				}
			}

			// && binds tighter than ||, so the latch clears when both axes are within ±0.5, or
			// when staticMenu.tiempo exceeds 0.8. A stick between 0.5 and 0.8 neither moves the
			// highlight nor releases the latch.
			if (Input.GetAxis ("Vertical") <= 0.5f && Input.GetAxis ("Vertical") >= -0.5f && Input.GetAxis ("Horizontal") <= 0.5f && Input.GetAxis ("Horizontal") >= -0.5f || staticMenu.tiempo>0.8f) {
				staticMenu.tiempo = 0f;
				staticMenu.presed = false;
			}

			// The entry in the next column takes the move, with column 4 wrapping to 1. Rows 7 and
			// 8 step two columns at a time: their column 2 entry answers from columns 3 and 4, and
			// their column 4 entry answers from columns 1 and 2.
			if (Input.GetAxis ("Horizontal") >= 0.8f && staticMenu.presed == false) {
				if ((staticMenu.indexMenu2 + 1) == indexMenu2 && indexMenu != 7 && indexMenu != 8 ||
					(indexMenu2 == 1 && staticMenu.indexMenu2 == 4) ||
					((indexMenu==7 || indexMenu==8) &&
						((indexMenu2==2 && (staticMenu.indexMenu2 == 4 || staticMenu.indexMenu2==3)) ||
						(indexMenu2==4 && (staticMenu.indexMenu2 == 2 || staticMenu.indexMenu2 == 1)))
					)
				) {
					// Only an entry in the current row can take a sideways move.
					if (staticMenu.indexMenu == indexMenu) {
						// Writes the shared column and this entry's column to the console.
						print(staticMenu.indexMenu2);
						print (indexMenu2);
						staticMenu.tiempo = 0f;
						staticMenu.presed = true;
						
						if(indexMenu==7 || indexMenu==8){
							// Example in row 7: from column 4, the shared column becomes 6 and
							// wraps to 2. From column 3 it becomes 5 and wraps to 1, while the
							// column 2 entry is the one highlighted.
							staticMenu.indexMenu2+=2;
						}else{
							staticMenu.indexMenu2++;
						}
						
												
						// Wraps past the last column, so 4 + 1 = 5 becomes 1.
						if (staticMenu.indexMenu2 > 4) {
							staticMenu.indexMenu2 -= 4;
						}
						
						menter ();
					}
				}
			}

			// Mirrors the right move. Here the plain one-column step is not limited to rows other
			// than 7 and 8.
			if (Input.GetAxis ("Horizontal") <= -0.8f && staticMenu.presed == false) {
				if ((staticMenu.indexMenu2 - 1) == indexMenu2 ||
					(indexMenu2 == 4 && staticMenu.indexMenu2 == 1) || 
					((indexMenu==7 || indexMenu==8) &&
						((indexMenu2==2 && (staticMenu.indexMenu2 == 4 || staticMenu.indexMenu2==3)) ||
							(indexMenu2==4 && (staticMenu.indexMenu2 == 2 || staticMenu.indexMenu2 == 1)))
					)
				) {

					if (staticMenu.indexMenu == indexMenu) {
						staticMenu.tiempo = 0f;
						staticMenu.presed = true;		
						if(indexMenu==7 || indexMenu==8){
							staticMenu.indexMenu2-=2;
						}else{
							staticMenu.indexMenu2--;
						}



						// Wraps below column 1: 1 - 1 = 0 becomes 4, and in rows 7 and 8, 1 - 2 =
						// -1 becomes 3.
						if (staticMenu.indexMenu2 < 1) {
							staticMenu.indexMenu2 = 4 + staticMenu.indexMenu2;
						}
						menter ();
					}
				}
				
			}
		} else if (esperandoTecla == true && control!="teclado" && staticMenu.apretada==false) {
			//decidir de qué joystick es
			KeyCode njoystick;
			string btnjoystick;

			// Buttons 0 to 19 are checked in order, and each records "joy" plus its number. The
			// branch condition is checked once per frame, so if two buttons go down in the same
			// frame, seteaJoy runs for each and the later one in this order overwrites the
			// earlier.
			njoystick=KeyCode.JoystickButton0;
			btnjoystick="joy0";

			// GetKeyDown is true only on the frame the button goes down, so holding a button
			// records it once.
			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				// Hides the prompt again before the binding is stored.
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);


				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton1;
			btnjoystick="joy1";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton2;
			btnjoystick="joy2";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton3;
			btnjoystick="joy3";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				

				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton4;
			btnjoystick="joy4";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton5;
			btnjoystick="joy5";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton6;
			btnjoystick="joy6";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton7;
			btnjoystick="joy7";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton8;
			btnjoystick="joy8";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton9;
			btnjoystick="joy9";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton10;
			btnjoystick="joy10";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton11;
			btnjoystick="joy11";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton12;
			btnjoystick="joy12";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton13;
			btnjoystick="joy13";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton14;
			btnjoystick="joy14";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton15;
			btnjoystick="joy15";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton16;
			btnjoystick="joy16";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton17;
			btnjoystick="joy17";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton18;
			btnjoystick="joy18";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			njoystick=KeyCode.JoystickButton19;
			btnjoystick="joy19";

			if (Input.GetKeyDown (njoystick)) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}




			// Axes are polled by name with Input.GetAxis, which throws if a name is not defined in
			// the project's input settings. Either direction past 0.8 records the same name, so a
			// binding keeps the axis and not its sign.
			btnjoystick="1axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {
				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="2axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="3axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="5axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="6axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="7axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="8axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="9axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			btnjoystick="0axis";

			if (Input.GetAxis (btnjoystick) < -0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}

			if (Input.GetAxis (btnjoystick) > 0.8) {

				GetComponent<TextMesh> ().text = btnjoystick;
				transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
				seteaJoy (btnjoystick);
			}
		}
			

	}

	void OnGUI()
	{
		// Keyboard capture runs through OnGUI because Event.current carries the KeyCode of the key
		// just pressed. Any key event is taken while esperandoTecla is true, and the first one ends the
		// wait, because seteaTeclado clears esperandoTecla.
		if (esperandoTecla && Event.current.isKey && control=="teclado" && staticMenu.apretada==false) {
			// The label shows the KeyCode name, the same string seteaTeclado persists.
			GetComponent<TextMesh> ().text = Event.current.keyCode.ToString ();
			transform.parent.Find ("presionatecla").transform.localPosition = new Vector3 (0f, 0f, -20f);
			seteaTeclado (Event.current.keyCode);
		}
	}

	/// <summary>
	/// Ends the wait of every entry of this menu, so no earlier click takes the next input.
	/// </summary>
	void sueltaEsperas(){
		// Walks the direct children of the menu, including this entry.
		foreach (Transform entrada in transform.parent) {
			// Children without this component, such as the "presionatecla" prompt, are skipped.
			if (entrada.GetComponent<definekeysbuttons> () != null) entrada.GetComponent<definekeysbuttons> ().esperandoTecla = false;
		}
	}

	/// <summary>
	/// Stores a captured joystick name in the j-prefixed static that matches tipo and in
	/// PlayerPrefs under that same name; a tipo with no case stores nothing but still ends the
	/// wait. It is called from Update in the frame the input is seen.
	/// </summary>
	void seteaJoy(string key){


		GameObject.Find ("CamaraMenu").GetComponent<AudioSource> ().PlayOneShot ((AudioClip)Resources.Load ("sonidos/sonidomenu2"));
		
		// Cleared at once, so OnGUI and later frames of Update capture nothing more for this
		// entry.
		esperandoTecla = false;

		switch (tipo) {
		case "c1":
			staticMenu.jc1 = key;
			PlayerPrefs.SetString ("jc1", key);
			break;
		case "c2":
			staticMenu.jc2 = key;
			PlayerPrefs.SetString ("jc2", key);
			break;
		case "c3":
			staticMenu.jc3 = key;
			PlayerPrefs.SetString ("jc3", key);
			break;
		case "c4":
			staticMenu.jc4 = key;
			PlayerPrefs.SetString ("jc4", key);
			break;
		case "c5":
			staticMenu.jc5 = key;
			PlayerPrefs.SetString ("jc5", key);
			break;
		case "sp":
			staticMenu.jsp = key;
			PlayerPrefs.SetString ("jsp", key);
			break;
		case "rc1":
			staticMenu.jrc1 = key;
			PlayerPrefs.SetString ("jrc1", key);
			break;
		case "rc2":
			staticMenu.jrc2 = key;
			PlayerPrefs.SetString ("jrc2", key);
			break;
		case "rc3":
			staticMenu.jrc3 = key;
			PlayerPrefs.SetString ("jrc3", key);
			break;
		case "rc4":
			staticMenu.jrc4 = key;
			PlayerPrefs.SetString ("jrc4", key);
			break;
		case "rc5":
			staticMenu.jrc5 = key;
			PlayerPrefs.SetString ("jrc5", key);
			break;
		case "rsp":
			staticMenu.jrsp = key;
			PlayerPrefs.SetString ("jrsp", key);
			break;
		case "renter":
			staticMenu.jrenter = key;
			PlayerPrefs.SetString ("jrenter", key);
			break;
		case "rpause":
			staticMenu.jrpause = key;
			PlayerPrefs.SetString ("jrpause", key);
			break;
		}



		// Navigation resumes, but presed is set so the input that made the binding, such as an
		// axis held past 0.8, cannot also move the highlight until the stick returns to the ±0.5
		// centre or tiempo passes 0.8.
		staticMenu.esperaInput = false;
		staticMenu.tiempo = 0f;
		staticMenu.presed = true;
		// If the captured input was Return, keypad Enter or joystick button 0 pressed this frame,
		// apretada is set. While apretada is true, neither OnGUI nor Update captures another
		// input.
		if (Input.GetKeyDown (KeyCode.Return) ||
			Input.GetKeyDown (KeyCode.KeypadEnter) ||
			Input.GetKeyDown (KeyCode.JoystickButton0)) {
			
			staticMenu.apretada = true;
		}
	}

	/// <summary>
	/// Keyboard twin of seteaJoy, called from OnGUI with the event's KeyCode: it writes the
	/// unprefixed static and PlayerPrefs key that match tipo, storing the KeyCode name as text.
	/// </summary>
	void seteaTeclado(KeyCode key){


		// Cleared first, so further key events passed to OnGUI in the same frame are not captured.
		esperandoTecla = false;
		GameObject.Find ("CamaraMenu").GetComponent<AudioSource> ().PlayOneShot ((AudioClip)Resources.Load ("sonidos/sonidomenu2"));
		switch (tipo) {
		case "c1":
			staticMenu.c1 = key;
			PlayerPrefs.SetString ("c1", key.ToString ());
			break;
		case "c2":
			staticMenu.c2 = key;
			PlayerPrefs.SetString ("c2", key.ToString ());
			break;
		case "c3":
			staticMenu.c3 = key;
			PlayerPrefs.SetString ("c3", key.ToString ());
			break;
		case "c4":
			staticMenu.c4 = key;
			PlayerPrefs.SetString ("c4", key.ToString ());
			break;
		case "c5":
			staticMenu.c5 = key;
			PlayerPrefs.SetString ("c5", key.ToString ());
			break;
		case "sp":
			staticMenu.sp = key;
			PlayerPrefs.SetString ("sp", key.ToString ());
			break;
		case "rc1":
			staticMenu.rc1 = key;
			PlayerPrefs.SetString ("rc1", key.ToString ());
			break;
		case "rc2":
			staticMenu.rc2 = key;
			PlayerPrefs.SetString ("rc2", key.ToString ());
			break;
		case "rc3":
			staticMenu.rc3 = key;
			PlayerPrefs.SetString ("rc3", key.ToString ());
			break;
		case "rc4":
			staticMenu.rc4 = key;
			PlayerPrefs.SetString ("rc4", key.ToString ());
			break;
		case "rc5":
			staticMenu.rc5 = key;
			PlayerPrefs.SetString ("rc5", key.ToString ());
			break;
		case "rsp":
			staticMenu.rsp = key;
			PlayerPrefs.SetString ("rsp", key.ToString ());
			break;
		case "renter":
			staticMenu.renter = key;
			PlayerPrefs.SetString ("renter", key.ToString ());
			break;
		case "rpause":
			staticMenu.rpause = key;
			PlayerPrefs.SetString ("rpause", key.ToString ());
			break;
		}

		// Same release and latch as in seteaJoy, so navigation cannot start from the captured key.
		staticMenu.esperaInput = false;
		staticMenu.tiempo = 0f;
		staticMenu.presed = true;
		if (Input.GetKeyDown (KeyCode.Return) ||
			Input.GetKeyDown (KeyCode.KeypadEnter) ||
			Input.GetKeyDown (KeyCode.JoystickButton0)) {
			// A confirm key plays the click sound a second time here, on top of the one played at
			// the start of the method.
			GameObject.Find ("CamaraMenu").GetComponent<AudioSource> ().PlayOneShot ((AudioClip)Resources.Load ("sonidos/sonidomenu2"));
			staticMenu.apretada = true;
		}
	}
}
