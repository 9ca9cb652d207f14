// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts and
// the example host call, doing their work in plain C#. The host registers scenes and prefabs with
// Engine and runs frames of Engine.Step seconds; there is no renderer, sound or navigation mesh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1 / 30f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> (StringComparer.OrdinalIgnoreCase);
		public static string Scene;
		internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject> ();
		internal static readonly List<GameObject> Roots = new List<GameObject> ();
		internal static readonly List<GameObject> Dying = new List<GameObject> ();
		internal static string Next;
		static List<Component> waking;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Keeps a prefab out of the scene, for Resources.Load(path).</summary>
		public static GameObject Prefab(string path, GameObject prefab)
		{
			Roots.Remove (prefab);
			return Prefabs [path] = prefab;
		}

		/// <summary>Replaces the scene; the new scene's components wake once it is built.</summary>
		public static void Load(string name)
		{
			Next = null;
			if (!Scenes.TryGetValue (name, out Action build)) {
				Debug.LogError ("Level '" + name + "' is not in the build settings");
				return;
			}
			Roots.ForEach (g => g.destroyed = true);
			Roots.Clear ();
			Dying.Clear ();
			Scene = Scenes.Keys.First (k => k.Equals (name, StringComparison.OrdinalIgnoreCase));
			waking = new List<Component> ();
			build ();
			List<Component> woken = waking;
			waking = null;
			woken.ForEach (c => Call (c, "Awake"));
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / Step); i++)
				Frame ();
		}

		public static void Frame()
		{
			System.Threading.Interlocked.Exchange (ref Advertisements.Advertisement.closing, null)?.Invoke ();
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> live = Objects ().SelectMany (g => g.components).OfType<Behaviour> ().ToList ();
			foreach (Behaviour b in live.Where (b => b.enabled && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (Behaviour b in live.Where (b => b.enabled && b.started))
				Call (b, "Update");
			foreach (MonoBehaviour m in live.OfType<MonoBehaviour> ())
				foreach (Routine r in m.routines.ToList ())
					if ((r.wait -= Time.deltaTime) <= 0 && m)
						m.Advance (r);
			foreach (GameObject g in Dying) {
				g.destroyed = true;
				if (g.transform.parent)
					g.transform.parent.children.Remove (g.transform);
				Roots.Remove (g);
			}
			Dying.Clear ();
			if (Next != null)
				Load (Next);
		}

		/// <summary>The active objects of the scene, parents before their children.</summary>
		public static List<GameObject> Objects() => Roots.SelectMany (Tree).ToList ();

		internal static IEnumerable<GameObject> Tree(GameObject g) =>
			g.activeSelf ? g.transform.children.ToList ().SelectMany (t => Tree (t.gameObject)).Prepend (g) : Enumerable.Empty<GameObject> ();

		internal static void Wake(Component c)
		{
			Transform t = c.transform;
			while (t.parent)
				t = t.parent;
			if (waking != null)
				waking.Add (c);
			else if (Roots.Contains (t.gameObject))
				Call (c, "Awake");
		}

		/// <summary>Calls a method of that name with 0 or 1 parameter; a coroutine is started.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			if (!methods.TryGetValue ((c.GetType (), name), out MethodInfo m))
				methods [(c.GetType (), name)] = m = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
			if (m == null)
				return false;
			ParameterInfo[] p = m.GetParameters ();
			if (p.Length == 1 && arg != null && !p [0].ParameterType.IsInstanceOfType (arg))
				arg = Convert.ChangeType (arg, p [0].ParameterType);
			object result = m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { arg }, null);
			if (result is IEnumerator routine)
				((MonoBehaviour)c).StartCoroutine (routine);
			return true;
		}

		internal static void Send(GameObject g, string name, object arg, SendMessageOptions options, bool down)
		{
			if (!g.activeInHierarchy)
				return;
			bool received = false;
			foreach (GameObject o in down ? Tree (g).ToList () : new List<GameObject> { g })
				foreach (Component c in o.components.ToList ())
					received |= Call (c, name, arg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + name + " has no receiver!");
		}

		internal static GameObject Copy(GameObject original, Transform parent, List<Component> woken)
		{
			GameObject g = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			g.SetActive (original.activeSelf);
			g.transform.position = original.transform.position;
			g.transform.rotation = original.transform.rotation;
			if (parent)
				g.transform.parent = parent;
			foreach (Component c in original.components) {
				Component clone = c.Clone (g);
				g.components.Add (clone);
				woken.Add (clone);
			}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, g.transform, woken);
			return g;
		}
	}

	class Routine
	{
		public IEnumerator steps;
		public float wait;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

		/// <summary>Clones a prefab with its components and children as "NAME(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			List<Component> woken = new List<Component> ();
			GameObject g = Engine.Copy ((GameObject)original, null, woken);
			g.name += "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			woken.ForEach (c => Engine.Call (c, "Awake"));
			return g;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.Dying.Add ((GameObject)obj);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Roots.Add (this);
		}

		public static GameObject Find(string name) => Engine.Objects ().FirstOrDefault (g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects ().FirstOrDefault (g => g.tag == tag);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T> ().FirstOrDefault ();
		public T GetComponentInChildren<T>() => Engine.Tree (this).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			Engine.Wake (c);
			return c;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Send (this, methodName, value, options, false);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Send (this, methodName, value, options, true);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Engine.Send (this, methodName, null, options, true);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T> ();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage (methodName, value, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage (methodName, value, options);

		internal Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			if (c is Behaviour b)
				b.started = false;
			if (c is MonoBehaviour m)
				m.routines = new List<Routine> ();
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Routine> routines = new List<Routine> ();

		/// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => Advance (new Routine { steps = routine });

		internal void Advance(Routine r)
		{
			routines.Remove (r);
			if (r.steps.MoveNext ()) {
				r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
				routines.Add (r);
			}
		}

		public void Invoke(string methodName, float time) => StartCoroutine (Later (methodName, time));

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Call (this, methodName);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public readonly List<Transform> children = new List<Transform> ();
		Transform _parent;

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		public Transform parent {
			get => _parent;
			set {
				_parent = value;
				value.children.Add (this);
				Engine.Roots.Remove (gameObject);
			}
		}
	}

	public class RectTransform : Component
	{
		public Vector3 localScale = Vector3.one;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;

		/// <summary>Loads the scene at the end of the frame; names match whatever their case.</summary>
		public static void LoadLevel(string name) => Engine.Next = name;
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.Prefabs.TryGetValue (path, out GameObject g) ? g : null;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static int width = 800;
		public static int height = 480;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public Vector3 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host for one frame.</summary>
	public static class Input
	{
		public static bool mouseButtonDown;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
		public static Touch GetTouch(int index) => touches [index];
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine (message);
		public static void LogError(object message) => Console.WriteLine (message);
		public static void DrawLine(Vector3 start, Vector3 end) => DrawLine (start, end, Color.white);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) => Console.WriteLine ("DrawLine " + start + " " + end + " " + color);
	}

	/// <summary>There is no renderer: gizmos draw nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color cyan => new Color (0, 1, 1);
		public static Color white => new Color (1, 1, 1);
		public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
	}

	public static class Mathf
	{
		public static bool Approximately(float a, float b) => Math.Abs (b - a) < 1E-05f;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range(int min, int max) => max <= min ? min : random.Next (min, max);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (Dot (this, this));
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Angle(Vector3 from, Vector3 to) => (float)(Math.Acos (Math.Clamp (Dot (from.normalized, to.normalized), -1, 1)) * 180 / Math.PI);
		public override string ToString() => string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion AngleAxis(float angle, Vector3 axis) =>
			new Quaternion { q = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (new N.Vector3 (axis.x, axis.y, axis.z)), angle * (float)Math.PI / 180) };
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

		public static Vector3 operator *(Quaternion rotation, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), rotation.q);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Transform transform;
	}

	/// <summary>An axis-aligned box about the object's position.</summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Where a ray from outside enters the box, at t along the unit direction (a zero
		/// component divides to an infinity, inside the slab or out).</summary>
		internal bool Enter(Vector3 origin, Vector3 direction, out float t, out Vector3 normal)
		{
			Vector3 low = transform.position + center - size / 2, high = low + size;
			float far = float.PositiveInfinity;
			int axis = 0;
			t = float.NegativeInfinity;
			for (int i = 0; i < 3; i++) {
				float a = (low [i] - origin [i]) / direction [i], b = (high [i] - origin [i]) / direction [i];
				if (Math.Min (a, b) > t) {
					t = Math.Min (a, b);
					axis = i;
				}
				far = Math.Min (far, Math.Max (a, b));
			}
			normal = new Vector3 (axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0) * -Math.Sign (direction [axis]);
			return t >= 0 && t <= far;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest collider of an active object that the ray enters within range and the
		/// layer mask. A miss leaves the hit empty, with distance 0.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit ();
			direction = direction.normalized;
			foreach (BoxCollider c in Engine.Objects ().SelectMany (g => g.components.OfType<BoxCollider> ()))
				if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Enter (origin, direction, out float t, out Vector3 normal)
					&& t <= maxDistance && (!hitInfo.transform || t < hitInfo.distance))
					hitInfo = new RaycastHit { point = origin + direction * t, normal = normal, distance = t, transform = c.transform };
			return hitInfo.transform;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast (ray.origin, ray.direction, out hitInfo, maxDistance);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();

		/// <summary>A perspective ray from the camera through a screen point, (0, 0) at the bottom left.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan (fieldOfView * Math.PI / 360), w = h * Screen.width / Screen.height;
			Vector3 right = transform.rotation * Vector3.right;
			return new Ray (transform.position, transform.forward + right * ((position.x / Screen.width * 2 - 1) * w) + transform.up * ((position.y / Screen.height * 2 - 1) * h));
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log (gameObject.name + " plays " + clip.name);
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) => playing == name;
	}

	public class Animator : Behaviour { }

	/// <summary>Walks its object straight toward the destination; there is no navigation mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3? destination;
		bool stopped;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		void Update()
		{
			if (destination is Vector3 to && !stopped && Vector3.Distance (to, transform.position) > stoppingDistance) {
				Vector3 way = to - transform.position;
				transform.position += way.normalized * Math.Min (speed * Time.deltaTime, way.magnitude);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour { }

	public class Slider : Behaviour
	{
		public float value;
	}
}
