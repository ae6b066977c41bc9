// Stand-in for the Unity engine: objects, components and their state. Nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Destroy on a component marks its whole game object and that object's children here,
		/// unlike Unity, which removes only that component.
		/// </summary>
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive => !destroyed;

		/// <summary>A destroyed or missing object tests false.</summary>
		public static implicit operator bool(Object o) => o is not null && o.alive;

		/// <summary>Takes the object, and a game object's children, out of the scene at the end of the frame.</summary>
		public static void Destroy(Object o) => Engine.toDestroy.Add(o is Component c ? c.gameObject : (GameObject)o);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public T AddComponent<T>() where T : Component, new()
		{
			// This only creates and lists the component. Unlike Unity, it calls no Awake or
			// OnEnable; a script first runs when the next Engine.Frame sends Start.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>This object's components of the type, then its children's, depth first.</summary>
		public Component[] GetComponentsInChildren(Type type) =>
			components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool alive => gameObject.alive;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine up to its first yield now, and the rest from the frames after.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine, owner = this };
			coroutine.Step();
			if (!coroutine.done)
				Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
	}

	/// <summary>
	/// World position = parent's position + parent's lossyScale times localPosition, per axis. Rotation is
	/// kept as Euler angles of the object's own; parents' rotation is ignored.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 euler;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 offset = value - parent.position, scale = parent.lossyScale;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		/// <summary>Reads back in [0, 360).</summary>
		public Vector3 localEulerAngles
		{
			get => euler;
			set => euler = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z));
		}

		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

		public Quaternion rotation { get => new Quaternion { eulerAngles = euler }; set => localEulerAngles = value.eulerAngles; }

		/// <summary>
		/// relativeTo is ignored, so the move is always along world axes. In Unity, Space.Self
		/// moves along the object's own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;

		/// <summary>Points the z axis at the target: x = -asin(dir.y), y = atan2(dir.x, dir.z).</summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			// worldUp is ignored and the roll is always 0, unlike Unity, which uses worldUp to set
			// the roll.
			Vector3 dir = (worldPosition - position).normalized;
			localEulerAngles = new Vector3((float)(-Math.Asin(dir.y) * 180 / Math.PI), (float)(Math.Atan2(dir.x, dir.z) * 180 / Math.PI), 0);
		}

		static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		static float Degrees(float angle) => (angle % 360 + 360) % 360;
	}

	public class Renderer : Behaviour
	{
		Material shared;

		public Material material { get => shared ??= new Material(); set => shared = value; }
	}

	/// <summary>A box centred on its transform, sized by the absolute lossyScale.</summary>
	public class Collider : Behaviour
	{
		public bool isTrigger;

		internal Vector3 size => new Vector3(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z));

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = (size + other.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		/// <summary>Where the ray enters the box (0 from inside), or infinity if it misses.</summary>
		internal float Enter(Vector3 origin, Vector3 direction)
		{
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] c = { transform.position.x, transform.position.y, transform.position.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (Math.Abs(o[i] - c[i]) > h[i])
						return float.PositiveInfinity;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag;
		public bool isKinematic;
		public CollisionDetectionMode collisionDetectionMode;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();

		/// <summary>A force over one physics step of 0.02 s.</summary>
		public void AddForce(Vector3 force) => velocity = velocity + force / mass * 0.02f;
		/// <summary>
		/// This divides by mass, not by the inertia tensor Unity uses, and PhysicsStep never
		/// applies angularVelocity, so the body does not turn.
		/// </summary>
		public void AddTorque(float x, float y, float z) => angularVelocity = angularVelocity + new Vector3(x, y, z) / mass * 0.02f;
	}

	/// <summary>An orthographic camera; aspect = Screen.width / Screen.height.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Select(o => o.camera).FirstOrDefault(c => c && c.enabled && c.tag == "MainCamera");

		float unitsPerPixel => orthographicSize * 2 / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
			new Vector3((p.x - Screen.width / 2f) * unitsPerPixel, (p.y - Screen.height / 2f) * unitsPerPixel, p.z);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / unitsPerPixel + Screen.width / 2f, d.y / unitsPerPixel + Screen.height / 2f, d.z);
		}

		/// <summary>From the screen point on the camera's plane, along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
		Material shared;

		public Material material { get => shared ??= new Material(); set => shared = value; }
	}

	public struct Particle
	{
		public Vector3 velocity;
		public float size, rotation;
	}

	/// <summary>While emit is on, its water goes along localVelocity, |localVelocity| units a second.</summary>
	public class ParticleEmitter : Behaviour
	{
		public bool emit;
		public Vector3 localVelocity;
		Particle[] live = new Particle[0];

		/// <summary>A copy: changes count once written back.</summary>
		public Particle[] particles { get => (Particle[])live.Clone(); set => live = (Particle[])value.Clone(); }
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public Color color;

		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : default;
		public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal double until;
		internal bool done;

		internal bool ready => wait is WaitForSeconds ? Engine.now >= until : !(wait is Coroutine c) || c.done;

		internal void Step()
		{
			done = !routine.MoveNext();
			wait = done ? null : routine.Current;
			if (wait is WaitForSeconds w)
				until = Engine.now + w.seconds;
		}
	}
}
