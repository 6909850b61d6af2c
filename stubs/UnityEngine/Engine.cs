// Stand-in for Unity's engine (UnityEngine): the player loop that Unity itself runs. The host
// registers scene builders, loads a scene and runs frames; everything is deterministic but
// Random and the network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The time one frame advances.</summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static int building;
		internal static double time, levelTime;
		internal static int frame;
		internal static string loadedLevel = string.Empty;

		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static readonly Dictionary<Collider2D, HashSet<Collider2D>> overlaps = new Dictionary<Collider2D, HashSet<Collider2D>>();
		private static string pendingLevel;
		private static GameObject hovered, pressed;

		/// <summary>Every line written through Debug, in order.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>The errors among them, exceptions from scripts included.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Forgets every object, coroutine, preference and log line, as a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				DestroyNow(go);
			}
			behaviours.Clear();
			coroutines.Clear();
			destroys.Clear();
			overlaps.Clear();
			Log.Clear();
			Errors.Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			building = 0;
			time = levelTime = 0;
			loadedLevel = string.Empty;
			pendingLevel = null;
			hovered = pressed = null;
		}

		/// <summary>Builds a scene at once, as the first scene of a run is loaded.</summary>
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			LoadPending();
		}

		internal static void RequestLevel(string name)
		{
			pendingLevel = name;
		}

		/// <summary>
		/// Makes an object that stands outside the scene, as a prefab asset does: no lifecycle, not
		/// found, kept across loads, cloned by Instantiate.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.prefab = true;
			objects.Remove(go);
			return go;
		}

		public static void Frame()
		{
			// Each frame advances a fixed FrameTime of 0.02 s whatever real time passes, unlike
			// Unity, whose frame time follows the clock.
			time += FrameTime;
			levelTime += FrameTime;
			frame++;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.awoken && !b.started && Runs(b))
				{
					b.started = true;
					object result = Call(b, "Start");
					if (result is System.Collections.IEnumerator)
					{
						b.StartCoroutine((System.Collections.IEnumerator)result);
					}
				}
			}
			MouseMessages();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && Runs(b))
				{
					Call(b, "Update");
				}
			}
			// Triggers are checked after Update here, while Unity runs physics triggers and
			// OnMouse events before Update; this loop also never calls FixedUpdate or LateUpdate,
			// which Unity does.
			TriggerMessages();
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
				}
				if (c.startFrame != frame)
				{
					c.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var d in destroys.Where(d => d.Value <= time + 1e-6).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			LoadPending();
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool pause)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					Message(go, "OnApplicationPause", pause);
				}
			}
		}

		/// <summary>Runs frames until the given time has passed.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			{
				Frame();
			}
		}

		private static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static void LoadPending()
		{
			if (pendingLevel == null)
			{
				return;
			}
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError(string.Format("Level '{0}' couldn't be loaded because it has not been added to the build settings.", name));
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keep)
				{
					DestroyNow(go);
				}
			}
			destroys.RemoveAll(d => d.Key.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			hovered = pressed = null;
			loadedLevel = name;
			levelTime = 0;
			building++;
			try
			{
				build();
			}
			finally
			{
				building--;
			}
			AwakePending();
		}

		internal static void AwakePending()
		{
			if (building > 0)
			{
				return;
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		private static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			var go = o as GameObject;
			if (go == null)
			{
				o.destroyed = true;
				var c = (Component)o;
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
				return;
			}
			go.transform.parent = null;
			foreach (Transform t in go.transform.children.ToArray())
			{
				DestroyNow(t.gameObject);
			}
			// Destroyed components and objects get no OnDisable or OnDestroy call, unlike Unity.
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				behaviours.Remove(c as MonoBehaviour);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>The front (smallest z) enabled collider of an active object that holds the point.</summary>
		internal static T Front<T>(Vector2 point, Func<T, bool> where = null) where T : Component
		{
			T front = null;
			foreach (GameObject go in objects)
			{
				var c = go.GetComponent<T>();
				if (c != null && ((Behaviour)(Component)c).enabled && go.activeInHierarchy && Holds(c, point) && (where == null || where(c))
					&& (front == null || go.transform.position.z < front.transform.position.z))
				{
					front = c;
				}
			}
			return front;
		}

		internal static bool Holds(Component c, Vector2 point)
		{
			Vector2 size = c is Collider2D ? ((Collider2D)c).size : (Vector2)((Collider)c).size;
			Vector3 center = c.transform.position;
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
		}

		private static void MouseMessages()
		{
			Vector2 point = Input.mousePosition;
			// The mouse position is matched against world positions directly, with no camera, and
			// colliders count by their size alone, not scaled by the transform; Unity casts a ray
			// from the camera through the screen point.
			Component front = (Component)Front<Collider2D>(point) ?? Front<Collider>(point);
			GameObject now = front == null ? null : front.gameObject;
			if (now != hovered)
			{
				Message(hovered, "OnMouseExit");
				Message(now, "OnMouseEnter");
				hovered = now;
			}
			if (Input.GetMouseButtonDown(0))
			{
				pressed = now;
				Message(pressed, "OnMouseDown");
			}
			else if (Input.GetMouseButton(0))
			{
				Message(pressed, "OnMouseDrag");
			}
			if (Input.GetMouseButtonUp(0))
			{
				Message(pressed, "OnMouseUp");
				pressed = null;
			}
		}

		private static void TriggerMessages()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (FindMethod(b.GetType(), "OnTriggerEnter2D", 1) == null && FindMethod(b.GetType(), "OnTriggerExit2D", 1) == null)
				{
					continue;
				}
				Collider2D own = b.collider2D;
				if (own == null)
				{
					continue;
				}
				HashSet<Collider2D> before;
				if (!overlaps.TryGetValue(own, out before))
				{
					before = overlaps[own] = new HashSet<Collider2D>();
				}
				var now = new HashSet<Collider2D>();
				if (own.enabled && own.gameObject.activeInHierarchy)
				{
					foreach (GameObject go in objects)
					{
						Collider2D other = go.GetComponent<Collider2D>();
						// Any two enabled 2D colliders whose boxes overlap raise trigger messages
						// here, with no Rigidbody2D or isTrigger needed, unlike Unity, which needs
						// a Rigidbody2D on one of them and a collider set as a trigger.
						if (other != null && other != own && other.enabled && go.activeInHierarchy && Overlap(own, other))
						{
							now.Add(other);
						}
					}
				}
				foreach (Collider2D other in now.Except(before).ToList())
				{
					Message(b.gameObject, "OnTriggerEnter2D", other);
				}
				foreach (Collider2D other in before.Except(now).ToList())
				{
					Message(b.gameObject, "OnTriggerExit2D", other);
				}
				overlaps[own] = now;
			}
		}

		private static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
		}

		/// <summary>An engine message: sent to the object's enabled behaviours that have it, quietly.</summary>
		private static void Message(GameObject go, string name, object arg = null)
		{
			if (go == null)
			{
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
				if (m != null && !b.destroyed && b.enabled)
				{
					Invoke(b, m, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
				}
			}
		}

		private static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			return m == null ? null : Invoke(b, m, new object[0]);
		}

		/// <summary>
		/// The method of that name on the most derived class, private ones included, taking argc
		/// arguments, or none when argc is 1 and no such method exists.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (int n = argc; n >= 0 && found == null; n--)
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == n);
				}
			}
			return methods[key] = found;
		}

		/// <summary>Runs script code; what it throws is logged and the frame goes on, as in Unity.</summary>
		internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
