// Plays a running song as a player would: presses the fret key of each note as it crosses the
// middle of the hit zone (strumming a few frames later in rockstar mode, except on tap notes), and
// holds the key through a hold note.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// Frames from fret to strum: a tap note held in a chord scores 0.03 s after its fret goes
	/// down, and a strum before that scores it twice and leaves its fret stuck.
	/// </summary>
	const int Strum = 3;

	public static KeyCode Fret(int lane, bool rockstar)
	{
		return (KeyCode)typeof(staticMenu).GetField((rockstar ? "rc" : "c") + lane).GetValue(null);
	}

	static readonly Dictionary<KeyCode, int> release = new Dictionary<KeyCode, int>();
	static readonly HashSet<GameObject> done = new HashSet<GameObject>();
	static int strum = -1;
	static int frame;

	/// <summary>A new run: no key held, no note played.</summary>
	public static void Forget()
	{
		release.Clear();
		done.Clear();
		strum = -1;
	}

	/// <summary>Runs the game for the given seconds, hitting every note that <paramref name="hit"/> allows.</summary>
	public static void Play(float seconds, Func<int, bool> hit = null)
	{
		for (int end = frame + (int)(seconds * 60); frame < end && !Engine.Quitted; frame++)
		{
			foreach (KeyValuePair<KeyCode, int> key in new List<KeyValuePair<KeyCode, int>>(release))
				if (key.Value <= frame) { Engine.SetKey(key.Key, false); release.Remove(key.Key); }
			if (strum == frame) { Engine.SetKey(staticMenu.renter, true); release[staticMenu.renter] = frame + 1; }
			GameObject guitar = Engine.Lookup("Guitarra");
			CoreSystem core = guitar == null ? null : guitar.GetComponent<CoreSystem>();
			if (core != null && core.notas != null && !staticVars.pauseGame)
				for (int i = staticVars.inicioNotas; i < staticVars.totalNotas; i++)
				{
					GameObject note = core.notas[i];
					if (note == null || done.Contains(note) || !note.renderer.enabled || staticVars.colision[i] != 0) continue;
					float z = note.transform.localPosition.z;
					if (z < 0.9f || z > 1.1f) continue;
					done.Add(note);
					if (hit != null && !hit(i)) continue;
					KeyCode key = Fret((int)core.notasMatrix[i, 1], staticVars.rockstar);
					Engine.SetKey(key, true);
					float hold = core.notasMatrix[i, 2] * staticVars.factorDelay;
					release[key] = frame + (staticVars.rockstar ? Strum + 1 : 1) + (int)Math.Ceiling(hold * 60);
					if (staticVars.rockstar && core.notasMatrix[i, 4] == 0) strum = frame + Strum;
				}
			Engine.Frame();
		}
	}
}
