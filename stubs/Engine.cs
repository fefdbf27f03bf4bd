// Stand-in for the Unity player's frame loop, and the handle the host program drives it by.
// Frames are fixed steps of 1/60 s of game time (scaled by Time.timeScale), run in Unity's order:
// pending Start calls, mouse events, Update, coroutines, due Invoke calls, OnGUI, destruction of
// what Destroy marked, then a requested level load. A level is whatever set-up the host
// registered under its name; loading one replaces every object, an additive load adds to them.
// An exception in a script is reported and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		sealed class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine();
			public Coroutine waitFor;
			public double wakeTime;
			public int wakeFrame;
		}

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<KeyValuePair<string, bool>> requests = new List<KeyValuePair<string, bool>>();
		static readonly List<GameObject> clicks = new List<GameObject>();
		internal static readonly HashSet<AudioSource> playingSounds = new HashSet<AudioSource>();
		internal static readonly HashSet<Animation> playingAnimations = new HashSet<Animation>();
		internal static readonly HashSet<MovieTexture> playingMovies = new HashSet<MovieTexture>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, Type> blanks = new Dictionary<Type, Type>
		{
			{ typeof(Renderer), typeof(MeshRenderer) }, { typeof(MeshRenderer), typeof(MeshRenderer) },
			{ typeof(AudioSource), typeof(AudioSource) }, { typeof(AudioListener), typeof(AudioListener) },
			{ typeof(Light), typeof(Light) }, { typeof(Camera), typeof(Camera) },
			{ typeof(Animation), typeof(Animation) }, { typeof(TextMesh), typeof(TextMesh) },
			{ typeof(ParticleEmitter), typeof(ParticleEmitter) }, { typeof(ParticleRenderer), typeof(ParticleRenderer) }
		};
		static double now;

		/// <summary>Where every print and Debug.Log line, level load, opened URL and quit goes.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>Set once the game has called Application.Quit.</summary>
		public static bool Quitted { get; internal set; }

		/// <summary>The text file PlayerPrefs are read from and written to.</summary>
		public static string PlayerPrefsFile
		{
			get { return PlayerPrefs.File; }
			set { PlayerPrefs.File = value; }
		}

		public static void AddLevel(string name, Action setup) { levels[name] = setup; }

		/// <summary>
		/// Registers an asset for Resources.Load. A game object given here leaves the scene and
		/// becomes a prefab: it is not found, updated or shown, only copied by Instantiate.
		/// </summary>
		public static void AddAsset(string path, Object asset)
		{
			if (asset is GameObject go) Unregister(go, false);
			assets[path] = asset;
		}

		public static void SetDisplay(Resolution[] modes, int width, int height, bool fullScreen)
		{
			Screen.modes = (Resolution[])modes.Clone();
			Screen.SetResolution(width, height, fullScreen);
		}

		/// <summary>An empty world at time 0 with no input; registered levels and assets stay.</summary>
		public static void Reset()
		{
			DestroyAll();
			requests.Clear();
			clicks.Clear();
			now = 0;
			Time.time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.axes.Clear();
			Event.current = new Event();
			Quitted = false;
			Application.loadedLevelName = "";
			AudioListener.volume = 1;
			QualitySettings.currentLevel = QualityLevel.Good;
			Random.InitState(1);
		}

		/// <summary>Loads a level at once, as the player does with the first level at start.</summary>
		public static void Load(string level)
		{
			RequestLevel(level, false);
			LoadRequested();
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && Input.held.Add(key)) Input.down.Add(key);
			if (!down && Input.held.Remove(key)) Input.up.Add(key);
		}

		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		/// <summary>Mouse enter, down, drag and up on the object's scripts, in the next frame.</summary>
		public static void Click(GameObject target) { clicks.Add(target); }

		/// <summary>
		/// An object of the loaded levels with this name ("parent/child" for a child), or null;
		/// nothing is made.
		/// </summary>
		public static GameObject Lookup(string name)
		{
			string[] path = name.Split('/');
			if (!byName.TryGetValue(path[0], out List<GameObject> list) || list.Count == 0) return null;
			Transform at = list.Find(go => go.activeInHierarchy)?.transform ?? list[0].transform;
			for (int i = 1; i < path.Length && at != null; i++) at = at.Child(path[i]);
			return at?.gameObject;
		}

		public static void Frame()
		{
			Time.frameCount++;
			now += Time.deltaTime;
			Time.time = (float)now;
			foreach (AudioSource s in new List<AudioSource>(playingSounds)) s.Advance(Time.Step);
			foreach (MovieTexture m in new List<MovieTexture>(playingMovies)) m.Advance(Time.Step);
			foreach (Animation a in new List<Animation>(playingAnimations)) a.Advance(Time.deltaTime);

			for (int pass = 0; pass < 10 && pendingStart.Count > 0; pass++)
			{
				List<MonoBehaviour> waiting = new List<MonoBehaviour>(pendingStart);
				pendingStart.Clear();
				foreach (MonoBehaviour mb in waiting)
				{
					if (mb.destroyed) continue;
					if (!Runnable(mb)) { pendingStart.Add(mb); continue; }
					mb.started = true;
					Call(mb, mb.startCall);
				}
				if (pendingStart.Count == waiting.Count) break;
			}

			// All four mouse messages reach the target in this one frame, and the target needs no
			// collider. In Unity they go only to objects with a collider, spread over the frames
			// in which the pointer enters, presses, holds and releases.
			foreach (GameObject target in clicks.ToArray())
				foreach (string e in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseDrag", "OnMouseUp" })
					if (target) target.SendMessage(e, null, SendMessageOptions.DontRequireReceiver);
			clicks.Clear();

			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.updateCall != null && Runnable(mb)) Call(mb, mb.updateCall);

			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
				if (Time.frameCount < r.wakeFrame || now + 1e-6 < r.wakeTime || (r.waitFor != null && !r.waitFor.done)) continue;
				r.waitFor = null;
				Step(r);
			}

			foreach (Invocation i in invokes.ToArray())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (now + 1e-6 < i.due) continue;
				invokes.Remove(i);
				CallByName(i.owner, i.method, null);
			}

			// OnGUI runs once for each key pressed this frame, or once with an empty event if none
			// was pressed. Unity also calls it for its layout and repaint events, so at least
			// twice a frame.
			List<Event> events = new List<Event>();
			foreach (KeyCode k in Input.down) events.Add(new Event { isKey = true, keyCode = k });
			if (events.Count == 0) events.Add(new Event());
			foreach (Event e in events)
			{
				Event.current = e;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.started && mb.guiCall != null && Runnable(mb)) Call(mb, mb.guiCall);
			}
			Event.current = new Event();

			DestroyMarked();
			LoadRequested();
			Input.down.Clear();
			Input.up.Clear();
		}

		internal static void Report(string line) { Output?.Invoke(line); }

		static bool Runnable(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
		}

		static void Fail(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			string at = "";
			foreach (StackFrame f in new StackTrace(e).GetFrames())
			{
				MethodBase m = f.GetMethod();
				if (m?.DeclaringType == null) continue;
				at = " (at " + m.DeclaringType.Name + "." + m.Name + ")";
				break;
			}
			// The report is one line naming only the first stack frame that has a declaring type,
			// where Unity logs the whole stack trace.
			Report("exception: " + e.GetType().Name + ": " + e.Message + at);
		}

		static void Call(MonoBehaviour mb, Action call)
		{
			if (call == null) return;
			try { call(); }
			catch (Exception e) { Fail(e); }
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(Members | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			return methods[key] = m;
		}

		static Action Bind(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return null;
			return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
		}

		/// <summary>Calls a script's method by name, with the value when it takes one.</summary>
		internal static bool CallByName(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				if (m.GetParameters().Length == 0) m.Invoke(mb, null);
				else
				{
					Type p = m.GetParameters()[0].ParameterType;
					if (value == null && p.IsValueType) value = Activator.CreateInstance(p);
					else if (value != null && p.IsPrimitive && value.GetType() != p) value = Convert.ChangeType(value, p);
					m.Invoke(mb, new[] { value });
				}
			}
			catch (Exception e) { Fail(e); }
			return true;
		}

		internal static Type BlankComponent(Type requested)
		{
			return blanks.TryGetValue(requested, out Type t) ? t : null;
		}

		internal static void Register(GameObject go)
		{
			if (!byName.TryGetValue(go.name, out List<GameObject> list)) byName[go.name] = list = new List<GameObject>();
			list.Add(go);
		}

		internal static void Rename(GameObject go, string oldName)
		{
			go.transform.Renamed(oldName);
			if (!go.inScene) return;
			if (byName.TryGetValue(oldName, out List<GameObject> list)) list.Remove(go);
			Register(go);
		}

		static void Unregister(GameObject go, bool destroy)
		{
			foreach (Transform child in go.transform.Children()) Unregister(child.gameObject, destroy);
			if (go.inScene && byName.TryGetValue(go.name, out List<GameObject> list)) list.Remove(go);
			go.inScene = false;
			foreach (Component c in go.components) Drop(c, destroy);
			go.destroyed |= destroy;
		}

		/// <summary>Takes a component out of the frame loop; a destroyed one also stops playing.</summary>
		static void Drop(Component c, bool destroy)
		{
			if (c is MonoBehaviour mb) { behaviours.Remove(mb); pendingStart.Remove(mb); }
			if (!destroy) return;
			c.destroyed = true;
			if (c is AudioSource s) playingSounds.Remove(s);
			if (c is Animation a) playingAnimations.Remove(a);
		}

		internal static GameObject Find(string name)
		{
			if (byName.TryGetValue(name, out List<GameObject> list))
			{
				foreach (GameObject go in list)
					if (!go.blank && go.activeInHierarchy) return go;
				foreach (GameObject go in list)
					if (go.activeInHierarchy) return go;
			}
			// A name with no active object gives a new blank object of that name here, where
			// Unity's GameObject.Find returns null.
			return new GameObject(name, true);
		}

		internal static void AddBehaviour(MonoBehaviour mb)
		{
			if (!mb.gameObject.inScene) return;
			mb.startCall = Bind(mb, "Start");
			mb.updateCall = Bind(mb, "Update");
			mb.guiCall = Bind(mb, "OnGUI");
			behaviours.Add(mb);
			pendingStart.Add(mb);
			Call(mb, Bind(mb, "Awake"));
		}

		/// <summary>Points a copied script's references into the copied hierarchy, as Instantiate does.</summary>
		internal static void Remap(MonoBehaviour mb, Dictionary<object, object> map)
		{
			Type type = mb.GetType();
			if (!fields.TryGetValue(type, out FieldInfo[] list))
			{
				List<FieldInfo> found = new List<FieldInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
						if (typeof(Object).IsAssignableFrom(f.FieldType)) found.Add(f);
				fields[type] = list = found.ToArray();
			}
			foreach (FieldInfo f in list)
			{
				object v = f.GetValue(mb);
				if (v != null && map.TryGetValue(v, out object copy)) f.SetValue(mb, copy);
			}
		}

		internal static void MarkDestroy(Object obj)
		{
			if (!doomed.Contains(obj)) doomed.Add(obj);
		}

		static void DestroyMarked()
		{
			foreach (Object obj in doomed.ToArray())
			{
				if (obj.destroyed) continue;
				if (obj is GameObject go)
				{
					go.transform.Detach();
					Unregister(go, true);
				}
				else if (obj is Component c && !(c is Transform))
				{
					c.gameObject.components.Remove(c);
					Drop(c, true);
				}
				else obj.destroyed = true;
			}
			doomed.Clear();
		}

		static void DestroyAll()
		{
			foreach (List<GameObject> list in byName.Values)
				foreach (GameObject go in list)
				{
					go.destroyed = true;
					go.inScene = false;
					foreach (Component c in go.components) c.destroyed = true;
				}
			byName.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			playingSounds.Clear();
			playingAnimations.Clear();
			playingMovies.Clear();
		}

		internal static bool LoadPending { get { return requests.Count > 0; } }

		internal static void RequestLevel(string name, bool additive)
		{
			if (!levels.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			requests.Add(new KeyValuePair<string, bool>(name, additive));
		}

		static void LoadRequested()
		{
			while (requests.Count > 0)
			{
				KeyValuePair<string, bool> request = requests[0];
				requests.RemoveAt(0);
				if (!request.Value)
				{
					DestroyAll();
					Application.loadedLevelName = request.Key;
				}
				Report("level " + request.Key);
				levels[request.Key]();
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fail(e); break; }
				if (!more) { r.stack.Pop(); continue; }
				object yielded = top.Current;
				r.wakeFrame = Time.frameCount + 1;
				r.wakeTime = 0;
				if (yielded is IEnumerator inner) { r.stack.Push(inner); continue; }
				if (yielded is WaitForSeconds w) r.wakeTime = now + w.seconds;
				else if (yielded is Coroutine c) r.waitFor = c;
				return;
			}
			Finish(r);
		}

		static void Finish(Routine r)
		{
			r.handle.done = true;
			routines.Remove(r);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = now + time });
		}
	}
}
