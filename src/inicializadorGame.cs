/*
 * Runs at startup to load persisted settings from PlayerPrefs into the static staticMenu fields,
 * writing a default for most missing keys so later reads find them. Display resolution and
 * fullscreen are applied immediately. The chosen quality level is applied later by the setear
 * coroutine, which then loads the "intro" scene. Keyboard bindings are saved as KeyCode names and
 * parsed back, while joystick bindings are kept as plain strings.
 */
using System;
using UnityEngine;
using System.Collections;

public class inicializadorGame : MonoBehaviour
{
	/// <summary>
	/// Default resolution, used until a "width" key exists in PlayerPrefs.
	/// </summary>
	private int width = 800;

	private int height = 600;

	/// <summary>
	/// Default quality name; it must match one of the switch cases in Start to take effect.
	/// </summary>
	private string calidad = "Good";

	/// <summary>
	/// Read from "fullScreen", which the options save as "True" or "False"; the comparison is
	/// case-sensitive ("False", not "false").
	/// </summary>
	private string fullscreen = "true";

	private bool fscreen;

	private void Start()
	{
		// Caps rendering at 60 frames per second and keeps the game running when the window loses
		// focus.
		Application.targetFrameRate = 60;
		Application.runInBackground = true;
		// Bloom shares the "quality" key as its presence check, so bloom is read, or defaulted to
		// "high", only together with quality.
		if (PlayerPrefs.HasKey("quality"))
		{
			this.calidad = PlayerPrefs.GetString("quality");
			staticMenu.bloom = PlayerPrefs.GetString("bloom");
		}
		else
		{
			PlayerPrefs.SetString("quality", this.calidad);
			PlayerPrefs.SetString("bloom", "high");
			staticMenu.bloom = "high";
		}
		// A stored volume overrides the listener; otherwise the current listener volume is saved
		// as the default.
		if (PlayerPrefs.HasKey("volume"))
		{
			AudioListener.volume = PlayerPrefs.GetFloat("volume");
		}
		else
		{
			PlayerPrefs.SetFloat("volume", AudioListener.volume);
		}
		// Height and fullscreen are read only when "width" exists and are not defaulted here, so
		// all three keep their field values until something stores them.
		if (PlayerPrefs.HasKey("width"))
		{
			this.width = PlayerPrefs.GetInt("width");
			this.height = PlayerPrefs.GetInt("height");
			this.fullscreen = PlayerPrefs.GetString("fullScreen");
		}
		// Any value other than exactly "False", including the field's default "true", gives
		// fullscreen.
		this.fscreen = true;
		if (this.fullscreen == "False")
		{
			this.fscreen = false;
		}
		staticMenu.fullscreen = this.fscreen;
		Screen.SetResolution(this.width, this.height, this.fscreen);
		// A stored name matching no case leaves staticMenu.calidad unchanged.
		switch (this.calidad)
		{
		case "Fastest":
			staticMenu.calidad = QualityLevel.Fastest;
			break;
		case "Fast":
			staticMenu.calidad = QualityLevel.Fast;
			break;
		case "Simple":
			staticMenu.calidad = QualityLevel.Simple;
			break;
		case "Good":
			staticMenu.calidad = QualityLevel.Good;
			break;
		case "Beautiful":
			staticMenu.calidad = QualityLevel.Beautiful;
			break;
		case "Fantastic":
			staticMenu.calidad = QualityLevel.Fantastic;
			break;
		}
		// Each binding round-trips through KeyCode.ToString and Enum.Parse. Enum.Parse is
		// case-sensitive and throws ArgumentException for a name that isn't a KeyCode member,
		// which ends Start there. The defaults here are A, S, D, K, L and Space.
		if (PlayerPrefs.HasKey("c1"))
		{
			staticMenu.c1 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("c1"));
		}
		else
		{
			staticMenu.c1 = KeyCode.A;
			PlayerPrefs.SetString("c1", staticMenu.c1.ToString());
		}
		if (PlayerPrefs.HasKey("c2"))
		{
			staticMenu.c2 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("c2"));
		}
		else
		{
			staticMenu.c2 = KeyCode.S;
			PlayerPrefs.SetString("c2", staticMenu.c2.ToString());
		}
		if (PlayerPrefs.HasKey("c3"))
		{
			staticMenu.c3 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("c3"));
		}
		else
		{
			staticMenu.c3 = KeyCode.D;
			PlayerPrefs.SetString("c3", staticMenu.c3.ToString());
		}
		if (PlayerPrefs.HasKey("c4"))
		{
			staticMenu.c4 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("c4"));
		}
		else
		{
			staticMenu.c4 = KeyCode.K;
			PlayerPrefs.SetString("c4", staticMenu.c4.ToString());
		}
		if (PlayerPrefs.HasKey("c5"))
		{
			staticMenu.c5 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("c5"));
		}
		else
		{
			staticMenu.c5 = KeyCode.L;
			PlayerPrefs.SetString("c5", staticMenu.c5.ToString());
		}
		if (PlayerPrefs.HasKey("sp"))
		{
			staticMenu.sp = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("sp"));
		}
		else
		{
			staticMenu.sp = KeyCode.Space;
			PlayerPrefs.SetString("sp", staticMenu.sp.ToString());
		}
		// The r-prefixed set defaults to the number keys 1 to 5, Space, Return and Escape.
		if (PlayerPrefs.HasKey("rc1"))
		{
			staticMenu.rc1 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rc1"));
		}
		else
		{
			staticMenu.rc1 = KeyCode.Alpha1;
			PlayerPrefs.SetString("rc1", staticMenu.rc1.ToString());
		}
		if (PlayerPrefs.HasKey("rc2"))
		{
			staticMenu.rc2 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rc2"));
		}
		else
		{
			staticMenu.rc2 = KeyCode.Alpha2;
			PlayerPrefs.SetString("rc2", staticMenu.rc2.ToString());
		}
		if (PlayerPrefs.HasKey("rc3"))
		{
			staticMenu.rc3 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rc3"));
		}
		else
		{
			staticMenu.rc3 = KeyCode.Alpha3;
			PlayerPrefs.SetString("rc3", staticMenu.rc3.ToString());
		}
		if (PlayerPrefs.HasKey("rc4"))
		{
			staticMenu.rc4 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rc4"));
		}
		else
		{
			staticMenu.rc4 = KeyCode.Alpha4;
			PlayerPrefs.SetString("rc4", staticMenu.rc4.ToString());
		}
		if (PlayerPrefs.HasKey("rc5"))
		{
			staticMenu.rc5 = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rc5"));
		}
		else
		{
			staticMenu.rc5 = KeyCode.Alpha5;
			PlayerPrefs.SetString("rc5", staticMenu.rc5.ToString());
		}
		if (PlayerPrefs.HasKey("rsp"))
		{
			staticMenu.rsp = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rsp"));
		}
		else
		{
			staticMenu.rsp = KeyCode.Space;
			PlayerPrefs.SetString("rsp", staticMenu.rsp.ToString());
		}
		if (PlayerPrefs.HasKey("renter"))
		{
			staticMenu.renter = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("renter"));
		}
		else
		{
			staticMenu.renter = KeyCode.Return;
			PlayerPrefs.SetString("renter", staticMenu.renter.ToString());
		}
		if (PlayerPrefs.HasKey("rpause"))
		{
			staticMenu.rpause = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rpause"));
		}
		else
		{
			staticMenu.rpause = KeyCode.Escape;
			PlayerPrefs.SetString("rpause", staticMenu.rpause.ToString());
		}
		// Joystick bindings are stored and returned as raw strings with no parsing or validation
		// here; their format is interpreted by whatever reads staticMenu.
		if (PlayerPrefs.HasKey("jc1"))
		{
			staticMenu.jc1 = PlayerPrefs.GetString("jc1");
		}
		else
		{
			staticMenu.jc1 = "joy4";
			PlayerPrefs.SetString("jc1", staticMenu.jc1);
		}
		if (PlayerPrefs.HasKey("jc2"))
		{
			staticMenu.jc2 = PlayerPrefs.GetString("jc2");
		}
		else
		{
			staticMenu.jc2 = "joy5";
			PlayerPrefs.SetString("jc2", staticMenu.jc2);
		}
		if (PlayerPrefs.HasKey("jc3"))
		{
			staticMenu.jc3 = PlayerPrefs.GetString("jc3");
		}
		else
		{
			staticMenu.jc3 = "9axis";
			PlayerPrefs.SetString("jc3", staticMenu.jc3);
		}
		if (PlayerPrefs.HasKey("jc4"))
		{
			staticMenu.jc4 = PlayerPrefs.GetString("jc4");
		}
		else
		{
			staticMenu.jc4 = "0axis";
			PlayerPrefs.SetString("jc4", staticMenu.jc4);
		}
		if (PlayerPrefs.HasKey("jc5"))
		{
			staticMenu.jc5 = PlayerPrefs.GetString("jc5");
		}
		else
		{
			staticMenu.jc5 = "joy0";
			PlayerPrefs.SetString("jc5", staticMenu.jc5);
		}
		if (PlayerPrefs.HasKey("jsp"))
		{
			staticMenu.jsp = PlayerPrefs.GetString("jsp");
		}
		else
		{
			staticMenu.jsp = "joy2";
			PlayerPrefs.SetString("jsp", staticMenu.jsp);
		}
		if (PlayerPrefs.HasKey("jrc1"))
		{
			staticMenu.jrc1 = PlayerPrefs.GetString("jrc1");
		}
		else
		{
			staticMenu.jrc1 = "joy0";
			PlayerPrefs.SetString("jrc1", staticMenu.jrc1);
		}
		if (PlayerPrefs.HasKey("jrc2"))
		{
			staticMenu.jrc2 = PlayerPrefs.GetString("jrc2");
		}
		else
		{
			staticMenu.jrc2 = "joy1";
			PlayerPrefs.SetString("jrc2", staticMenu.jrc2);
		}
		if (PlayerPrefs.HasKey("jrc3"))
		{
			staticMenu.jrc3 = PlayerPrefs.GetString("jrc3");
		}
		else
		{
			staticMenu.jrc3 = "joy3";
			PlayerPrefs.SetString("jrc3", staticMenu.jrc3);
		}
		if (PlayerPrefs.HasKey("jrc4"))
		{
			staticMenu.jrc4 = PlayerPrefs.GetString("jrc4");
		}
		else
		{
			staticMenu.jrc4 = "joy2";
			PlayerPrefs.SetString("jrc4", staticMenu.jrc4);
		}
		if (PlayerPrefs.HasKey("jrc5"))
		{
			staticMenu.jrc5 = PlayerPrefs.GetString("jrc5");
		}
		else
		{
			staticMenu.jrc5 = "joy4";
			PlayerPrefs.SetString("jrc5", staticMenu.jrc5);
		}
		if (PlayerPrefs.HasKey("jrsp"))
		{
			staticMenu.jrsp = PlayerPrefs.GetString("jrsp");
		}
		else
		{
			staticMenu.jrsp = "5axis";
			PlayerPrefs.SetString("jrsp", staticMenu.jrsp);
		}
		if (PlayerPrefs.HasKey("jrenter"))
		{
			staticMenu.jrenter = PlayerPrefs.GetString("jrenter");
		}
		else
		{
			staticMenu.jrenter = "7axis";
			PlayerPrefs.SetString("jrenter", staticMenu.jrenter);
		}
		if (PlayerPrefs.HasKey("jrpause"))
		{
			staticMenu.jrpause = PlayerPrefs.GetString("jrpause");
		}
		else
		{
			staticMenu.jrpause = "joy7";
			PlayerPrefs.SetString("jrpause", staticMenu.jrpause);
		}
		// By this point the "volume" key exists either way, so this applies the stored value
		// again.
		if (PlayerPrefs.HasKey("volume"))
		{
			AudioListener.volume = PlayerPrefs.GetFloat("volume");
		}
		else
		{
			PlayerPrefs.SetFloat("volume", AudioListener.volume);
		}
		// The quality level and the scene change are deferred to the coroutine rather than applied
		// inside Start.
		StartCoroutine(this.setear());
	}

	/// <summary>
	/// Waits 0.2 s before setting the quality level from staticMenu.calidad, then 0.5 s more before
	/// loading "intro", so the scene change comes about 0.7 s after Start.
	/// </summary>
	private IEnumerator setear()
	{
		yield return new WaitForSeconds(0.2f);
		QualitySettings.currentLevel = staticMenu.calidad;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("intro");
		yield break;
	}
}
