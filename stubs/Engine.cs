// Stand-in for the Unity engine's player loop, with the host's side of it: the level is built by the
// host, which runs one Frame per frame, sets Input, Screen, Application and PlayerPrefs, and may set
// Out to see what a player would see and hear. Also Time, Screen, Application, Input, PlayerPrefs,
// Debug and GUI, written from what the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where a line goes for each sound played, clip started and object shown, hidden,
		/// spawned or destroyed. Nothing is written while it is null.</summary>
		public static TextWriter Out;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<Renderer, bool> shown = new Dictionary<Renderer, bool>();

		class Timer
		{
			public MonoBehaviour target;
			public string method;
			public IEnumerator routine;
			public double due;
			public float repeat;
		}

		internal static void Log(string line)
		{
			if (Out != null)
				Out.WriteLine(line);
		}

		/// <summary>Empties the scene and resets the engine's state, for a new level.</summary>
		public static void Clear()
		{
			objects.Clear();
			timers.Clear();
			destroys.Clear();
			touching.Clear();
			shown.Clear();
			PlayerPrefs.values.Clear();
			Input.keys.Clear();
			Input.touches.Clear();
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
			return prefab;
		}

		/// <summary>One frame of dt seconds: Start, due timers, collisions, Update, LateUpdate, OnGUI,
		/// animation time, then due destroys.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			RunTimers();
			Collide();
			foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour behaviour in Behaviours())
					if (behaviour.started && Live(behaviour))
						Send(behaviour, message);
			foreach (Animation animation in Components<Animation>().Where(a => a.enabled))
				animation.Advance(Time.deltaTime);
			foreach (Renderer renderer in Components<Renderer>())
			{
				if ((shown.TryGetValue(renderer, out bool was) ? was : true) != renderer.enabled)
					Log((renderer.enabled ? "shown " : "hidden ") + renderer.name);
				shown[renderer] = renderer.enabled;
			}
			foreach (var pair in destroys.Where(d => d.Value <= Time.now).ToList())
			{
				destroys.Remove(pair.Key);
				Remove(pair.Key);
			}
		}

		/// <summary>The components of type T on active objects.</summary>
		internal static List<T> Components<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static List<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>(); }

		static bool Live(Behaviour behaviour) { return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy; }

		/// <summary>Colliders are spheres; a pair that begins to overlap gets OnTriggerEnter when either is
		/// a trigger, else OnCollisionEnter, on both sides.</summary>
		static void Collide()
		{
			List<Collider> colliders = Components<Collider>().Where(c => c.enabled).ToList();
			touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2) || !p.Item1.Touches(p.Item2));
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Touches(b) || !touching.Add((a, b)))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					foreach (var (self, other) in new[] { (a, b), (b, a) })
						foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
							if (!self.destroyed)
								Send(behaviour, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision(other));
				}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a script's method by name, as Unity sends its messages; false where it has none.</summary>
		static bool Send(MonoBehaviour behaviour, string message, object argument = null)
		{
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
				methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object result;
			try { result = method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { argument } : null); }
			catch (TargetInvocationException e) { Fail(behaviour, message, e.InnerException); return true; }
			if (result is IEnumerator routine)
				Resume(behaviour, routine);
			return true;
		}

		/// <summary>As Unity does, a script's exception is logged as one line and the frame goes on.</summary>
		static void Fail(MonoBehaviour behaviour, string message, Exception e)
		{
			Log(e.GetType().Name + ": " + e.Message + " in " + behaviour.GetType().Name + "." + message);
		}

		internal static void Schedule(MonoBehaviour target, string method, IEnumerator routine, float delay, float repeat)
		{
			timers.Add(new Timer { target = target, method = method, routine = routine, due = Time.now + delay, repeat = repeat });
		}

		internal static void Resume(MonoBehaviour target, IEnumerator routine)
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Fail(target, "coroutine", e); return; }
			if (more)
				Schedule(target, null, routine, routine.Current is WaitForSeconds wait ? wait.seconds : 0, -1);
		}

		/// <summary>Runs the timers that were due when the pass began; those they add wait for the next frame.</summary>
		static void RunTimers()
		{
			foreach (Timer timer in timers.Where(t => t.due <= Time.now).OrderBy(t => t.due).ToList())
			{
				if (timer.target.destroyed)
					timers.Remove(timer);
				else if (timer.routine != null)
				{
					timers.Remove(timer);
					Resume(timer.target, timer.routine);
				}
				else
				{
					if (timer.repeat > 0)
						timer.due += timer.repeat;
					else
						timers.Remove(timer);
					if (!Send(timer.target, timer.method))
						Debug.LogError("Trying to Invoke method: " + timer.target.GetType().Name + "." + timer.method + " couldn't be called.");
				}
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			double due = Time.now + delay;
			if (!destroys.TryGetValue(obj, out double earlier) || due < earlier)
				destroys[obj] = due;
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform.children.ToList())
					Remove(child.gameObject);
				foreach (Component component in gameObject.components)
					component.destroyed = true;
				gameObject.transform.parent = null;
				objects.Remove(gameObject);
				Log("destroyed " + gameObject.name);
			}
			else if (obj is Component component)
				component.gameObject.components.Remove(component);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		/// <summary>Seconds of scaled time since the last frame.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 800;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static int loadedLevel { get; set; }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
	}

	public enum KeyCode { T, Y, LeftControl }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>What the player holds this frame; the host fills keys and touches.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { }
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class GUI
	{
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; }
	}
}
