// Stand-in for the Unity engine: the frame loop, messages, coroutines, the physics step, input,
// time, prefs and scenes. The host runs frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<GameObject> toDestroy = new HashSet<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;
		static double unstepped;

		/// <summary>
		/// Runs one frame of the given real time: Start where due, the fixed steps of 0.02 s of scaled
		/// time (FixedUpdate, then physics), Update, the coroutines, the destroys and a pending level load.
		/// </summary>
		public static void Frame(float seconds = 1f / 60)
		{
			float frameTime = seconds * Time.timeScale;
			Time.deltaTime = frameTime;
			now += frameTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start", null);
			}
			for (unstepped += frameTime; unstepped >= 0.02; unstepped -= 0.02)
			{
				Time.deltaTime = 0.02f;
				foreach (MonoBehaviour b in Behaviours())
					Send(b, "FixedUpdate", null);
				PhysicsStep(0.02f);
			}
			Time.deltaTime = frameTime;
			foreach (MonoBehaviour b in Behaviours())
				Send(b, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner)
					c.done = true;
				else if (c.ready)
					c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject o in toDestroy)
				Remove(o);
			toDestroy.Clear();
			Input.keysDown.Clear();
			Input.mouseHeld.CopyTo(Input.mouseHeldBefore, 0);
			if (Application.pendingLevel >= 0)
				Load();
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		/// <summary>Calls the script's message of that name, if it has one; an IEnumerator result runs as a coroutine.</summary>
		static void Send(MonoBehaviour b, string message, object argument)
		{
			MethodInfo method = Method(b.GetType(), message);
			if (method == null)
				return;
			object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
			if (result is IEnumerator routine)
				b.StartCoroutine(routine);
		}

		static void SendToScripts(GameObject o, string message, object argument)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, argument);
		}

		static IEnumerable<Collider> Colliders() => objects.Select(o => o.collider).Where(c => c && c.enabled).ToList();

		/// <summary>The nearest enabled collider that the ray enters within distance, leaving out one object's.</summary>
		internal static bool Cast(Vector3 origin, Vector3 direction, float distance, GameObject ignore, out RaycastHit hit)
		{
			hit = default;
			float nearest = distance;
			foreach (Collider c in Colliders().Where(c => c.gameObject != ignore))
			{
				float enter = c.Enter(origin, direction);
				if (enter <= nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		/// <summary>
		/// Moves each non-kinematic body (gravity, drag, velocity), sends OnTriggerEnter or OnCollisionEnter
		/// when its collider starts to overlap another, then the emitters' OnParticleCollision.
		/// </summary>
		static void PhysicsStep(float dt)
		{
			foreach (Rigidbody body in objects.Select(o => o.rigidbody).Where(b => b && !b.isKinematic).ToList())
			{
				body.velocity = (body.velocity + Physics.gravity * dt) * (1 - body.drag * dt);
				body.transform.position = body.transform.position + body.velocity * dt;
				Collider own = body.collider;
				if (!own || !own.enabled)
					continue;
				foreach (Collider other in Colliders().Where(c => c != own))
				{
					if (!own.Overlaps(other))
						body.touching.Remove(other);
					else if (body.touching.Add(other))
					{
						bool trigger = own.isTrigger || other.isTrigger;
						SendToScripts(body.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject });
						SendToScripts(other.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? own : new Collision { gameObject = body.gameObject });
					}
				}
			}
			foreach (ParticleEmitter emitter in objects.Select(o => o.particleEmitter).Where(e => e && e.enabled && e.emit).ToList())
			{
				Vector3 velocity = emitter.localVelocity;
				if (Cast(emitter.transform.position, velocity.normalized, velocity.magnitude, emitter.gameObject, out RaycastHit hit))
					SendToScripts(emitter.gameObject, "OnParticleCollision", hit.collider.gameObject);
			}
		}

		static void Remove(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (Transform child in o.transform.children.ToList())
				Remove(child.gameObject);
		}

		static void Load()
		{
			foreach (GameObject o in objects.ToList())
				Remove(o);
			coroutines.Clear();
			Application.loadedLevel = Application.pendingLevel;
			Application.pendingLevel = -1;
			Application.levels[Application.loadedLevel].build();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }

		/// <summary>Scaled seconds since the process started.</summary>
		public static float time => (float)Engine.now;
	}

	/// <summary>The host sets the player's input before a frame; keys pressed count for that frame.</summary>
	public static class Input
	{
		public static readonly bool[] mouseHeld = new bool[3];
		internal static readonly bool[] mouseHeldBefore = new bool[3];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		public static bool GetMouseButton(int button) => mouseHeld[button];
		public static bool GetMouseButtonDown(int button) => mouseHeld[button] && !mouseHeldBefore[button];
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Screen
	{
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 800;
	}

	/// <summary>Ints by key, kept for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();

		public static void Save()
		{
			// Nothing to write: the prefs live as long as the process.
		}
	}

	public static class Application
	{
		/// <summary>The scenes, by index: each a name and the code that builds it.</summary>
		public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static int pendingLevel = -1;

		public static int loadedLevel { get; internal set; }

		/// <summary>The last URL asked for; there is no store here to open it.</summary>
		public static string openedURL;

		/// <summary>At the end of the frame, every object goes and the scene is built.</summary>
		public static void LoadLevel(int index) => pendingLevel = index;

		public static void LoadLevel(string name)
		{
			int index = levels.FindIndex(l => string.Equals(l.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				Console.WriteLine($"Level '{name}' is not in the scene list");
			else
				LoadLevel(index);
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Engine.Cast(ray.origin, ray.direction, distance, null, out hitInfo);
	}
}
