// Start-up settings, the intro, the ending and the coroutine wrapper hilosKarate.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpWritesDefaultsReadsSavedKeysAndAppliesQuality()
	{
		// Seeds saved settings, including a quality level different from the current one, then
		// checks the timing: keys that were not seeded get defaults (jrpause becomes joy7, c2
		// becomes S), and seeded keys are kept. Quality is still Fantastic at 0.1s, becomes Fast
		// by 0.3s, and intro is loaded by 0.8s.
		using (Session s = new Session())
		{
			PlayerPrefs.SetString("quality", "Fast");
			PlayerPrefs.SetString("bloom", "off");
			PlayerPrefs.SetString("c1", "Z");
			PlayerPrefs.SetInt("width", 1024);
			PlayerPrefs.SetInt("height", 768);
			PlayerPrefs.SetString("fullScreen", "False");
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			s.Start();
			s.Run("wait 0.1");
			Assert.Equal(1024, Screen.width);
			Assert.Equal(768, Screen.height);
			Assert.False(Screen.fullScreen);
			Assert.False(staticMenu.fullscreen);
			Assert.Equal("joy7", PlayerPrefs.GetString("jrpause"));
			Assert.Equal("S", PlayerPrefs.GetString("c2"));
			Assert.Equal(KeyCode.Z, staticMenu.c1);
			Assert.Equal("off", staticMenu.bloom);
			Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
			s.Run("wait 0.2");
			Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
			s.Run("wait 0.5");
			Assert.Equal("intro", Application.loadedLevelName);
		}
		// Expects defaults throughout: Good quality, high bloom, key A, a width of 800 and full
		// screen.
		using (Session s = new Session())
		{
			s.Start();
			s.Run("wait 1");
			Assert.Equal("Good", PlayerPrefs.GetString("quality"));
			Assert.Equal("high", PlayerPrefs.GetString("bloom"));
			Assert.Equal("A", PlayerPrefs.GetString("c1"));
			Assert.Equal(KeyCode.A, staticMenu.c1);
			Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
			Assert.Equal(800, Screen.width);
			Assert.True(Screen.fullScreen);
		}
	}

	[Fact]
	public void IntroShowsIntroThenVideoThenLoadsTheMainMenu()
	{
		using (Session s = new Session())
		{
			s.Start();
			// Timeline: intro is shown at 1s and the video at 6s. Both are gone by 8.9s while the
			// level is still intro, and mainMenu is loaded by 9.4s.
			s.Run("wait 1");
			Assert.Equal("intro", Application.loadedLevelName);
			Assert.True(s.Shown("intro"));
			Assert.False(s.Shown("video"));
			s.Run("wait 5");
			Assert.False(s.Shown("intro"));
			Assert.True(s.Shown("video"));
			s.Run("wait 2.9");
			Assert.False(s.Shown("video"));
			Assert.Equal("intro", Application.loadedLevelName);
			s.Run("wait 0.5");
			Assert.Equal("mainMenu", Application.loadedLevelName);
			// Level loads are logged in order, with inicio before intro and mainMenu.
			Assert.Equal(new[] { "level inicio", "level intro", "level mainMenu" }, s.Lines.FindAll(l => l.StartsWith("level ")));
		}
	}

	/// <summary>
	/// The coroutine never finishes by itself, so steps counts exactly how many times the wrapper
	/// advanced it.
	/// </summary>
	class Probe : MonoBehaviour
	{
		public int steps;

		public IEnumerator Count()
		{
			while (true) { steps++; yield return null; }
		}
	}

	[Fact]
	public void HilosKaratePausedDoesNotAdvanceResumedDoesAndStoppedEnds()
	{
		using (Session s = new Session())
		{
			Probe probe = new GameObject("probe").AddComponent<Probe>();
			hilos.hilosKarate hilo = new hilos.hilosKarate(probe.Count());
			Coroutine running = probe.StartCoroutine(hilo);
			// StartCoroutine runs the first step at once, so the count is 1 before any wait.
			Assert.Equal(1, probe.steps);
			s.Run("wait 0.05");
			Assert.Equal(4, probe.steps);
			// While paused, the count stays at 4 for half a second, so the wrapper keeps yielding
			// without advancing the inner enumerator.
			hilo.Pause();
			s.Run("wait 0.5");
			Assert.Equal(4, probe.steps);
			Assert.Equal(hilos.hiloEstado.Pause, hilo.Estado);
			hilo.Play();
			s.Run("wait 0.05");
			Assert.Equal(7, probe.steps);
			// After Stop, the count stays frozen and MoveNext reports false.
			hilo.Stop();
			s.Run("wait 0.05");
			Assert.Equal(7, probe.steps);
			Assert.True(hilo.IsCanceladaOrTerminada());
			Assert.False(hilo.MoveNext());
		}
	}

	/// <summary>
	/// Waits out start-up, then loads the ending directly.
	/// </summary>
	static void ToEnding(Session s)
	{
		s.Start();
		s.Run("wait 1");
		Application.LoadLevel("Ending");
		s.Run("wait 0.1");
		Assert.Equal("Ending", Application.loadedLevelName);
	}

	[Fact]
	public void EndingPlaysTheMovieAndAudioThenReturnsToTheMenu()
	{
		using (Session s = new Session())
		{
			ToEnding(s);
			MovieTexture movie = (MovieTexture)s.Get("Ending").renderer.material.mainTexture;
			Assert.True(movie.isPlaying);
			Assert.True(s.Shown("Ending"));
			Assert.True(s.Get("Ending").GetComponent<AudioSource>().isPlaying);
			Assert.False(s.Shown("Final"));
			// At 8s, Final appears while the looping movie still plays. Ending is still shown at
			// 19.8s, is hidden with the movie stopped by 20s, and mainMenu follows by 20.5s.
			s.Run("wait 8");
			Assert.True(movie.isPlaying);
			Assert.True(movie.loop);
			Assert.True(s.Shown("Final"));
			s.Run("wait 11.8");
			Assert.True(s.Shown("Ending"));
			s.Run("wait 0.2");
			Assert.Equal("Ending", Application.loadedLevelName);
			Assert.False(s.Shown("Ending"));
			Assert.False(movie.isPlaying);
			s.Run("wait 0.5");
			Assert.Equal("mainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void EscapeOrThePauseKeyLeavesTheEndingAtOnce()
	{
		foreach (string key in new[] { "Escape", "P" })
			using (Session s = new Session())
			{
				ToEnding(s);
				// P is made the pause key after reaching the ending, so both keys are tested in
				// fresh sessions.
				staticMenu.rpause = KeyCode.P;
				// A press during the wait stops the audio, and the menu loads within half a
				// second.
				s.Run("wait 2", "press " + key);
				Assert.False(s.Get("Ending").GetComponent<AudioSource>().isPlaying);
				s.Run("wait 0.5");
				Assert.Equal("mainMenu", Application.loadedLevelName);
			}
	}
}
