// Songs played from the menus to their saved scores, and the rules the
// song rests on: the hit zone, hold notes, star phrases, medals and the charts.
using System;
using UnityEngine;
using Xunit;

public class SongTests
{
	/// <summary>
	/// This is the note's local z along the track, which the hit-zone tests below compare with
	/// 0.75, 1.24 and 1.25.
	/// </summary>
	static float Z(int note) { return Session.Core.notas[note].transform.localPosition.z; }

	/// <summary>Runs frames until the note is on screen with its z past the given value.</summary>
	static void UntilZ(int note, float z)
	{
		// The loop runs at most 6000 frames, which is 100 s at the 60 frames a second that Player
		// assumes. It also waits while the note has not been created. The assert then fails if the
		// note never got that far.
		for (int i = 0; i < 6000 && (Session.Core.notas[note] == null || Z(note) < z); i++) Engine.Frame();
		Assert.True(Z(note) >= z);
	}

	[Fact]
	public void StoryStageOnePlaysItsThreeSongsAndSavesScoreAndMedal()
	{
		using (Session s = new Session())
		{
			s.ToWorldMap();
			s.Run("press Return", "wait 2");
			Assert.Equal("Stage1", Application.loadedLevelName);
			// After 30 s of perfect play, the HUD shows the streak in three digits and the score
			// in eight.
			Player.Play(30);
			Assert.True(staticVars.score > 0);
			Assert.True(staticVars.streak > 5);
			Assert.Equal(staticVars.streak.ToString("000"), s.Text("scoreStreak"));
			Assert.Equal(((int)staticVars.score).ToString("00000000"), s.Text("scoreTexto"));
			// The first song's medal is saved during the stage, before the other two songs. It is
			// awaited for up to 30 one-second plays, and the HUD shows the same medal.
			for (int t = 0; !PlayerPrefs.HasKey("s1medal1"); t++) { Assert.True(t < 30); Player.Play(1); }
			string medal = PlayerPrefs.GetString("s1medal1");
			Assert.Equal("MEDAL---" + medal, s.Get("hudMedalla").renderer.material.mainTexture.name);
			Assert.Equal("hudMSG_medal" + medal, s.Get("hudLetra").renderer.material.mainTexture.name);
			// The whole three-song stage is given 400 s to return to the menu. Both the first and
			// third songs earn S.
			s.PlayUntil("mainMenu", 400);
			Assert.Equal("S", PlayerPrefs.GetString("s1medal1"));
			Assert.Equal("S", PlayerPrefs.GetString("s1medal3"));
			float score = PlayerPrefs.GetFloat("s1score");
			Assert.True(score > 100000);
			s.Run("wait 0.5");
			Assert.Equal(30, s.Get("worldmap").transform.localPosition.z);
			// The map prints the saved float score with its plain ToString.
			Assert.Equal(score.ToString(), s.Text("stage1/contTexto/score"));
			Assert.Equal("MEDAL---" + medal, s.Get("stage1/contTexto/letra1").renderer.material.mainTexture.name);
			Assert.Equal(1, staticMenu.indexMenu);
		}
	}

	[Fact]
	public void QuickPlayOfPositionSevenPlaysSongThreeAndSavesItsScore()
	{
		using (Session s = new Session())
		{
			// Position 7 plays song 3. Its score and medal are saved under q7, never under the
			// story keys.
			s.ToQuickSong(7);
			Assert.Equal(3, staticVars.numCancion);
			s.PlayUntil("mainMenu", 200);
			Assert.True(PlayerPrefs.GetFloat("q7score") > 0);
			Assert.Equal("S", PlayerPrefs.GetString("q7medal"));
			Assert.False(PlayerPrefs.HasKey("s1score"));
			s.Run("wait 0.5");
			Assert.Equal(30, s.Get("quickPlay").transform.localPosition.z);
			Assert.Equal(7, staticMenu.currentStage);
			// On return, the list is back at position 7, and its score shows in slot 3, the
			// selected slot.
			Assert.Equal(PlayerPrefs.GetFloat("q7score").ToString(), s.Text("_score3"));
		}
	}

	[Fact]
	public void RockstarFretsScoreOnlyWithTheStrumExceptTapNotes()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4, 2, true);
			UntilZ(0, 0.95f);
			// In rockstar mode a fret pressed alone does not score.
			s.Run("press " + staticMenu.rc2);
			Assert.Equal(0, staticVars.conteoNotasApretadas);
			// The fret is held down, the strum key renter is pressed, and then the fret is
			// released. Only this order scores the note.
			s.Run("down " + staticMenu.rc2);
			s.Run("press " + staticMenu.renter);
			s.Run("up " + staticMenu.rc2);
			Assert.Equal(1, staticVars.conteoNotasApretadas);
			// A 1 in column 4 marks note 3 as a tap note, which Player plays without a strum.
			Assert.Equal(1f, Session.Core.notasMatrix[3, 4]);
			Player.Play(40);
			// finCancion 2 is the song completed. All 40 notes score and none are missed.
			Assert.Equal(2, staticVars.finCancion);
			Assert.Equal(40, staticVars.conteoNotasApretadas);
			Assert.Equal(0, staticVars.conteoNotasMiss);
		}
	}

	[Fact]
	public void ARockstarRetryDuringAHoldFreesItsFret()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4, 2, true);
			// The song runs in 0.02 s steps until a hold note is pressed, up to 1200 steps. It
			// then holds 0.1 s more before the retry.
			for (int i = 0; i < 1200 && !staticVars.enPress; i++) Player.Play(0.02f);
			Assert.True(staticVars.enPress);
			Player.Play(0.1f);
			// The second pause entry retries. The full song afterwards must end with no misses,
			// which shows the held fret did not stay stuck.
			s.Run("press Escape", "axis Vertical -1", "axis Vertical 0", "press Return");
			Assert.Equal(1, staticVars.reintentos);
			Player.Play(40);
			Assert.Equal(2, staticVars.finCancion);
			Assert.Equal(0, staticVars.conteoNotasMiss);
		}
	}

	[Fact]
	public void ExplosionAndGoodMissFramesTenAndElevenLoad()
	{
		using (Session s = new Session())
		{
			// These textures are added under the paths the game loads, so the asserts can check by
			// object identity.
			Texture ten = new Texture("exploverde0010"), eleven = new Texture("exploverde0011");
			Engine.AddAsset("Texturas/explosion/verde/exploverde0010", ten);
			Engine.AddAsset("Texturas/explosion/verde/exploverde0011", eleven);
			s.ToQuickSong(4);
			Assert.Same(ten, staticVars.texturasBrillos[1, 10]);
			Assert.Same(eleven, staticVars.texturasBrillos[1, 11]);
			// The good-miss frame 10 is the same texture object as explosion frame 10.
			Assert.Same(ten, staticVars.texturasGoodMiss[1, 10]);
		}
	}

	[Fact]
	public void FullStarPhrasesFillTheMeterAndTheStarKeyStartsStarPower()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			// Skipping note 6 leaves the meter at 0 after 18 s. With 12 s more of perfect play the
			// meter reaches 3.
			Player.Play(18, note => note != 6);
			Assert.Equal(0, staticVars.aumentaPelota);
			Player.Play(12);
			Assert.Equal(3, staticVars.aumentaPelota);
			Assert.False(staticVars.starPowerReady);
		}
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			// Perfect play for 38.5 s fills the meter to 9, and star power becomes ready but is
			// not yet running.
			Player.Play(38.5f);
			Assert.Equal(9, staticVars.aumentaPelota);
			Assert.True(staticVars.starPowerReady);
			Assert.False(Session.Core.starPower);
			int combo = staticVars.combo;
			// Space starts star power. It doubles the combo and empties the meter.
			s.Run("press Space");
			Assert.True(Session.Core.starPower);
			Assert.True(staticVars.enStarPower);
			Assert.Equal(2 * combo, staticVars.combo);
			Assert.Equal(0, staticVars.aumentaPelota);
			Player.Play(3);
			Assert.True(Session.Core.starPower);
			Assert.Equal(8, staticVars.combo);
			// The end of the song turns star power off in both places.
			Player.Play(3);
			Assert.Equal(2, staticVars.finCancion);
			Assert.False(Session.Core.starPower);
			Assert.False(staticVars.enStarPower);
		}
	}

	[Fact]
	public void MissesDrainEnergyToTheTryAgainMenuWhichRetriesOrGoesBack()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			// With no keys pressed, energy falls below 28 within 30 s, and the song fails by 60 s.
			s.Run("wait 30");
			Assert.True(staticVars.energia < 28);
			Assert.Equal(0, staticVars.finCancion);
			s.Run("wait 30");
			Assert.Equal(1, staticVars.finCancion);
			Assert.Equal(1, staticVars.energia);
			// When the song fails, the try-again HUD slides in to x -0.047 with entry 1 selected.
			Assert.Equal(-0.047f, s.Get("hudTryAgain").transform.localPosition.x);
			Assert.Equal(1, staticMenu.indexMenu);
			// Entry 1 retries. Energy goes back to 28, the retry count goes up, and the song
			// restarts from 0.
			s.Run("press Return");
			Assert.Equal(0, staticVars.finCancion);
			Assert.Equal(28, staticVars.energia);
			Assert.Equal(1, staticVars.reintentos);
			Assert.True(s.Get("SonidoCancionGuitarra").GetComponent<AudioSource>().isPlaying);
			Assert.True(s.Get("SonidoCancionGuitarra").GetComponent<AudioSource>().time < 0.1f);
			// The second entry goes back. The tip changes on leaving, and a failed song saves no
			// score.
			s.Run("wait 45", "axis Vertical -1", "axis Vertical 0");
			Assert.Equal(1, staticVars.finCancion);
			int tip = staticMenu.tip;
			s.Run("press Return");
			Assert.NotEqual(tip, staticMenu.tip);
			Assert.Equal(staticMenu.tips[staticMenu.tip], s.Text("Loading/msg"));
			s.Run("wait 1.6");
			Assert.Equal("mainMenu", Application.loadedLevelName);
			s.Run("wait 0.5");
			Assert.Equal(30, s.Get("quickPlay").transform.localPosition.z);
			Assert.False(PlayerPrefs.HasKey("q4score"));
		}
	}

	[Fact]
	public void PauseStopsTheSongAndContinuesRetriesOrGoesBack()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			s.Run("wait 8");
			AudioSource song = s.Get("SonidoCancionGuitarra").GetComponent<AudioSource>();
			s.Run("press Escape");
			Assert.True(staticVars.pauseGame);
			Assert.Equal(0.0815f, s.Get("hudPause").transform.localPosition.x);
			float at = song.time;
			s.Run("wait 2");
			// While paused, the song's time does not move.
			Assert.Equal(at, song.time);
			int misses = staticVars.conteoNotasMiss;
			s.Run("press Return", "wait 1");
			Assert.False(staticVars.pauseGame);
			Assert.True(song.isPlaying);
			// Continuing adds about 1 s of song time for the 1 s waited.
			Assert.True(song.time > at + 0.9f && song.time < at + 1.1f);

			// The second pause entry retries. It restarts the song and clears the miss count.
			s.Run("press Escape", "axis Vertical -1", "axis Vertical 0", "press Return");
			Assert.False(staticVars.pauseGame);
			Assert.Equal(1, staticVars.reintentos);
			Assert.True(song.time < 0.1f);
			Assert.Equal(0, staticVars.conteoNotasMiss);

			// Up from the first pause entry wraps to the entry that returns to the menu, and ir
			// records the list to reopen.
			s.Run("wait 3", "press Escape", "axis Vertical 1", "axis Vertical 0", "press Return");
			Assert.Equal("mainMenu", Application.loadedLevelName);
			Assert.Equal("quickPlay", staticMenu.ir);
		}
	}

	[Fact]
	public void ADifficultyChosenAfterAnEarlierSongSetsTheNextSongsEnergyDrain()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4, 1);
			s.Run("wait 3");
			// At difficulty 1 the energy drain restaVida is 1.
			Assert.Equal(1, staticVars.restaVida);
			s.Run("press Escape", "axis Vertical 1", "axis Vertical 0", "press Return", "wait 1");
			s.Run("axis Horizontal 1", "axis Horizontal 0", "press Return", "wait 0.6");
			// Difficulty 3 is chosen through the menus for the next song. That song must use drain
			// 3 and factorDelay 0.92, not the values from the first song.
			s.QuickPlay(3, false);
			s.StartSong(4);
			s.Run("wait 3");
			Assert.Equal(3, staticVars.dificultad);
			Assert.Equal(3, staticVars.restaVida);
			Assert.Equal(0.92f, staticVars.factorDelay);
		}
	}

	[Fact]
	public void SceneryRoomsFollowTheStageSequenceAndTheCameraTours()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			Transform camera = s.Get("CamaraBackground").transform;
			Vector3 start = camera.position;
			// All three scenery room clones exist at the start.
			Assert.NotNull(s.Get("part3(Clone)").GetComponent<VariablesPartes>());
			float turn = s.Get("part1(Clone)").GetComponent<VariablesPartes>().rotate;
			s.Run("wait 1");
			// Room 1 turns 18 units in each second of waiting.
			Assert.Equal(turn - 18, s.Get("part1(Clone)").GetComponent<VariablesPartes>().rotate, 1);
			s.Run("wait 1.5");
			// Room 3 is gone by 2.5 s and is not recreated by 8 s. By then the song is playing,
			// the camera has moved, and room 2 has turned past 0.
			Assert.Null(Engine.Lookup("part3(Clone)"));
			s.Run("wait 2.5");
			Assert.True(s.Get("SonidoCancionGuitarra").GetComponent<AudioSource>().isPlaying);
			Assert.NotEqual(start, camera.position);
			s.Run("wait 3");
			Assert.Null(Engine.Lookup("part3(Clone)"));
			Assert.True(s.Get("part2(Clone)").GetComponent<VariablesPartes>().rotate > 0);
		}
	}

	[Fact]
	public void AtAFastFrameRateTheStageStillStartsAndTheRoomsStillTurn()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			// A time scale of 0.4 gives each frame the step of a game running at 150 fps.
			Time.timeScale = 0.4f;
			float turn = s.Get("part1(Clone)").GetComponent<VariablesPartes>().rotate;
			s.Run("wait 1");
			// The turn follows scaled time: 18 per second × 0.4 = 7.2 in one wait of 1 s.
			Assert.Equal(turn - 7.2f, s.Get("part1(Clone)").GetComponent<VariablesPartes>().rotate, 1);
			s.Run("wait 6");
			// At this time scale the song still starts within 6 s more.
			Assert.True(s.Get("SonidoCancionGuitarra").GetComponent<AudioSource>().isPlaying);
		}
	}

	[Fact]
	public void OnlyNotesInsideTheHitZoneScore()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			// Pressing the lane's key before z 0.75 scores nothing and costs energy, lowering it
			// to 27.
			UntilZ(0, 0.70f);
			Assert.True(Z(0) < 0.75f);
			s.Run("press S");
			Assert.Equal(0, staticVars.conteoNotasApretadas);
			Assert.Equal(27, staticVars.energia);
			UntilZ(0, 0.75f);
			s.Run("press S");
			Assert.Equal(1, staticVars.conteoNotasApretadas);
			// Note 1 is pressed at a z just below 1.24, and it still scores.
			UntilZ(1, 1.24f - 0.028f);
			Assert.True(Z(1) <= 1.24f);
			s.Run("press D");
			Assert.Equal(2, staticVars.conteoNotasApretadas);
			// Past 1.25 the press is late. The note counts as a miss and resets the streak.
			UntilZ(2, 1.25f);
			s.Run("press S", "wait 0.2");
			Assert.Equal(2, staticVars.conteoNotasApretadas);
			Assert.Equal(1, staticVars.conteoNotasMiss);
			Assert.Equal(0, staticVars.streak);
			Assert.Equal(27, staticVars.energia);
		}
	}

	[Fact]
	public void HoldNotesScoreWhileHeldAndStopWhenReleased()
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			Player.Play(15);
			KeyCode first = Fret(10), second = Fret(20);
			UntilZ(10, 0.95f);
			// The first down scores the hit.
			s.Run("down " + first);
			float hit = staticVars.score;
			// Holding scores 5 per frame. The second down is one frame, and 0.3 s adds 18 more at
			// 60 frames a second, giving 19 × 5.
			s.Run("down " + first);
			Assert.Equal(hit + 5, staticVars.score);
			s.Run("wait 0.3");
			Assert.Equal(hit + 5 * 19, staticVars.score);
			s.Run("wait 0.5");
			float held = staticVars.score;
			Assert.True(held > hit + 5 * 40);
			// After 0.8 s of holding, note 10 is finished and hidden.
			Assert.False(Session.Core.notas[10] != null && Session.Core.notas[10].renderer.enabled);
			s.Run("up " + first);

			UntilZ(20, 0.95f);
			s.Run("down " + second);
			float start = staticVars.score;
			s.Run("wait 0.2");
			// Releasing after 0.2 s cuts the hold. The note is hidden, its texture index sits
			// between 47 and 59, and the score stops growing.
			s.Run("up " + second);
			float cut = staticVars.score;
			Assert.InRange(staticVars.indexTextura[20], 47, 59);
			Assert.False(Session.Core.notas[20].renderer.enabled);
			s.Run("wait 0.5");
			Assert.Equal(cut, staticVars.score);
			Assert.True(cut - start < held - hit);
		}
	}

	static KeyCode Fret(int note)
	{
		// This gives the non-rockstar keyboard fret for the note's lane, from column 1.
		return Player.Fret((int)Session.Core.notasMatrix[note, 1], false);
	}

	[Theory]
	[InlineData(0, "S")]
	[InlineData(2, "A")]
	[InlineData(3, "B")]
	[InlineData(9, "D")]
	public void MedalFollowsTheAccuracyBands(int missed, string medal)
	{
		using (Session s = new Session())
		{
			s.ToQuickSong(4);
			// Player skips the first missed notes. 0 misses give S, 2 give A, 3 give B and 9 give
			// D.
			s.PlayUntil("mainMenu", 80, note => note >= missed);
			Assert.Equal(medal, PlayerPrefs.GetString("q4medal"));
		}
	}

	[Fact]
	public void EverySongChartLoadsInTimeOrderWithItsStarPhrasesOnEachDifficulty()
	{
		foreach (Type type in new[] { typeof(S1), typeof(S2), typeof(S3) })
			foreach (string level in new[] { "easy", "normal", "hard" })
			{
				object song = Activator.CreateInstance(type);
				// Each difficulty method fills notas and largoStar on a new song object.
				song.GetType().GetMethod(level).Invoke(song, null);
				float[,] notas = (float[,])song.GetType().GetField("notas").GetValue(song);
				float[] largoStar = (float[])song.GetType().GetField("largoStar").GetValue(song);
				int row = 0, phrase = 0, length = 0;
				// Rows run until a time of -1 in column 0. Times must never decrease, lanes must
				// be 1 to 5, and hold lengths must be 0 or more.
				for (; notas[row, 0] != -1; row++)
				{
					string where = song.GetType().Name + "." + level + " row " + row;
					Assert.True(row == 0 || notas[row, 0] >= notas[row - 1, 0], where);
					Assert.InRange(notas[row, 1], 1, 5);
					Assert.True(notas[row, 2] >= 0, where);
					if (notas[row, 3] == 1) length++;
					// Column 3 marks star notes, and a run of them ends where the next row is not
					// a star. For example, three 1s followed by a 0 make a phrase of 3, which must
					// equal largoStar at that phrase's index.
					if (notas[row, 3] == 1 && notas[row + 1, 3] != 1)
					{
						Assert.True(length == largoStar[phrase], where);
						phrase++;
						length = 0;
					}
				}
				// Each chart needs more than 20 rows and at least three star phrases.
				Assert.True(row > 20 && phrase >= 3, song.GetType().Name + "." + level);
			}
	}
}
