// Stand-in for Unity's renderer, audio, animation, particles, lights and cameras: they keep their state and draw or sound nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width = 1, height = 1; }
	public class Cubemap : Texture { }
	public class RenderTexture : Texture { }
	/// <summary>
	/// Any name gives a new shader in this stub, unlike Unity, where Shader.Find returns null when
	/// no shader of that name is found.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Vector2 mainTextureScale = Vector2.one, mainTextureOffset;
		public Material() { }
		public Material(Material source) { if (source != null) { name = source.name; shader = source.shader; foreach (var p in source.colors) colors[p.Key] = p.Value; foreach (var p in source.textures) textures[p.Key] = p.Value; } }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float v) { floats[property] = v; }
		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0f; }
		/// <summary>
		/// The vector is dropped in this stub, unlike Unity, which stores it on the material.
		/// </summary>
		public void SetVector(string property, Vector4 v) { }
		/// <summary>
		/// Only the main texture's offset is kept here; Unity stores an offset for any texture
		/// property.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true, castShadows, receiveShadows;
		public Material sharedMaterial { get { return _material; } set { _material = value; } }
		public Material material
		{
			get { if (_material == null || !ownsMaterial) { _material = new Material(_material); ownsMaterial = true; } return _material; }
			set { _material = value; ownsMaterial = true; }
		}
		bool ownsMaterial;
		/// <summary>
		/// Only the first material is kept and returned in this stub, unlike Unity, where a
		/// renderer holds one material per submesh.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }
		public Material[] sharedMaterials { get { return new[] { sharedMaterial }; } set { sharedMaterial = value.FirstOrDefault(); } }
		/// <summary>
		/// The box is the object's position and scale in this stub, not, as in Unity, the
		/// world-space bounds of what the renderer draws.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// Visibility here is just the enabled flag; in Unity it is true only while some camera
		/// sees the renderer.
		/// </summary>
		public bool isVisible { get { return enabled; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		internal Vector3[] points = new Vector3[0];
		public bool useWorldSpace = true;
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 p) { points[index] = p; }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public class AudioClip : Object { public float length = 1f; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastPlayed;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { lastPlayed = c; }
		public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; }
		/// <summary>
		/// Nothing is created or played in this stub, unlike Unity, which makes a temporary object
		/// with an audio source at the point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
	}
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public class AudioListener : Behaviour { public static float volume = 1f; }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public class AnimationClip : Object { public float length = 1f; }
	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight, length = 1f;
		float normalizedFrom, normalizedSince;
		/// <summary>How far the clip has played, as a share of its length: runs on with game time at the state's speed from where it was set.</summary>
		public float normalizedTime { get { return normalizedFrom + (Time.time - normalizedSince) * speed / length; } set { normalizedFrom = value; normalizedSince = Time.time; } }
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}
	/// <summary>Keeps which clip plays and for how long (a clip's length of game time unless it loops); nothing moves.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		float playStart;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public string playing { get; private set; }
		/// <summary>The state of a clip this animation holds, or null.</summary>
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip, length = clip.length }; if (this.clip == null) this.clip = clip; }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		public bool Play() { return clip != null && Play(states.Values.First(s => s.clip == clip).name); }
		public bool Play(string name)
		{
			if (!states.ContainsKey(name)) return false;
			playing = name; playStart = Time.time; this[name].time = 0f;
			return true;
		}
		public bool Play(string name, PlayMode mode) { return Play(name); }
		/// <summary>
		/// Each CrossFade here switches to the clip at once and ignores the fade length, unlike
		/// Unity, which blends over that time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		public AnimationState CrossFadeQueued(string name) { return CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return CrossFadeQueued(name, fadeLength, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(name);
			else queued = name;
			return this[name];
		}
		string queued;
		/// <summary>
		/// The weight is set at once here; Unity moves it toward the target over the fade length.
		/// </summary>
		public void Blend(string name, float targetWeight, float fadeLength) { if (this[name] != null) this[name].weight = targetWeight; }
		public void Stop() { playing = null; queued = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool isPlaying { get { return IsPlaying(playing); } }
		public bool IsPlaying(string name)
		{
			if (name == null || name != playing) return false;
			AnimationState s = this[name];
			if (s.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || Time.time < playStart + s.length / Math.Max(s.speed, 1e-3f)) return true;
			playing = null;
			if (queued != null) { string next = queued; queued = null; Play(next); return name == next; }
			return false;
		}
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		/// <summary>
		/// A trigger stays true here until set again, unlike Unity, where the animator resets it
		/// when a transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool v) { parameters[name] = v; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float v) { parameters[name] = v; }
		public void SetInteger(string name, int v) { parameters[name] = v; }
		public void Play(string state) { parameters["state"] = state; }
	}

	/// <summary>Counts what it emits; particles live for their lifetime of game time.</summary>
	public class ParticleSystem : Component
	{
		public bool enableEmission = true, loop, playOnAwake = true;
		public float duration = 1f, startLifetime = 1f, startSpeed = 1f, startSize = 1f, emissionRate = 10f, startDelay;
		public Color startColor = Color.white;
		public float playbackSpeed = 1f;
		public int particleCount { get; private set; }
		float playedAt = float.NegativeInfinity;
		public bool isPlaying { get { return loop || Time.time < playedAt + duration; } }
		public void Play() { playedAt = Time.time; }
		/// <summary>
		/// Stopping also clears loop in this stub, unlike Unity, where Stop leaves the loop setting
		/// alone.
		/// </summary>
		public void Stop() { playedAt = float.NegativeInfinity; loop = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; playedAt = Math.Max(playedAt, Time.time - duration); lastEmit = Time.time; }
		float lastEmit = float.NegativeInfinity;
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return isPlaying || Time.time < Math.Max(playedAt + duration, lastEmit) + startLifetime; }
	}
	/// <summary>Particles are not drawn, only counted: each lives maxEnergy seconds; while emit is on, maxEmission a second come.</summary>
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		bool emitting = true;
		float stoppedAt = float.NegativeInfinity;
		readonly List<float> burstEnds = new List<float>();
		public bool emit { get { return emitting; } set { if (emitting && !value) stoppedAt = Time.time; emitting = value; } }
		public int particleCount
		{
			get
			{
				burstEnds.RemoveAll(end => end <= Time.time);
				bool streaming = enabled && (emitting || Time.time < stoppedAt + maxEnergy);
				return (streaming ? (int)Math.Ceiling(maxEmission * maxEnergy) : 0) + burstEnds.Count;
			}
		}
		public void Emit() { Emit(1); }
		public void Emit(int count) { for (int i = 0; i < count; i++) burstEnds.Add(Time.time + maxEnergy); }
		public void ClearParticles() { burstEnds.Clear(); stoppedAt = float.NegativeInfinity; }
	}
	public class ParticleAnimator : Component { public bool autodestruct; public Color[] colorAnimation = new Color[5]; }

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public RenderTexture targetTexture;
		public int cullingMask = -1;
		public Color backgroundColor;
		static readonly List<Camera> cameras = new List<Camera>();
		public Camera() { cameras.Add(this); }
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				return cameras.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy && c.transform.root.gameObject.isPrefab == false);
			}
		}
	}

	/// <summary>Walks straight to its destination at its speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 destination;
		bool hasPath;
		public float speed = 3.5f, stoppingDistance, angularSpeed = 120f, acceleration = 8f;
		public bool updateRotation = true, isStopped;
		/// <summary>
		/// Any target is accepted and true returned here, unlike Unity, which returns false when no
		/// path can be requested.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }
		public bool pathPending { get { return false; } }	// the stand-in has its path at once
		public Vector3 velocity { get; set; }
	}
}
