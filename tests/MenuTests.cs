// The main menu level, driven by the typed commands a player uses.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// An entry counts as highlighted when its material colour is mostly red with little green: red
	/// above 0.5 and green below 0.2. Only the colour is read, so any entry tinted that way passes.
	/// </summary>
	static bool Highlighted(Session s, string entry)
	{
		return s.Get(entry).renderer.material.color.r > 0.5f && s.Get(entry).renderer.material.color.g < 0.2f;
	}

	/// <summary>
	/// The tests tell which panel is in front from this local z. ContenedorMain reads -5 on the
	/// title screen, 10 when shown, and -10 when another panel replaces it.
	/// </summary>
	static float Z(Session s, string name) { return s.Get(name).transform.localPosition.z; }

	[Fact]
	public void AnyKeyGrowsTheMenuInWithNewGameHighlighted()
	{
		using (Session s = new Session())
		{
			s.ToTitle();
			Assert.Equal(-5, Z(s, "ContenedorMain"));
			Assert.Equal(0.5f, s.Get("ContenedorMain").transform.localScale.x);
			s.Run("wait 2");
			Assert.Equal(-5, Z(s, "ContenedorMain"));
			// K is not a menu key, so this shows that any key opens the menu.
			s.Run("press K", "wait 1.1");
			Assert.Equal(10, Z(s, "ContenedorMain"));
			Assert.True(Highlighted(s, "txt_NewGame"));
			s.Run("wait 0.6");
			Assert.Equal(1f, s.Get("ContenedorMain").transform.localScale.x);
			// Index 1 is New Game. The index runs 1 to 6: 2 Continue, 3 Quick Play, 4 Options, 5
			// Credits and 6 Exit, as the later tests reach them.
			Assert.Equal(1, staticMenu.indexMenu);
		}
	}

	[Fact]
	public void StickMovesTheHighlightWithWrapAroundAndConfirmRunsTheEntry()
	{
		using (Session s = new Session())
		{
			s.ToMainMenu();
			// Each move is a push followed by a return to 0, so the next push counts as a new one.
			// Pushing up from 1 wraps to 6.
			s.Run("axis Vertical 1", "axis Vertical 0");
			Assert.Equal(6, staticMenu.indexMenu);
			Assert.True(Highlighted(s, "txt_Exit"));
			Assert.False(Highlighted(s, "txt_NewGame"));
			// Two pushes down go 6 to 1 and then 1 to 2, wrapping the other way.
			s.Run("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0");
			Assert.Equal(2, staticMenu.indexMenu);
			// A held stick repeats. The push itself steps 2 to 3, and by 0.9 s of holding a second
			// step reaches 4 before the release.
			s.Run("axis Vertical -1", "wait 0.5");
			Assert.Equal(3, staticMenu.indexMenu);
			s.Run("wait 0.4", "axis Vertical 0");
			Assert.Equal(4, staticMenu.indexMenu);
			// KeypadEnter confirms as well as Return. Index 4 opens Options, which moves to z 10
			// at full scale while the main panel goes back to -10.
			s.Run("press KeypadEnter", "wait 0.6");
			Assert.Equal(10, Z(s, "ContenedorOptions"));
			Assert.Equal(1f, s.Get("ContenedorOptions").transform.localScale.x);
			Assert.Equal(-10, Z(s, "ContenedorMain"));
			Assert.True(Highlighted(s, "txt_Calidad"));
		}
	}

	[Fact]
	public void NewGameYesClearsTheSavedGameAndNoGoesBack()
	{
		using (Session s = new Session())
		{
			// These saved values are seeded so that the test can check which ones a confirmed New
			// Game clears and which it resets.
			PlayerPrefs.SetFloat("s1score", 500);
			PlayerPrefs.SetString("s2medal3", "A");
			PlayerPrefs.SetInt("rockstar", 1);
			PlayerPrefs.SetInt("maxStage", 4);
			s.ToMainMenu();
			// Return is held down, not pressed. The confirm message comes to z 5 with yes
			// highlighted, and the difficulty panel stays hidden until the choice is made.
			s.Run("down Return", "wait 0.5");
			Assert.Equal(5, Z(s, "mensajenGame"));
			Assert.True(Highlighted(s, "txt_yes"));
			Assert.Equal(-10, Z(s, "ContenedorDificultad"));
			// Return is released here, before the stick moves to no and the next press answers.
			s.Run("up Return");
			s.Run("axis Vertical -1", "axis Vertical 0", "press Return");
			Assert.Equal(-10, Z(s, "mensajenGame"));
			Assert.Equal(10, Z(s, "ContenedorMain"));
			Assert.True(Highlighted(s, "txt_NewGame"));
			// Answering no returns to the menu and leaves the save untouched.
			Assert.True(PlayerPrefs.HasKey("s1score"));

			// The first Return opens the question again, and the second answers yes, which is
			// highlighted first.
			s.Run("press Return", "press Return", "wait 0.6");
			foreach (string key in new[] { "s1score", "s2medal3", "rockstar", "dificultad" })
				Assert.False(PlayerPrefs.HasKey(key), key);
			// maxStage was 4 and is reset to 1, not removed, as are minStage and currentStage. The
			// other seeded keys are deleted.
			Assert.Equal(1, PlayerPrefs.GetInt("maxStage"));
			Assert.Equal(1, PlayerPrefs.GetInt("minStage"));
			Assert.Equal(1, PlayerPrefs.GetInt("currentStage"));
			Assert.Equal("history", staticMenu.tipoPlay);
			Assert.Equal(10, Z(s, "ContenedorDificultad"));
			Assert.Equal(1f, s.Get("ContenedorDificultad").transform.localScale.x);
			Assert.True(Highlighted(s, "txt_easy"));
			// The difficulty panel opens with easy highlighted and easy's video child shown.
			Assert.True(s.Get("txt_easy").transform.Find("video").renderer.enabled);
		}
	}

	[Fact]
	public void ContinueAndThePromoBannersOpenTheirPages()
	{
		using (Session s = new Session())
		{
			s.ToMainMenu();
			// Each of the four banners logs the same url line, so four lines are counted.
			for (int i = 1; i <= 4; i++) s.Run("click propaganda" + i);
			Assert.Equal(4, s.Lines.Count(l => l == "url http://www.promo.example/"));
			// One push down reaches Continue (index 2), which opens the game site's url and sets
			// isDemo.
			s.Run("axis Vertical -1", "axis Vertical 0", "press Return");
			Assert.Equal("url http://www.game-site.example/", s.Lines.Last(l => l.StartsWith("url")));
			Assert.True(staticMenu.isDemo);
		}
	}

	[Fact]
	public void DifficultyIsSavedThenTheModePanelAndBackReturnsToTheMenu()
	{
		using (Session s = new Session())
		{
			s.ToDifficulty();
			// Two pushes down from easy reach the third entry, which is saved as dificultad 3 both
			// in PlayerPrefs and in staticMenu.
			s.Run("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "press Return", "wait 0.6");
			Assert.Equal(3, PlayerPrefs.GetInt("dificultad"));
			Assert.Equal(3, staticMenu.dificultad);
			Assert.Equal(-10, Z(s, "ContenedorDificultad"));
			Assert.Equal(10, Z(s, "contenedorModo"));
			Assert.True(Highlighted(s, "txt_basic"));
			// One push up from the first mode entry wraps to the entry that goes back, here to the
			// difficulty panel. The same move there goes back to the main menu.
			s.Run("axis Vertical 1", "axis Vertical 0", "press Return", "wait 0.6");
			Assert.Equal(10, Z(s, "ContenedorDificultad"));
			s.Run("axis Vertical 1", "axis Vertical 0", "press Return", "wait 0.6");
			Assert.Equal(10, Z(s, "ContenedorMain"));
			Assert.True(Highlighted(s, "txt_NewGame"));
			Assert.Equal(1f, s.Get("ContenedorMain").transform.localScale.x);
		}
	}

	[Fact]
	public void ModeIsSavedThenTheWorldMapInStoryOrTheSongListInQuickPlay()
	{
		using (Session s = new Session())
		{
			// The second mode entry is rockstar. It saves rockstar as 1 and sets
			// staticVars.rockstar, and the world map opens at z 30 and scale 100.
			s.ToWorldMap(1, true);
			Assert.Equal(1, PlayerPrefs.GetInt("rockstar"));
			Assert.True(staticVars.rockstar);
			Assert.Equal(30, Z(s, "worldmap"));
			Assert.Equal(100f, s.Get("worldmap").transform.localScale.x);
			Assert.Equal(1, staticMenu.indexMenu);
		}
		using (Session s = new Session())
		{
			// Quick Play with difficulty 2 and the basic mode saves rockstar as 0. The song list
			// opens at z 30 with Play highlighted.
			s.ToSongList(2, false);
			Assert.Equal(0, PlayerPrefs.GetInt("rockstar"));
			Assert.Equal(2, PlayerPrefs.GetInt("dificultad"));
			Assert.Equal(30, Z(s, "quickPlay"));
			Assert.Equal(1f, s.Get("quickPlay").transform.localScale.x);
			Assert.True(Highlighted(s, "Play"));
			// Right and then confirm leave the list: it goes to -30, and the mode panel comes back
			// to 10.
			s.Run("axis Horizontal 1", "axis Horizontal 0", "press Return", "wait 0.6");
			Assert.Equal(10, Z(s, "contenedorModo"));
			Assert.Equal(-30, Z(s, "quickPlay"));
		}
	}

	[Fact]
	public void WorldMapShowsSavedScoresLocksLaterStagesAndStartsStageOne()
	{
		using (Session s = new Session())
		{
			// Only stage 1 has a score and a first medal. Stage 2 therefore shows an empty score,
			// a hidden medal and a red circle, while stage 1's circle is yellow.
			PlayerPrefs.SetFloat("s1score", 12345);
			PlayerPrefs.SetString("s1medal1", "S");
			s.ToWorldMap();
			Transform text = s.Get("stage1").transform.Find("contTexto");
			Assert.Equal("12345", text.Find("score").GetComponent<TextMesh>().text);
			Assert.True(text.Find("letra1").renderer.enabled);
			Assert.Equal("", s.Get("stage2").transform.Find("contTexto/score").GetComponent<TextMesh>().text);
			Assert.False(s.Get("stage2").transform.Find("contTexto/letra1").renderer.enabled);
			Assert.Equal("amarillo", s.Get("stage1/CircleB").renderer.material.mainTexture.name);
			Assert.Equal("rojo", s.Get("stage2/CircleB").renderer.material.mainTexture.name);
			Assert.Equal("MEDAL---S", text.Find("letra1").renderer.material.mainTexture.name);

			// On the map the stick moves only between 1 and 6: down from 1 gives 6, and down again
			// gives 1.
			s.Run("axis Vertical -1", "axis Vertical 0");
			Assert.Equal(6, staticMenu.indexMenu);
			s.Run("axis Vertical -1", "axis Vertical 0");
			Assert.Equal(1, staticMenu.indexMenu);
			// Clicking stage 3, which is locked, changes nothing, even after 2 s: same index, same
			// level, and the map still in front.
			s.Run("click stage3", "wait 2");
			Assert.Equal(1, staticMenu.indexMenu);
			Assert.Equal("mainMenu", Application.loadedLevelName);
			Assert.Equal(30, Z(s, "worldmap"));

			int tip = staticMenu.tip;
			s.Run("press Return");
			// The tip advances as tip % 3 + 1, so it cycles through 1, 2 and 3. For example, 3
			// gives 3 % 3 + 1 = 1, and 1 gives 2. The loading message shows tips at the new index.
			Assert.Equal(tip % 3 + 1, staticMenu.tip);
			Assert.Equal(staticMenu.tips[staticMenu.tip], s.Get("Loading").transform.Find("msg").GetComponent<TextMesh>().text);
			Assert.Equal(10, Z(s, "Loading"));
			s.Run("wait 1.6");
			// After 1.6 s, stage 1 of the world map loads level Stage1 with song 1.
			Assert.Equal("Stage1", Application.loadedLevelName);
			Assert.Equal(1, staticVars.numCancion);
			Assert.Equal(1, staticMenu.Loaded);
		}
	}

	[Fact]
	public void SongListScrollsWithWrapShowsQuickScoresAndStartsOnlyDemoSongs()
	{
		using (Session s = new Session())
		{
			PlayerPrefs.SetFloat("q4score", 777);
			PlayerPrefs.SetString("q4medal", "B");
			s.ToSongList();
			// Up from position 1 wraps to 15, the last song, and down returns to 1.
			s.Run("axis Vertical 1", "axis Vertical 0", "wait 0.3");
			Assert.Equal(15, staticMenu.currentStage);
			s.Run("axis Vertical -1", "axis Vertical 0", "wait 0.3");
			Assert.Equal(1, staticMenu.currentStage);
			// Slot 5 shows position 3 when position 1 is selected, and position 3 has no saved
			// score.
			Assert.False(s.Shown("_score5"));

			// Position 1 is not a demo song, so confirming it loads nothing.
			s.Run("press Return", "wait 2");
			Assert.Equal("mainMenu", Application.loadedLevelName);
			s.Run("axis Vertical -1", "axis Vertical 0", "wait 0.3");
			// The selected position sits in slot 3, and a song at position p shows in slot p -
			// current + 3. The score saved for position 4 therefore appears in slot 4 - 2 + 3 = 5
			// when position 2 is selected, and in slot 3 when position 4 is selected.
			Assert.True(s.Shown("_score5"));
			Assert.Equal("777", s.Text("_score5"));
			for (int i = 0; i < 2; i++) s.Run("axis Vertical -1", "axis Vertical 0", "wait 0.3");
			Assert.Equal(4, staticMenu.currentStage);
			Assert.True(s.Shown("_score3"));
			Assert.Equal("777", s.Text("_score3"));
			Assert.Equal(-0.2f, s.Get("ncancion").renderer.material.mainTextureOffset.y, 3);

			// Position 4 is a demo song and plays song 1. The sound for it is set on the guitar's
			// CoreSystem within a further 0.1 s.
			s.Run("press Return", "wait 1.6");
			Assert.Equal("Stage1", Application.loadedLevelName);
			Assert.Equal(1, staticVars.numCancion);
			s.Run("wait 0.1");
			Assert.NotNull(s.Get("Guitarra").GetComponent<CoreSystem>().sonidoS1);
		}
	}

	[Fact]
	public void OptionsStepSaveApplyAndDiscard()
	{
		using (Session s = new Session())
		{
			s.ToMainMenu();
			// Three pushes up go 1 to 6 to 5 to 4, which is Options. The defaults shown are high,
			// high, 800x600 and x for full screen.
			s.Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "press Return", "wait 0.6");
			Assert.Equal("high", s.Text("Calidad"));
			Assert.Equal("high", s.Text("post"));
			Assert.Equal("800x600", s.Text("Resolucion"));
			Assert.Equal("x", s.Text("fullScreen"));
			// Right steps the quality up and stops at ultra, so a third push leaves it there.
			foreach (string step in new[] { "very high", "ultra", "ultra" })
			{
				s.Run("axis Horizontal 1", "axis Horizontal 0");
				Assert.Equal(step, s.Text("Calidad"));
			}
			s.Run("axis Vertical -1", "axis Vertical 0");
			// The first right keeps post at high, which is its top. Pushes left then step down and
			// stop at off.
			foreach (string step in new[] { "high", "low", "off", "off" })
			{
				s.Run(step == "high" ? "axis Horizontal 1" : "axis Horizontal -1", "axis Horizontal 0");
				Assert.Equal(step, s.Text("post"));
			}
			// Three pushes up from post reach the resolution entry, where right steps 800x600 to
			// 1024x768. The entry below it toggles full screen from x to -.
			s.Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0");
			s.Run("axis Horizontal 1", "axis Horizontal 0");
			Assert.Equal("1024x768", s.Text("Resolucion"));
			s.Run("axis Vertical -1", "axis Vertical 0", "press Return");
			Assert.Equal("-", s.Text("fullScreen"));

			s.Run("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0");
			// Holding left for 1 s lowers the volume to 0.695. The value is saved and applied to
			// AudioListener.volume at once, before any apply.
			s.Run("axis Horizontal -1", "wait 1", "axis Horizontal 0");
			Assert.Equal(0.695f, PlayerPrefs.GetFloat("volume"), 3);
			Assert.Equal(AudioListener.volume, PlayerPrefs.GetFloat("volume"));

			// This entry applies all settings. Ultra is saved as Fantastic, the full screen mark -
			// as "False", and bloom off disables both camera effects.
			s.Run("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "press Return", "wait 0.4");
			Assert.Equal("Fantastic", PlayerPrefs.GetString("quality"));
			Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
			Assert.Equal(1024, PlayerPrefs.GetInt("width"));
			Assert.Equal(768, PlayerPrefs.GetInt("height"));
			Assert.Equal("False", PlayerPrefs.GetString("fullScreen"));
			Assert.Equal("off", PlayerPrefs.GetString("bloom"));
			Assert.False(s.Get("CamaraMenu").GetComponent<BloomAndLensFlares>().enabled);
			Assert.False(s.Get("CamaraMenu").GetComponent<GlowEffect>().enabled);

			s.Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0");
			// Very high is shown but not applied. Leaving through the back entry shows ultra again
			// and keeps calidad at Fantastic.
			s.Run("axis Horizontal -1", "axis Horizontal 0");
			Assert.Equal("very high", s.Text("Calidad"));
			s.Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "press Return", "wait 0.6");
			Assert.Equal("ultra", s.Text("Calidad"));
			Assert.Equal(QualityLevel.Fantastic, staticMenu.calidad);
			Assert.Equal(10, Z(s, "ContenedorMain"));
		}
	}

	[Fact]
	public void DefineKeysCapturesKeysAndButtonsRestoresDefaultsAndGoesBack()
	{
		using (Session s = new Session())
		{
			s.ToDefineKeys();
			Assert.Equal(10, Z(s, "ContenedorDefine"));
			Assert.True(Highlighted(s, "btnc1"));
			Assert.Equal("A", s.Text("btnc1"));
			// Return on a key entry brings the press-a-key prompt forward to -8. While it waits,
			// the stick neither moves the highlight nor is captured.
			s.Run("press Return");
			Assert.Equal(-8, Z(s, "presionatecla"));
			s.Run("axis Vertical -1", "axis Vertical 0");
			Assert.True(Highlighted(s, "btnc1"));
			// The key pressed is saved to three places: the entry's text, PlayerPrefs c1 and
			// staticMenu.c1. The prompt then goes back to -20.
			s.Run("press Z");
			Assert.Equal("Z", s.Text("btnc1"));
			Assert.Equal("Z", PlayerPrefs.GetString("c1"));
			Assert.Equal(KeyCode.Z, staticMenu.c1);
			Assert.Equal(-20, Z(s, "presionatecla"));

			// Two pushes right reach the joystick column for the same action.
			s.Run("axis Horizontal 1", "axis Horizontal 0", "axis Horizontal 1", "axis Horizontal 0");
			Assert.True(Highlighted(s, "btnjc1"));
			// Joystick buttons are captured as joy and their number, and axes by their name, so a
			// pushed 6axis is saved as "6axis".
			s.Run("press Return", "press JoystickButton3");
			Assert.Equal("joy3", s.Text("btnjc1"));
			Assert.Equal("joy3", staticMenu.jc1);
			s.Run("press Return", "axis 6axis -1", "axis 6axis 0");
			Assert.Equal("6axis", PlayerPrefs.GetString("jc1"));

			// Restaurar puts back the defaults: A for c1 and joy4 for jc1.
			s.Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0");
			Assert.True(Highlighted(s, "Restaurar"));
			s.Run("press Return");
			Assert.Equal("A", s.Text("btnc1"));
			Assert.Equal("joy4", s.Text("btnjc1"));
			Assert.Equal("A", PlayerPrefs.GetString("c1"));
			Assert.Equal(KeyCode.A, staticMenu.c1);

			// The entry below Restaurar goes back to Options with txt_resolucion highlighted.
			s.Run("axis Vertical -1", "axis Vertical 0", "press Return", "wait 0.6");
			Assert.Equal(-10, Z(s, "ContenedorDefine"));
			Assert.Equal(10, Z(s, "ContenedorOptions"));
			Assert.True(Highlighted(s, "txt_resolucion"));
		}
	}

	[Fact]
	public void OnlyTheLastKeyEntryClickedWaitsAndBackEndsTheWait()
	{
		using (Session s = new Session())
		{
			s.ToDefineKeys();
			// Clicking btnc2 after btnc1 moves the wait, so Z goes to c2 only and c1 keeps A.
			s.Run("click btnc1", "click btnc2", "press Z");
			Assert.Equal(KeyCode.A, staticMenu.c1);
			Assert.Equal(KeyCode.Z, staticMenu.c2);
			// Going back while btnc3 waits ends the wait, so a later X changes neither c3 nor its
			// text.
			s.Run("click btnc3", "click ContenedorDefine/Volver", "wait 0.6", "press X");
			Assert.Equal(10, Z(s, "ContenedorOptions"));
			Assert.Equal(KeyCode.D, staticMenu.c3);
			Assert.Equal("D", s.Text("btnc3"));
		}
	}

	[Fact]
	public void CreditsAndBackThenExitQuits()
	{
		using (Session s = new Session())
		{
			s.ToMainMenu();
			// Two pushes up reach Credits at index 5. Its own Volver is highlighted, and Return on
			// it returns to the main menu.
			s.Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "press Return");
			Assert.Equal(30, Z(s, "creditos"));
			Assert.True(Highlighted(s, "creditos/Volver"));
			s.Run("press Return", "wait 0.6");
			Assert.Equal(-10, Z(s, "creditos"));
			Assert.Equal(10, Z(s, "ContenedorMain"));
			Assert.True(Highlighted(s, "txt_NewGame"));
			// One push up from New Game reaches Exit, which quits and logs "quit" last.
			s.Run("axis Vertical 1", "axis Vertical 0", "press Return");
			Assert.True(Engine.Quitted);
			Assert.Equal("quit", s.Lines.Last());
		}
	}

	[Fact]
	public void DecorationsMoveOnTheirOwn()
	{
		using (Session s = new Session())
		{
			s.ToTitle();
			s.Run("wait 2");
			Transform fondo = s.Get("Fondo").transform;
			// After 2 s the background holds at least three objects. Its first child falls below y
			// 350 and carries a fire component.
			Assert.True(fondo.childCount >= 3);
			Transform gift = fondo.GetChild(0);
			Assert.True(gift.position.y < 350);
			Assert.NotNull(gift.Find("fuego").GetComponent<fueguitoRegalo>());
			// The two smoke objects are out of step: one is past index 60 while the other is still
			// below it.
			Assert.True(s.Get("l1").GetComponent<humo>().index > 60);
			Assert.True(s.Get("l2").GetComponent<humo>().index < 60);
			Assert.True(s.Get("LUZ AUMENTAR").GetComponent<Light>().range < 970);
			// The two side panels sit mirrored at plus and minus 66.6.
			float left = s.Get("panelLeft").transform.localPosition.x;
			Assert.Equal(-s.Get("panelRight").transform.localPosition.x, left);
			Assert.Equal(-66.6f, left, 0);
			// The camera is moved to z -10, and within 0.05 s the sign turns to face it: its
			// forward axis points along -z.
			s.Get("CamaraBackground").transform.position = new Vector3(0, 0, -10);
			s.Run("wait 0.05");
			Vector3 facing = s.Get("cartel").transform.rotation * new Vector3(0, 0, 1);
			Assert.Equal(-1, facing.z, 3);
		}
	}

	[Fact]
	public void DecorationsStillMoveAtAFastFrameRate()
	{
		using (Session s = new Session())
		{
			s.ToTitle();
			s.Run("wait 2");
			// A time scale of 0.4 gives each frame the step of a game running at 150 fps.
			Time.timeScale = 0.4f;
			humo smoke = s.Get("l1").GetComponent<humo>();
			float puff = smoke.index;
			Transform box = s.Get("Fondo").transform.GetChild(0).Find("caja");
			float spin = box.eulerAngles.y;
			s.Run("wait 1");
			// With the scaled time, one wait of 1 s adds 24 to the smoke index and turns the box
			// 120 degrees. Taking the angle mod 360 lets a turn past 360 still match.
			Assert.Equal(puff + 24, smoke.index, 1);
			Assert.Equal((spin + 120) % 360, box.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void JoystickAxesLatchUntilReleased()
	{
		using (Session s = new Session())
		{
			Engine.SetAxis("3axis", 0.9f);
			// A push of 0.9 on an axis reports down.
			Assert.True(staticMenu.getjoyDown("3axis"));
			// With CHKPRESSED set, the same push no longer reports down, and it does not report up
			// while it is held.
			staticMenu.CHKPRESSED = true;
			Assert.False(staticMenu.getjoyDown("3axis"));
			Assert.False(staticMenu.getjoyUp("3axis"));
			// A value of 0.6 still counts as held. A value of -0.2 counts as released and reports
			// up only once.
			Engine.SetAxis("3axis", 0.6f);
			Assert.False(staticMenu.getjoyUp("3axis"));
			Engine.SetAxis("3axis", -0.2f);
			Assert.True(staticMenu.getjoyUp("3axis"));
			Assert.False(staticMenu.getjoyUp("3axis"));
			// A push to -1 also reports down, so either direction counts. Buttons are named joy
			// and their number, and each one reads only its own KeyCode.
			Engine.SetAxis("3axis", -1);
			Assert.True(staticMenu.getjoyDown("3axis"));
			Engine.SetKey(KeyCode.JoystickButton5, true);
			Assert.True(staticMenu.getjoyDown("joy5"));
			Assert.False(staticMenu.getjoyDown("joy6"));
		}
	}
}
