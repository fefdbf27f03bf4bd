// The scene set-up for each level the game loads, done in code because Unity's scenes are not
// shipped: only the objects that carry the game's scripts, under the names and parents the
// scripts look up, with the Inspector values their own switch cases name. Everything else comes
// blank from the engine stand-in's Find rule. Also the blank assets the game cannot run without:
// the prefabs it instantiates, the ending movie, silent song clips as long as their charts, and
// blank textures for the stage circles and medals the scripts pick from progress.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>The level the player starts on: the one holding inicializadorGame.</summary>
	public const string First = "inicio";

	public static void Register()
	{
		// The first level holds a single object, the one carrying inicializadorGame.
		Engine.AddLevel(First, () => Make("inicializador").AddComponent<inicializadorGame>());
		Engine.AddLevel("intro", Intro);
		Engine.AddLevel("mainMenu", MainMenu);
		Engine.AddLevel("Stage1", Stage1);
		Engine.AddLevel("GuitarraControl", GuitarraControl);
		Engine.AddLevel("Ending", Ending);
		// The screen starts at 800x600 full screen, with these five modes on offer.
		Engine.SetDisplay(new[] { new Resolution(640, 480), new Resolution(800, 600), new Resolution(1024, 768),
			new Resolution(1280, 720), new Resolution(1920, 1080) }, 800, 600, true);
		// Assets are registered here, after the levels and before Program loads the first level,
		// so every level's set-up and scripts can load them.
		Assets();
	}

	/// <summary>
	/// The parent is set after the object is made, which lets Commands reach a child as
	/// "parent/child".
	/// </summary>
	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Makes a child object named name under parent and adds T to it. set then fills in the
	/// Inspector values straight away, before the level's first frame runs.
	/// </summary>
	static T Add<T>(GameObject parent, string name, Action<T> set) where T : Component
	{
		T c = Make(name, parent).AddComponent<T>();
		set(c);
		return c;
	}

	/// <summary>
	/// Each menu container carries its own controlaselected, and its buttons are added as children.
	/// </summary>
	static GameObject Menu(string name)
	{
		GameObject menu = Make(name);
		menu.AddComponent<controlaselected>();
		return menu;
	}

	static void Intro()
	{
		Make("intro");
		Make("video");
		Make("sr");
		Make("controlIntro").AddComponent<playMovie>();
	}

	static void MainMenu()
	{
		GameObject main = Menu("ContenedorMain");
		// Each entry is "object name:tipo", and indexMenu is the entry's place counted from 1, so
		// txt_NewGame gets 1 and txt_Exit gets 6.
		string[] mainEntries = { "txt_NewGame:play", "txt_Continue:continue", "txt_QuickPlay:quick", "txt_Options:options", "txt_Credits:credits", "txt_Exit:exit" };
		for (int i = 0; i < mainEntries.Length; i++)
		{
			string[] e = mainEntries[i].Split(':');
			// Add calls the lambda before returning, so capturing the loop variables i and e still
			// gives each button the values of its own pass.
			Add<MainMenuButton>(main, e[0], b => { b.tipo = e[1]; b.indexMenu = i + 1; });
		}

		GameObject sure = Menu("mensajenGame");
		Add<controlaNewGame>(sure, "txt_yes", b => { b.tipo = "yes"; b.indexMenu = 1; });
		Add<controlaNewGame>(sure, "txt_no", b => { b.tipo = "no"; b.indexMenu = 2; });

		GameObject level = Menu("ContenedorDificultad");
		Add<selectDificultad>(level, "txt_easy", b => { b.tipo = "easy"; b.indexMenu = 1; });
		Add<selectDificultad>(level, "txt_medium", b => { b.tipo = "medium"; b.indexMenu = 2; });
		Add<selectDificultad>(level, "txt_hard", b => { b.tipo = "hard"; b.indexMenu = 3; });
		Add<selectDificultad>(level, "txt_back", b => { b.tipo = "volver"; b.indexMenu = 4; });

		GameObject mode = Menu("contenedorModo");
		Add<selectModo>(mode, "txt_basic", b => { b.tipo = "basic"; b.indexMenu = 1; });
		Add<selectModo>(mode, "txt_rockstar", b => { b.tipo = "rockstar"; b.indexMenu = 2; });
		Add<selectModo>(mode, "txt_back", b => { b.tipo = "volver"; b.indexMenu = 3; });

		GameObject map = Menu("worldmap");
		for (int i = 1; i <= 5; i++)
			Add<controlaWorldMap>(map, "stage" + i, b => { b.tipo = "s" + i; b.indexMenu = i; });
		Add<controlaWorldMap>(map, "Volver", b => { b.tipo = "volver"; b.indexMenu = 6; });

		GameObject quick = Menu("quickPlay");
		Add<controlaquick>(quick, "Play", b => { b.tipo = "play"; b.indexMenu = 1; });
		Add<controlaquick>(quick, "Volver", b => { b.tipo = "volver"; b.indexMenu = 2; });
		Add<controlaquick>(quick, "img_Up", b => { b.tipo = "up"; b.indexMenu = 3; });
		Add<controlaquick>(quick, "img_Down", b => { b.tipo = "down"; b.indexMenu = 4; });

		GameObject options = Menu("ContenedorOptions");
		// Each entry is "object name:tipo:indexMenu"; the plus, minus and full-screen arrows all
		// take indexMenu 0, outside the 1 to 8 of the rows.
		string[] optionEntries = { "txt_resolucion:res:1", "txt_fullScreen:fs:2", "txt_Calidad:cal:3", "txt_post:post:4",
			"txt_volumen:vol:5", "Define Keys:definekeys:6", "Aplicar:aplicar:7", "Volver:volver:8",
			"masResolucion:masres:0", "menosResolucion:menosres:0", "fullScreen:fullWindows:0", "masCalidad:mascal:0",
			"menosCalidad:menoscal:0", "masPost:maspost:0", "menosPost:menospost:0", "masVolumen:masvol:0", "menosVolumen:menosvol:0" };
		foreach (string entry in optionEntries)
		{
			string[] e = entry.Split(':');
			Add<OptionsButtons>(options, e[0], b => { b.tipo = e[1]; b.indexMenu = int.Parse(e[2]); });
		}

		// Define keys: columns 1 and 2 are the basic and rockstar keyboard keys, 3 and 4 the same
		// on the gamepad; rows 9 and 10 (restore, back) belong to no column.
		GameObject keys = Menu("ContenedorDefine");
		string[] basic = { "c1", "c2", "c3", "c4", "c5", "sp" };
		string[] rockstar = { "rc1", "rc2", "rc3", "rc4", "rc5", "rsp", "renter", "rpause" };
		// pad 0 makes the keyboard buttons "btn"+tipo and pad 1 makes the gamepad buttons
		// "btnj"+tipo. For example, pad 1 with rockstar row 0 gives "btnjrc1": tipo rc1, control
		// joystick, indexMenu 1, indexMenu2 4.
		for (int pad = 0; pad <= 1; pad++)
			foreach (string[] set in new[] { basic, rockstar })
				for (int row = 0; row < set.Length; row++)
				{
					// The column is 1 for the basic set and 2 for the rockstar set, plus 2 on the
					// gamepad.
					int r = row, column = (set == basic ? 1 : 2) + 2 * pad;
					string tipo = set[row], control = pad == 0 ? "teclado" : "joystick";
					Add<definekeysbuttons>(keys, (pad == 0 ? "btn" : "btnj") + tipo, b => { b.tipo = tipo; b.control = control; b.indexMenu = r + 1; b.indexMenu2 = column; });
				}
		// Restaurar and Volver set no indexMenu2 or control, so those fields keep their defaults.
		Add<definekeysbuttons>(keys, "Restaurar", b => { b.tipo = "restaurar"; b.indexMenu = 9; });
		Add<definekeysbuttons>(keys, "Volver", b => { b.tipo = "volver"; b.indexMenu = 10; });

		GameObject credits = Menu("creditos");
		Add<controlaCredits>(credits, "Volver", b => b.tipo = "volver");

		Make("Loading").AddComponent<controlaTip>();
		GameObject camera = Make("CamaraMenu");
		camera.AddComponent<setBloom>();
		camera.AddComponent<BloomAndLensFlares>();
		camera.AddComponent<GlowEffect>();

		Make("Regalos").AddComponent<creaRegalos>();
		GameObject sled = Make("trineo");
		// The sled gets four 2-second clips, l1 to l4, before controlaTrineo is added.
		for (int i = 1; i <= 4; i++) sled.GetComponent<Animation>().AddClip(new AnimationClip("l" + i, 2f), "l" + i);
		sled.AddComponent<controlaTrineo>();
		for (int i = 1; i <= 4; i++) Make("l" + i).AddComponent<humo>();
		Make("trail").AddComponent<mueveTrailTrineo>();
		Make("santa").AddComponent<rayoSanta>();
		Make("panelLeft").AddComponent<posicionaPanelLeft>();
		Make("panelRight").AddComponent<posicionaPanelRight>();
		Make("cartel").AddComponent<Billboard>();
		Make("propaganda1").AddComponent<clickPropaganda1>();
		Make("propaganda2").AddComponent<clickPropaganda2>();
		Make("propaganda3").AddComponent<clickPropaganda3>();
		Make("propaganda4").AddComponent<clickPropaganda4>();
	}

	static void Stage1()
	{
		Make("CamaraBackground").AddComponent<ControlaCamara>();
		Make("Escenario").AddComponent<ControlaBackground>();
		Make("Loading").AddComponent<controlaTip>();
	}

	static void GuitarraControl()
	{
		// All these children are made before CoreSystem is added.
		GameObject guitar = Make("Guitarra");
		// Children the scripts reach both through Guitarra and by GameObject.Find.
		foreach (string child in new[] { "SonidoCancionGuitarra", "starReadyPanel", "scoreCombo", "hudPlano1", "hudPlano2",
			"hudMedalla", "hudLetra", "botonGood", "botonMiss", "botonNada", "guitarNeck", "guitarNeckExtra", "energia" })
			Make(child, guitar);
		// The note objects are named "Nota 1" to "Nota 5", each with its own ApretaNota.
		for (int i = 1; i <= 5; i++) Make("Nota " + i, guitar).AddComponent<ApretaNota>();
		guitar.AddComponent<CoreSystem>();

		// hudPause and hudTryAgain both have children named textoRetry and textoBack, so a lookup
		// has to go through the parent, as in "hudPause/textoRetry".
		GameObject pause = Make("hudPause", guitar);
		pause.AddComponent<controlaselected>();
		Add<selectPause>(pause, "textoContinue", b => { b.tipo = "continue"; b.indexMenu = 1; });
		Add<selectPause>(pause, "textoRetry", b => { b.tipo = "retry"; b.indexMenu = 2; });
		Add<selectPause>(pause, "textoBack", b => { b.tipo = "back"; b.indexMenu = 3; });
		GameObject again = Make("hudTryAgain", guitar);
		again.AddComponent<controlaselected>();
		Add<selectRetry>(again, "textoRetry", b => { b.tipo = "retry"; b.indexMenu = 1; });
		Add<selectRetry>(again, "textoBack", b => { b.tipo = "back"; b.indexMenu = 2; });

		Make("Main Camera").AddComponent<setBloom>();
		Make("camaraStar").AddComponent<setBloom>();
	}

	static void Ending()
	{
		GameObject ending = Make("Ending");
		// Both loads read assets that Assets registered at start: the 20-second clip and the
		// 8-second movie.
		ending.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("musicas/ending");
		ending.renderer.material.mainTexture = (Texture)Resources.Load("videos/ending");
		// The Final object starts with its renderer off.
		Make("Final").renderer.enabled = false;
		ending.AddComponent<Ending>();
	}

	static void Assets()
	{
		// Each pattern is filled with 1 to 5, so "nota{0}s" gives nota1s to nota5s; five patterns
		// make 25 note prefabs, plus the five star variants below.
		string[] notes = { "nota{0}", "nota{0}s", "notaT{0}", "notaT{0}s", "linea{0}" };
		foreach (string note in notes)
			for (int i = 1; i <= 5; i++) Engine.AddAsset(string.Format(note, i), new GameObject(string.Format(note, i)));
		foreach (string star in new[] { "notaS", "notaSs", "notaTS", "notaTSs", "lineaS" })
			Engine.AddAsset(star, new GameObject(star));
		// The three stage parts are registered as stage1/part1 to stage1/part3, each with a
		// VariablesPartes.
		for (int i = 1; i <= 3; i++)
		{
			GameObject part = new GameObject("part" + i);
			part.AddComponent<VariablesPartes>();
			Engine.AddAsset("stage1/part" + i, part);
		}
		// The children caja and fuego are made before AddAsset, so they leave the scene along with
		// their parent. This makes 13 gift prefabs, fall/fall1 to fall/fall13.
		for (int i = 1; i <= 13; i++)
		{
			GameObject gift = new GameObject("fall" + i);
			Make("caja", gift);
			Make("fuego", gift).AddComponent<fueguitoRegalo>();
			Engine.AddAsset("fall/fall" + i, gift);
		}
		// Clip lengths are in seconds of game time; a source playing one of these clips stops once
		// that much time has passed.
		Engine.AddAsset("musicas/01 SILENT NIGHT SHORT", new AudioClip("01 SILENT NIGHT SHORT", 40f));
		Engine.AddAsset("musicas/02 Hark the Herald MP3", new AudioClip("02 Hark the Herald MP3", 146.5625f));
		Engine.AddAsset("musicas/03 JOY to the world", new AudioClip("03 JOY to the world", 118.71875f));
		Engine.AddAsset("musicas/ending", new AudioClip("ending", 20f));
		Engine.AddAsset("videos/ending", new MovieTexture("ending", 8f));
		foreach (string circle in new[] { "verde", "amarillo", "rojo" }) Engine.AddAsset("circulos/" + circle, new Texture(circle));
		// Ten textures result, from texturasMedallas/MEDAL---S to texturasMedallas/hudMSG_medalD.
		foreach (string medal in new[] { "MEDAL---", "hudMSG_medal" })
			foreach (string letter in new[] { "S", "A", "B", "C", "D" }) Engine.AddAsset("texturasMedallas/" + medal + letter, new Texture(medal + letter));
	}
}
