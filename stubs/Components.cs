// Stand-in for UnityEngine's built-in components and assets (Renderer, Material, Texture,
// MovieTexture, AudioClip, AudioSource, AudioListener, Animation, Camera, Light, TextMesh and the
// legacy particles). Nothing is drawn or heard: they keep the state the game sets and reads back,
// and audio, movies and animations play in game time, frame by frame, up to their length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture() { }

		public Texture(string name) { this.name = name; }
	}

	/// <summary>A movie asset: it plays for its duration in game time, looping if asked to.</summary>
	public sealed class MovieTexture : Texture
	{
		internal float time;
		bool playing;

		public MovieTexture(string name, float duration) : base(name) { this.duration = duration; }

		public float duration { get; private set; }

		public bool loop { get; set; }

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = duration > 0;
			if (playing) Engine.playingMovies.Add(this);
		}

		public void Stop()
		{
			playing = false;
			time = 0;
			Engine.playingMovies.Remove(this);
		}

		internal void Advance(float dt)
		{
			time += dt;
			if (time < duration) return;
			if (loop) time %= duration;
			else Stop();
		}
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = new Vector2(0, 0);
		public Vector2 mainTextureScale = new Vector2(1, 1);

		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		Material own = new Material();

		public bool enabled { get; set; } = true;

		public Material material
		{
			get { return own; }
			set { own = value; }
		}

		internal override Component CopyFor(GameObject owner)
		{
			Renderer r = (Renderer)base.CopyFor(owner);
			r.own = own.Copy();
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class ParticleRenderer : Renderer { }

	public sealed class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10;
	}

	public sealed class Camera : Behaviour
	{
		public float depth;
	}

	public sealed class AudioListener : Behaviour
	{
		static float master = 1;

		/// <summary>The master volume, 0 to 1.</summary>
		public static float volume
		{
			get { return master; }
			set { master = value; }
		}
	}

	/// <summary>
	/// Plays a clip in game time: isPlaying holds and time runs with each frame up to the clip's
	/// length, then the source stops (or wraps when loop is set). A null clip never plays.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		float position;
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;

		public bool isPlaying { get { return playing; } }

		public float time
		{
			get { return position; }
			set { position = value; }
		}

		/// <summary>Starts the clip from the beginning, or goes on from where Pause left it.</summary>
		public void Play()
		{
			if (clip == null) return;
			if (playing) position = 0;
			playing = true;
			Engine.playingSounds.Add(this);
		}

		public void Pause()
		{
			playing = false;
			Engine.playingSounds.Remove(this);
		}

		public void Stop()
		{
			Pause();
			position = 0;
		}

		/// <summary>Fires a sound over whatever plays; it changes no state of this source.</summary>
		public void PlayOneShot(AudioClip shot) { }

		internal void Advance(float dt)
		{
			if (clip == null) { Stop(); return; }
			position += dt;
			if (position < clip.length) return;
			if (loop && clip.length > 0) position %= clip.length;
			else Stop();
		}

		internal override Component CopyFor(GameObject owner)
		{
			AudioSource a = (AudioSource)base.CopyFor(owner);
			a.playing = false;
			a.position = 0;
			return a;
		}
	}

	public sealed class AnimationClip : Object
	{
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	/// <summary>
	/// Plays named clips that the scene set-up gave the object, each for its length in game time.
	/// A name with no clip plays nothing, as in Unity.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		Queue<string> queued = new Queue<string>();
		AnimationClip current;
		float time;

		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip newClip, string newName)
		{
			clips[newName] = newClip;
			if (clip == null) clip = newClip;
		}

		public bool isPlaying { get { return current != null; } }

		public bool Play()
		{
			if (clip == null) return false;
			return Start(clip);
		}

		public bool Play(string animation)
		{
			return clips.TryGetValue(animation, out AnimationClip found) && Start(found);
		}

		bool Start(AnimationClip c)
		{
			queued.Clear();
			current = c;
			time = 0;
			Engine.playingAnimations.Add(this);
			return true;
		}

		public void PlayQueued(string animation)
		{
			if (!clips.ContainsKey(animation)) return;
			if (current == null) Play(animation);
			else queued.Enqueue(animation);
		}

		public void Stop()
		{
			current = null;
			queued.Clear();
			Engine.playingAnimations.Remove(this);
		}

		public void Rewind() { time = 0; }

		internal void Advance(float dt)
		{
			time += dt;
			if (current == null || time < current.length) return;
			if (queued.Count > 0)
			{
				current = clips[queued.Dequeue()];
				time = 0;
			}
			else Stop();
		}

		internal override Component CopyFor(GameObject owner)
		{
			Animation a = (Animation)base.CopyFor(owner);
			a.clips = new Dictionary<string, AnimationClip>(clips);
			a.queued = new Queue<string>();
			a.current = null;
			return a;
		}
	}
}
