// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutine yields). It keeps Unity's rules that the game relies on:
// a destroyed object compares equal to null, ToString() is "name (Type)", Instantiate copies an
// object with its children and components, transforms compose through their parents.
// Scenes are not shipped, so two look-ups make what is missing, once, and reuse it after:
// GameObject.Find makes a blank object where no active object has the name, and Transform.Find
// makes a blank child. GetComponent of a built-in engine component (Renderer, MeshRenderer,
// AudioSource, AudioListener, Light, Camera, Animation, TextMesh, ParticleEmitter,
// ParticleRenderer) adds a blank one when the object has none; a script component is there only
// when a scene set-up or a prefab put it there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return Alive(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate(original) as GameObject;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("Only game objects and components can be instantiated here.");
			GameObject copy = GameObject.Copy(source, null, new Dictionary<object, object>(), true);
			copy.name = source.name + "(Clone)";
			return original is Component c ? (Object)copy.GetComponent(c.GetType()) : copy;
		}

		/// <summary>Marks the object to go at the end of this frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (Alive(obj)) Engine.MarkDestroy(obj);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool blank;
		bool activeSelf = true;
		readonly Transform own;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool blank)
		{
			this.blank = blank;
			base.name = name;
			own = new Transform();
			own.gameObject = this;
			components.Add(own);
			inScene = true;
			Engine.Register(this);
		}

		public override string name
		{
			get { return base.name; }
			set
			{
				string old = base.name;
				base.name = value;
				if (old != base.name) Engine.Rename(this, old);
			}
		}

		public Transform transform { get { return own; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (own.parent == null || own.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Unity's old name for SetActive: an inactive object neither updates nor is found.</summary>
		public bool active
		{
			get { return activeSelf; }
			set { activeSelf = value; }
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			Type blankType = Engine.BlankComponent(type);
			return blankType == null ? null : AddComponent(blankType);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.AddBehaviour(mb);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// The first active object of the loaded levels with this name, children too: those made by
		/// a scene set-up or Instantiate come before blank ones. Where there is none, a blank
		/// object is made under that name and kept.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Find(name); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.CallByName(mb, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Copies an object with its children and components, field values included.</summary>
		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map, bool root)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.own] = copy.own;
			copy.own.CopyPose(source.own);
			if (parent != null) copy.own.Attach(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = c.CopyFor(copy);
				map[c] = d;
				copy.components.Add(d);
			}
			foreach (Transform child in source.own.Children())
				Copy(child.gameObject, copy.own, map, false);
			if (root)
				foreach (object made in map.Values)
					if (made is MonoBehaviour mb)
					{
						Engine.Remap(mb, map);
						Engine.AddBehaviour(mb);
					}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }

		/// <summary>A copy of this component for another object; engine state is not carried.</summary>
		internal virtual Component CopyFor(GameObject owner)
		{
			Component c = (Component)ShallowCopy();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set { on = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal Action startCall, updateCall, guiCall;

		internal override Component CopyFor(GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)base.CopyFor(owner);
			c.started = false;
			c.startCall = c.updateCall = c.guiCall = null;
			return c;
		}

		/// <summary>Runs the routine now up to its first yield, then once a frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

		/// <summary>Calls the named method of this script after the given seconds of game time.</summary>
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		readonly Dictionary<string, List<Transform>> childrenByName = new Dictionary<string, List<Transform>>();

		internal List<Transform> Children() { return new List<Transform>(children); }

		internal void CopyPose(Transform other)
		{
			localPos = other.localPos;
			localRot = other.localRot;
			localScl = other.localScl;
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPos;
				return parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos) + parentTransform.position;
			}
			set
			{
				if (parentTransform == null) { localPos = value; return; }
				Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPos = Divide(v, parentTransform.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x != 0 ? v.x / s.x : v.x, s.y != 0 ? v.y / s.y : v.y, s.z != 0 ? v.z / s.z : v.z);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Detach();
				if (value != null) Attach(value);
				position = p;
				rotation = r;
				localScl = parentTransform == null ? s : Divide(s, parentTransform.lossyScale);
			}
		}

		internal void Attach(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
			newParent.Index(this);
		}

		internal void Detach()
		{
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.Unindex(this, name);
			parentTransform = null;
		}

		void Index(Transform child)
		{
			if (!childrenByName.TryGetValue(child.name, out List<Transform> list))
				childrenByName[child.name] = list = new List<Transform>();
			list.Add(child);
		}

		void Unindex(Transform child, string oldName)
		{
			if (childrenByName.TryGetValue(oldName, out List<Transform> list)) list.Remove(child);
		}

		internal void Renamed(string oldName)
		{
			if (parentTransform == null) return;
			parentTransform.Unindex(this, oldName);
			parentTransform.Index(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The children, as foreach over a Transform gives them in Unity.</summary>
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

		/// <summary>
		/// The child with this name ("a/b" goes down a path). A missing child is made blank under
		/// this transform, once, and found from then on.
		/// </summary>
		public Transform Find(string name)
		{
			Transform at = this;
			foreach (string part in name.Split('/'))
			{
				Transform child = at.Child(part);
				if (child == null)
				{
					child = new GameObject(part, true).transform;
					child.Attach(at);
				}
				at = child;
			}
			return at;
		}

		/// <summary>The first child with this name, or null.</summary>
		internal Transform Child(string name)
		{
			return childrenByName.TryGetValue(name, out List<Transform> list) && list.Count > 0 ? list[0] : null;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}
	}
}
