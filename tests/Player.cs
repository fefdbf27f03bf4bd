// Plays a running song as a player would: presses the fret key of each note as it crosses the
// middle of the hit zone (strumming next frame in rockstar mode, except on tap notes), and holds
// the key through a hold note.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Player
{
	static KeyCode Fret(int lane, bool rockstar)
	{
		return (KeyCode)typeof(staticMenu).GetField((rockstar ? "rc" : "c") + lane).GetValue(null);
	}

	/// <summary>Runs the game for the given seconds, hitting every note that <paramref name="hit"/> allows.</summary>
	public static void Play(float seconds, Func<int, bool> hit = null)
	{
		Dictionary<KeyCode, int> release = new Dictionary<KeyCode, int>();
		HashSet<GameObject> done = new HashSet<GameObject>();
		bool strum = false;
		for (int frame = 0; frame < seconds * 60 && !Engine.Quitted; frame++)
		{
			foreach (KeyValuePair<KeyCode, int> key in new List<KeyValuePair<KeyCode, int>>(release))
				if (key.Value <= frame) { Engine.SetKey(key.Key, false); release.Remove(key.Key); }
			if (strum) { Engine.SetKey(staticMenu.renter, true); release[staticMenu.renter] = frame + 1; strum = false; }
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
					release[key] = frame + (staticVars.rockstar ? 2 : 1) + (int)(hold * 60) + (hold > 0 ? 6 : 0);
					strum |= staticVars.rockstar && core.notasMatrix[i, 4] == 0;
				}
			Engine.Frame();
		}
		foreach (KeyCode key in release.Keys) Engine.SetKey(key, false);
	}
}
