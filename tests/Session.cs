// One run of the program for a test: an empty PlayerPrefs file of its own, the game's statics
// as a new process has them, the host's levels and assets, and every printed line kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
	public readonly List<string> Lines = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".PlayerPrefs.txt");

	public Session()
	{
		Engine.Reset();
		Engine.PlayerPrefsFile = prefs;
		Engine.Output = Lines.Add;
		Fresh(typeof(staticMenu));
		Fresh(typeof(staticVars));
		Player.Forget();
		Scenes.Register();
	}

	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	/// <summary>A class's statics as a new process has them: as first initialised.</summary>
	static void Fresh(Type type)
	{
		RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (f.IsLiteral || f.IsInitOnly) continue;
			if (!initial.ContainsKey(f)) initial[f] = Copy(f.GetValue(null));
			f.SetValue(null, Copy(initial[f]));
		}
	}

	static object Copy(object value) { return value is Array a ? a.Clone() : value; }

	public void Dispose()
	{
		Engine.Output = Console.WriteLine;
		File.Delete(prefs);
		Assert.DoesNotContain(Lines, l => l.StartsWith("exception:"));
	}

	public void Start() { Engine.Load(Scenes.First); }

	public void Run(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Commands.Run(c), c);
	}

	/// <summary>An object by name, or by "parent/child" path.</summary>
	public GameObject Get(string name)
	{
		GameObject go = Engine.Lookup(name);
		Assert.True(go != null, "no object " + name);
		return go;
	}

	public string Text(string name) { return Get(name).GetComponent<TextMesh>().text; }

	public bool Shown(string name) { return Get(name).renderer.enabled; }

	/// <summary>The title screen of the main menu, after start-up and the intro.</summary>
	public void ToTitle()
	{
		Start();
		Run("wait 10");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	/// <summary>The main menu grown in, New Game highlighted.</summary>
	public void ToMainMenu()
	{
		ToTitle();
		Run("press Space", "wait 1.6");
	}

	/// <summary>Options, then Define Keys from the main menu: the key entries, btnc1 highlighted.</summary>
	public void ToDefineKeys()
	{
		ToMainMenu();
		Run("axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0", "press Return", "wait 0.6");
		Run("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "press Return", "wait 0.6");
	}

	/// <summary>New Game confirmed: the difficulty panel, easy highlighted.</summary>
	public void ToDifficulty()
	{
		ToMainMenu();
		Run("press Return", "press Return", "wait 0.6");
	}

	/// <summary>Difficulty and mode chosen by stick and confirm, reaching the world map.</summary>
	public void ToWorldMap(int difficulty = 1, bool rockstar = false)
	{
		ToDifficulty();
		Choose(difficulty);
		Choose(rockstar ? 2 : 1);
	}

	/// <summary>Quick Play from the main menu, difficulty and mode chosen: the song list.</summary>
	public void ToSongList(int difficulty = 1, bool rockstar = false)
	{
		ToMainMenu();
		QuickPlay(difficulty, rockstar);
	}

	/// <summary>From the main menu with New Game highlighted: Quick Play, difficulty and mode.</summary>
	public void QuickPlay(int difficulty, bool rockstar)
	{
		Run("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "press Return", "wait 0.6");
		Choose(difficulty);
		Choose(rockstar ? 2 : 1);
	}

	void Choose(int entry)
	{
		for (int i = 1; i < entry; i++) Run("axis Vertical -1", "axis Vertical 0");
		Run("press Return", "wait 0.6");
	}

	/// <summary>A song of the quick-play list started, its level loaded.</summary>
	public void ToQuickSong(int position, int difficulty = 1, bool rockstar = false)
	{
		ToSongList(difficulty, rockstar);
		StartSong(position);
	}

	/// <summary>From the song list at position 1: the song at that position started.</summary>
	public void StartSong(int position)
	{
		for (int i = 1; i < position; i++) Run("axis Vertical -1", "axis Vertical 0", "wait 0.3");
		Run("press Return", "wait 1.6");
		Assert.Equal("Stage1", Application.loadedLevelName);
	}

	/// <summary>Plays on until the level is loaded, or fails after the given seconds.</summary>
	public void PlayUntil(string level, float seconds, Func<int, bool> hit = null)
	{
		for (float t = 0; Application.loadedLevelName != level; t += 1)
		{
			Assert.True(t < seconds, "no " + level + " after " + seconds + " s");
			Player.Play(1, hit);
		}
	}

	public static CoreSystem Core { get { return Engine.Lookup("Guitarra").GetComponent<CoreSystem>(); } }
}
