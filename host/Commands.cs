// The typed commands of the start, one a line: each input command runs the frames it needs so
// the game sees it, and "show" prints an object's state without running a frame.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	public const string Usage = "commands: wait SECONDS | press KEY | down KEY | up KEY | axis NAME VALUE | click OBJECT | show OBJECT";

	/// <summary>Runs one command line; false when it is not understood.</summary>
	public static bool Run(string line)
	{
		// Splitting into at most two parts keeps everything after the command word together in
		// rest, so an object or axis name with spaces in it stays whole.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line counts as understood, and no frame runs for it.
		if (words.Length == 0) return true;
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) break;
				Wait(seconds);
				return true;
			case "press":
			case "down":
			case "up":
				// Enum.TryParse also accepts numbers, so "press 9999" parses; the IsDefined check
				// turns away a number that names no KeyCode, as it does a misspelt key.
				if (!Enum.TryParse(rest, true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key)) break;
				// Each input change is its own frame. "press" sets the key down in one frame and
				// up in the next, "down" runs only the first, and "up" runs only the second.
				if (words[0] != "up") Step(() => Engine.SetKey(key, true));
				if (words[0] != "down") Step(() => Engine.SetKey(key, false));
				return true;
			case "axis":
				// The value is the last word and the name is everything before it, so "axis Mouse
				// X 0.5" sets the axis "Mouse X" to 0.5.
				int cut = rest.LastIndexOf(' ');
				if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) break;
				Step(() => Engine.SetAxis(rest.Substring(0, cut).Trim(), value));
				return true;
			case "click":
				GameObject target = Engine.Lookup(rest);
				// A click on a missing object reports the name but not the usage line.
				if (target == null) { Engine.Output("no object " + rest); return false; }
				Step(() => Engine.Click(target));
				return true;
			case "show":
				Engine.Output(Show(rest));
				return true;
		}
		Engine.Output(Usage);
		return false;
	}

	static void Step(Action input)
	{
		// Once the game has quit, neither the input nor its frame runs.
		if (Engine.Quitted) return;
		input();
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		// Each second is 60 frames, rounded, so "wait 0.5" runs 30 frames; zero, a negative time
		// or a time under half a frame runs none, and the loop stops early if the game quits.
		for (int i = (int)Math.Round(seconds * 60); i > 0 && !Engine.Quitted; i--) Engine.Frame();
	}

	public static string Show(string name)
	{
		GameObject go = Engine.Lookup(name);
		if (go == null) return "no object " + name;
		// The object is shown as hidden when either its renderer is off or it or a parent is
		// inactive.
		Renderer r = go.GetComponent<Renderer>();
		TextMesh text = go.GetComponent<TextMesh>();
		Texture texture = r.material.mainTexture;
		return name + ": position " + go.transform.position + " local " + go.transform.localPosition
			+ " scale " + go.transform.localScale + (r.enabled && go.activeInHierarchy ? " shown" : " hidden")
			+ " colour " + r.material.color + " texture " + (texture == null ? "none" : texture.name)
			+ " text \"" + text.text + "\"";
	}
}
