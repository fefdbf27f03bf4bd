// Stand-in for the iTween tweening plug-in: ScaleTo, MoveTo and RotateTo really move their target
// over "time" seconds of game time after "delay", with the easetype named, and send "onstart",
// "onupdate" and "oncomplete" (with their targets and params) through SendMessage. Positions and
// rotations are in world space; keys are read without regard to case; a new tween of the same
// kind on a target replaces the old one.
// StopByName, Pause and Resume do what they say.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class iTween : MonoBehaviour
	{
		/// <summary>
		/// Only five ease types exist in this stub. Real iTween's EaseType has many more, such as
		/// spring, punch and easeInQuad, so any other name passed as a string makes Enum.Parse
		/// throw here.
		/// </summary>
		public enum EaseType { easeOutExpo, easeInOutSine, easeOutSine, easeOutBounce, linear }

		enum Kind { Scale, Move, Rotate }

		static readonly List<iTween> running = new List<iTween>();

		Kind kind;
		Dictionary<string, object> args;
		EaseType ease;
		float duration, delay, elapsed;
		bool begun, paused, stopped;
		Vector3 from, to;
		bool hasTarget;
		string tweenName;

		public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "scale"); }
		public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "position"); }
		public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "rotation"); }

		static void Launch(GameObject target, Hashtable hash, Kind kind, string valueKey)
		{
			running.RemoveAll(t => !t);
			foreach (iTween old in running.ToArray())
				if (old.gameObject == target && old.kind == kind) old.Halt();
			iTween t = target.AddComponent<iTween>();
			t.kind = kind;
			t.args = new Dictionary<string, object>();
			// Keys other than time, delay, easetype, name, the value key and the callback keys are
			// copied but never read. Real iTween honours islocal, speed, looptype and
			// ignoretimescale, so here a local or looping tween runs once, in world space, over
			// time seconds.
			foreach (DictionaryEntry e in hash) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
			t.duration = t.Number("time", 1);
			t.delay = t.Number("delay", 0);
			t.ease = EaseType.easeOutExpo;
			if (t.args.TryGetValue("easetype", out object easeValue))
				t.ease = easeValue is EaseType et ? et : (EaseType)Enum.Parse(typeof(EaseType), easeValue.ToString());
			t.hasTarget = t.args.TryGetValue(valueKey, out object value);
			if (t.hasTarget) t.to = (Vector3)value;
			t.tweenName = t.args.TryGetValue("name", out object n) ? n.ToString() : null;
			running.Add(t);
		}

		float Number(string key, float fallback)
		{
			return args.TryGetValue(key, out object v) ? Convert.ToSingle(v) : fallback;
		}

		public static void StopByName(string name)
		{
			foreach (iTween t in running.ToArray())
				if (t.tweenName == name) t.Halt();
		}

		public static void Pause(GameObject target)
		{
			foreach (iTween t in running)
				if (t.gameObject == target) t.paused = true;
		}

		public static void Resume(GameObject target)
		{
			foreach (iTween t in running)
				if (t.gameObject == target) t.paused = false;
		}

		void Halt()
		{
			stopped = true;
			running.Remove(this);
			Destroy(this);
		}

		void Send(string callback)
		{
			if (!args.TryGetValue(callback, out object method)) return;
			GameObject receiver = args.TryGetValue(callback + "target", out object r) && r is GameObject g ? g : gameObject;
			args.TryGetValue(callback + "params", out object value);
			if (receiver) receiver.SendMessage(method.ToString(), value, SendMessageOptions.DontRequireReceiver);
		}

		Vector3 Current()
		{
			switch (kind)
			{
				case Kind.Scale: return transform.localScale;
				case Kind.Move: return transform.position;
				default: return transform.eulerAngles;
			}
		}

		void Apply(Vector3 v)
		{
			switch (kind)
			{
				case Kind.Scale: transform.localScale = v; break;
				case Kind.Move: transform.position = v; break;
				default: transform.eulerAngles = v; break;
			}
		}

		void Update()
		{
			if (stopped || paused || !gameObject) return;
			elapsed += Time.deltaTime;
			if (elapsed < delay) return;
			if (!begun)
			{
				begun = true;
				from = Current();
				if (kind == Kind.Rotate)
					to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
				Send("onstart");
				if (stopped) return;
			}
			float p = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
			if (hasTarget)
				Apply(p >= 1 ? to : new Vector3(Ease(from.x, to.x, p), Ease(from.y, to.y, p), Ease(from.z, to.z, p)));
			Send("onupdate");
			if (p < 1 || stopped) return;
			Halt();
			Send("oncomplete");
		}

		static float Nearest(float from, float to)
		{
			float d = ((to - from) % 360 + 540) % 360 - 180;
			return from + d;
		}

		float Ease(float start, float end, float t)
		{
			float span = end - start;
			switch (ease)
			{
				case EaseType.linear: return start + span * t;
				case EaseType.easeInOutSine: return start - span / 2 * ((float)Math.Cos(Math.PI * t) - 1);
				case EaseType.easeOutSine: return start + span * (float)Math.Sin(t * Math.PI / 2);
				case EaseType.easeOutBounce:
					if (t < 1 / 2.75f) return start + span * 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return start + span * (7.5625f * t * t + 0.75f); }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return start + span * (7.5625f * t * t + 0.9375f); }
					t -= 2.625f / 2.75f;
					return start + span * (7.5625f * t * t + 0.984375f);
				default: return start + span * (1 - (float)Math.Pow(2, -10 * t));
			}
		}
	}
}
