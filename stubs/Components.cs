// Stand-in for the Unity components that the game scripts use: legacy Animation, audio, rendering,
// physics (colliders are spheres), cameras, terrain and GUI textures, written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		internal float fadeTarget, fadeRate;
		internal bool playing, stopWhenFaded;
		public string name { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; set; } = 1;
		public float time { get; set; }
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Legacy animation: states by name, each created when first used, one second long. Time runs by each state's speed; CrossFade and Blend fade weights.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// Any name creates a one-second state the first time it is read, whereas Unity's
				// indexer gives null for a clip that was never added.
				if (!states.TryGetValue(name, out AnimationState state))
					states[name] = state = new AnimationState { name = name, length = 1 };
				return state;
			}
		}

		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState state) && state.playing; }

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			AnimationState target = this[animation];
			foreach (AnimationState state in states.Values)
				if (state != target && state.playing && (mode == PlayMode.StopAll || state.layer == target.layer))
					Fade(state, 0, fadeLength, true);
			Fade(target, 1, fadeLength, false);
		}

		public void Blend(string animation, float targetWeight, float fadeLength) { Fade(this[animation], targetWeight, fadeLength, false); }

		void Fade(AnimationState state, float target, float fadeLength, bool stop)
		{
			if (!state.playing && !stop)
			{
				state.playing = true;
				Engine.Log("clip " + name + ": " + state.name);
			}
			state.fadeTarget = target;
			state.stopWhenFaded = stop;
			state.fadeRate = fadeLength > 0 ? Math.Sign(target - state.weight) / fadeLength : 0;
			if (fadeLength <= 0)
				Settle(state);
		}

		static void Settle(AnimationState state)
		{
			state.weight = state.fadeTarget;
			state.fadeRate = 0;
			if (state.stopWhenFaded)
				Stop(state);
		}

		static void Stop(AnimationState state)
		{
			state.playing = state.stopWhenFaded = false;
			state.time = state.weight = 0;
		}

		/// <summary>Default and Once stop at the end and rewind, or at exactly 0 when reversed; Loop runs
		/// on; ClampForever holds the last frame.</summary>
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing))
			{
				state.weight += state.fadeRate * deltaTime;
				if (state.fadeRate != 0 && (state.weight - state.fadeTarget) * state.fadeRate >= 0)
					Settle(state);
				if (!state.playing)
					continue;
				state.time += state.speed * deltaTime;
				if (state.wrapMode == WrapMode.ClampForever)
					state.time = Math.Min(state.time, state.length);
				else if ((state.wrapMode == WrapMode.Default || state.wrapMode == WrapMode.Once) && (state.time >= state.length || state.time <= 0 && state.speed < 0))
					Stop(state);
			}
		}

		internal override void Copied()
		{
			states = states.Values.ToDictionary(s => s.name, s => s.Copy());
		}

		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
	}

	public class AudioClip : Object { }

	/// <summary>Plays nothing; a sound played is a line to Engine.Out.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (enabled && gameObject.activeInHierarchy)
				Engine.Log("sound " + (clip == null ? "none" : clip.name) + " from " + name + " at " + volumeScale);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			Engine.Log("sound " + (clip == null ? "none" : clip.name) + " at " + position + " at " + volume);
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Texture2D : Object { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset { get; set; }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Only these two flags exist here, so nothing moves a body, whereas Unity's non-kinematic
		/// Rigidbody falls under gravity and responds to forces.
		/// </summary>
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal virtual Vector3 Centre { get { return transform.position; } }
		internal virtual float Radius { get { return 0; } }
		internal bool Touches(Collider other) { return (Centre - other.Centre).magnitude <= Radius + other.Radius; }
	}

	/// <summary>Taken as a sphere of its radius around its centre.</summary>
	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
		internal override float Radius { get { return radius; } }
	}

	public class Collision
	{
		/// <summary>
		/// Only the other collider and its object are carried, whereas Unity's Collision also gives
		/// contact points and relative velocity.
		/// </summary>
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; private set; }
		public Vector3 direction { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider collider in Engine.Components<Collider>().Where(c => c.enabled))
			{
				Vector3 offset = ray.origin - collider.Centre;
				float b = Vector3.Dot(offset, ray.direction), c = Vector3.Dot(offset, offset) - collider.Radius * collider.Radius;
				float t = -b - (float)Math.Sqrt(Math.Max(b * b - c, 0));
				if (c <= 0 || b * b - c < 0 || t < 0 || t >= nearest)
					continue;
				nearest = t;
				Vector3 point = ray.origin + ray.direction * t;
				hitInfo = new RaycastHit { point = point, normal = (point - collider.Centre).normalized, collider = collider };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		/// <summary>A ray from the camera through a point given in 0..1 of the screen's width and height.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			Vector3 direction = new Vector3((2 * position.x - 1) * tan * aspect, (2 * position.y - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	/// <summary>Flat ground at the height of its object.</summary>
	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return Engine.Components<Terrain>().FirstOrDefault(); } }
		public float SampleHeight(Vector3 worldPosition) { return transform.position.y; }
	}
}
