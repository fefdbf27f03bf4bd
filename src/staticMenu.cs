/*
 * Keeps the game's shared menu, settings and input state in one static class, so every caller
 * reads and writes the same values. On first use, the static constructor fills the tip strings and
 * loads numbered animation frames from Resources into texture arrays. getjoyDown and getjoyUp turn
 * a binding string into a joystick button check or an axis threshold check. For axes, both use the
 * shared preseds latches and the CHKPRESSED flag to track whether a push has already been
 * reported. reiniciar clears that shared input state.
 */
using UnityEngine;
public static class staticMenu  {
	public static bool isDemo=true;
	public static int indexMenu;
	public static int indexMenu2;
	public static bool presed=false;
	public static float tiempo=0;
	public static bool apretada=false;
	public static bool esperaInput=false;
	public static int index;
	public static int cantidad;
	public static bool fullscreen;
	public static QualityLevel calidad;
	public static string bloom="low";
	public static int Loaded=0;
	public static int tip=1;
	/// <summary>
	/// Sized four, but the static constructor fills only indices 1 to 3, leaving index 0 null; tip
	/// starts at 1.
	/// </summary>
	public static string[] tips=new string[4];


	public static KeyCode c1;
	public static KeyCode c2;
	public static KeyCode c3;
	public static KeyCode c4;
	public static KeyCode c5;
	public static KeyCode sp;
	public static KeyCode rc1;
	public static KeyCode rc2;
	public static KeyCode rc3;
	public static KeyCode rc4;
	public static KeyCode rc5;
	public static KeyCode rsp;
	public static KeyCode renter;
	public static KeyCode rpause;

	//joys
	public static string jc1="joy0";
	/// <summary>
	/// Bindings use the "joy" plus number form that getjoyDown and getjoyUp parse, so the default
	/// "joy0" resolves to JoystickButton0 and latch slot 0.
	/// </summary>
	public static string jc2="joy0";
	public static string jc3="joy0";
	public static string jc4="joy0";
	public static string jc5="joy0";
	public static string jsp="joy0";
	public static string jrc1="joy0";
	public static string jrc2="joy0";
	public static string jrc3="joy0";
	public static string jrc4="joy0";
	public static string jrc5="joy0";
	public static string jrsp="joy0";
	public static string jrenter="joy0";
	public static string jrpause="joy0";
	//fin
	public static int dificultad=1;
	public static bool modo=false;

	public static int currentStage = 1;
	public static int maxStage=1;
	public static int minStage=1;

	public static string tipoPlay;
	public static string contNew="newGame";
	public static string ir="normal";
	public static int currentCancion=0;
	
	public static Texture[] selected=new Texture[45];
	public static Texture[] regalo=new Texture[31];
	public static Texture[] brillo=new Texture[32];
	public static Texture[] guitarra=new Texture[34];
	public static Texture[] mano=new Texture[33];
	public static Texture[] rayo=new Texture[30];
	public static Texture[] humo = new Texture[20];
	public static Texture[] tTrineo=new Texture[31];
	public static KeyCode teclaApretada;
	public static bool CHKPRESSED=true;
	/// <summary>
	/// Per-input latch flags shared by getjoyDown, getjoyUp and reiniciar; "joyN" uses slot N, and
	/// an axis uses 100 plus the leading digit of its name.
	/// </summary>
	public static bool[] preseds=new bool[1000];
	/// <summary>
	/// Runs once, on first use of the class, and loads every animation frame at that point.
	/// </summary>
	static staticMenu(){
		tips[1]="tapping notes can be played without strumming the guitar";
		tips[2]="play a sequence of Rock notes to fill your Rock power gauge";
		tips[3]="when your rock power gauge is full, activate it to double your score";
		
		for(int i=0;i<1000;i++){
			preseds[i]=false;
		}
		// Frame files are numbered from 1 with four-digit padding: i=0 loads "franjaglow0001", i=8
		// loads "franjaglow0009", and from i=9 the "00" prefix gives "franjaglow0010". The same
		// scheme repeats in the loops below and only fits frame numbers up to 99.
		for(int i=0;i<45;i++){
			if(i<9)
			selected[i]=Resources.Load("texturaMenu/franjaglow000"+(i+1).ToString()) as Texture;
			else
				selected[i]=Resources.Load("texturaMenu/franjaglow00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<31;i++){
			if(i<9)
				regalo[i]=Resources.Load("trail regalo/trailregalo000"+(i+1).ToString()) as Texture;
			else
				regalo[i]=Resources.Load("trail regalo/trailregalo00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<32;i++){
			if(i<9)
				brillo[i]=Resources.Load("resplandor santa/resplandorsanta000"+(i+1).ToString()) as Texture;
			else
				brillo[i]=Resources.Load("resplandor santa/resplandorsanta00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<30;i++){
			if(i<9)
				rayo[i]=Resources.Load("rayo/rayo000"+(i+1).ToString()) as Texture;
			else
				rayo[i]=Resources.Load("rayo/rayo00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<33;i++){
			if(i<9)
				mano[i]=Resources.Load("electricidad mano/electricity000"+(i+1).ToString()) as Texture;
			else
				mano[i]=Resources.Load("electricidad mano/electricity00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<34;i++){
			if(i<9)
				guitarra[i]=Resources.Load("electricidad guitarra/electricidadguitar000"+(i+1).ToString()) as Texture;
			else
				guitarra[i]=Resources.Load("electricidad guitarra/electricidadguitar00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<20;i++){
				if(i<9)
					humo[i]=Resources.Load("humo/ondacannon000"+(i+1).ToString()) as Texture;
				else
					humo[i]=Resources.Load("humo/ondacannon00"+(i+1).ToString()) as Texture;
		}
		for(int i=0;i<31;i++){
			if(i<9)
				tTrineo[i]=Resources.Load("trail trineo/triailtrineo000"+(i+1).ToString()) as Texture;
			else
				tTrineo[i]=Resources.Load("trail trineo/triailtrineo00"+(i+1).ToString()) as Texture;
		}
	}
	//sistema de input unificado
	public static bool getjoyDown(string tipo){
		int hashJoy;
		KeyCode joy;
		// The binding must be at least three characters long; an axis name must start with a
		// digit, or int.Parse throws. For example, an axis name starting with "4" maps to slot
		// 104.
		if(tipo.Substring(0,3)=="joy")
		hashJoy=int.Parse(tipo.Substring(3));
		else
		hashJoy=100+int.Parse(tipo.Substring(0,1));

		// While CHKPRESSED is true, an input whose latch is already set reports false here.
		if(preseds[hashJoy]==true && CHKPRESSED)return false;

		if(tipo.Substring(0,3)=="joy"){
			// Suffixes 0 to 18 map to the matching button; any other suffix, such as "joy25",
			// falls to JoystickButton19, although its latch slot is still 25.
			switch(tipo.Substring(3)){
			case "0":
			joy=KeyCode.JoystickButton0;
			break;
			case "1":
			joy=KeyCode.JoystickButton1;
			break;
			case "2":
			joy=KeyCode.JoystickButton2;
			break;
			case "3":
			joy=KeyCode.JoystickButton3;
			break;
			case "4":
			joy=KeyCode.JoystickButton4;
			break;
			case "5":
			joy=KeyCode.JoystickButton5;
			break;
			case "6":
			joy=KeyCode.JoystickButton6;
			break;
			case "7":
			joy=KeyCode.JoystickButton7;
			break;
			case "8":
			joy=KeyCode.JoystickButton8;
			break;
			case "9":
			joy=KeyCode.JoystickButton9;
			break;
			case "10":
			joy=KeyCode.JoystickButton10;
			break;
			case "11":
			joy=KeyCode.JoystickButton11;
			break;
			case "12":
			joy=KeyCode.JoystickButton12;
			break;
			case "13":
			joy=KeyCode.JoystickButton13;
			break;
			case "14":
			joy=KeyCode.JoystickButton14;
			break;
			case "15":
			joy=KeyCode.JoystickButton15;
			break;
			case "16":
			joy=KeyCode.JoystickButton16;
			break;
			case "17":
			joy=KeyCode.JoystickButton17;
			break;
			case "18":
			joy=KeyCode.JoystickButton18;
			break;
			default:
			joy=KeyCode.JoystickButton19;
			break;
			}
			return Input.GetKeyDown(joy);
		}else{
			
			// A push past 0.8 in either direction with the latch clear sets the latch, clears
			// CHKPRESSED and reports true.
			if(Input.GetAxis(tipo)<-0.8 || Input.GetAxis(tipo)>0.8)
			{if(preseds[hashJoy]==false){preseds[hashJoy]=true;CHKPRESSED=false;return true;}}

			if((Input.GetAxis(tipo)<-0.8 || Input.GetAxis(tipo)>0.8) && CHKPRESSED)return false;
			CHKPRESSED=false;
			// Reaching this line means either the axis is inside the threshold, giving false, or
			// the latch is set with CHKPRESSED false, so a held axis reports true on each call.
			return (Input.GetAxis(tipo)<-0.8 || Input.GetAxis(tipo)>0.8);
		}
	}
	public static bool getjoyUp(string tipo){
		int hashJoy;
		KeyCode joy;
		if(tipo.Substring(0,3)=="joy")
		hashJoy=int.Parse(tipo.Substring(3));
		else
		hashJoy=100+int.Parse(tipo.Substring(0,1));
		
		if(tipo.Substring(0,3)=="joy"){
			switch(tipo.Substring(3)){
			case "0":
			joy=KeyCode.JoystickButton0;
			break;
			case "1":
			joy=KeyCode.JoystickButton1;
			break;
			case "2":
			joy=KeyCode.JoystickButton2;
			break;
			case "3":
			joy=KeyCode.JoystickButton3;
			break;
			case "4":
			joy=KeyCode.JoystickButton4;
			break;
			case "5":
			joy=KeyCode.JoystickButton5;
			break;
			case "6":
			joy=KeyCode.JoystickButton6;
			break;
			case "7":
			joy=KeyCode.JoystickButton7;
			break;
			case "8":
			joy=KeyCode.JoystickButton8;
			break;
			case "9":
			joy=KeyCode.JoystickButton9;
			break;
			case "10":
			joy=KeyCode.JoystickButton10;
			break;
			case "11":
			joy=KeyCode.JoystickButton11;
			break;
			case "12":
			joy=KeyCode.JoystickButton12;
			break;
			case "13":
			joy=KeyCode.JoystickButton13;
			break;
			case "14":
			joy=KeyCode.JoystickButton14;
			break;
			case "15":
			joy=KeyCode.JoystickButton15;
			break;
			case "16":
			joy=KeyCode.JoystickButton16;
			break;
			case "17":
			joy=KeyCode.JoystickButton17;
			break;
			case "18":
			joy=KeyCode.JoystickButton18;
			break;
			default:
			joy=KeyCode.JoystickButton19;
			break;
			}
			return Input.GetKeyUp(joy);
		}else{
			// Release uses a 0.5 band, looser than the 0.8 press threshold. A centered axis
			// reports true only on the call that clears its latch, and false if it was not
			// latched.
			if(Input.GetAxis(tipo)<=0.5f && Input.GetAxis(tipo)>=-0.5f){if(preseds[hashJoy]==true){preseds[hashJoy]=false;}
			else{
				return false;
			}
			}
			
			// Outside the band this is false, so the latch stays set while the axis is held.
			return (Input.GetAxis(tipo)<=0.5f && Input.GetAxis(tipo)>=-0.5f);
		}
	}
	//fin
	public static void reiniciar(){
		// Returns the input state to how the static constructor left it: CHKPRESSED true and all
		// 1000 latches cleared.
		CHKPRESSED=true;
		for(int i=0;i<1000;i++){
			preseds[i]=false;
		}
	}
}
