// Stand-in for Unity's engine (UnityEngine): scene objects, their components and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool prefab;
		/// <summary>A placeholder for missing art: it has nothing to show, so its clones end with their frame.</summary>
		internal bool blank;
		private bool active = true;
		private string objname;

		/// <summary>
		/// Any string is accepted as a tag, while Unity throws for a tag that is not defined in its
		/// tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			objname = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public override string name { get { return objname; } set { objname = value; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf
		{
			get { return active; }
			internal set { active = value; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.active || t.gameObject.destroyed)
					{
						return false;
					}
				}
				return !prefab;
			}
		}

		/// <summary>Activating an object runs Awake on the components that have not had it.</summary>
		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent here, unlike Unity.
			active = value;
			if (value)
			{
				Engine.AwakePending();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.type) == null)
				{
					AddComponent(require.type);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && !prefab)
			{
				Engine.behaviours.Add((MonoBehaviour)c);
				Engine.AwakePending();
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method, private ones included, on every MonoBehaviour of this object; a
		/// string argument is converted to the method's parameter type, and one that can't be is
		/// logged as an error. A coroutine is started.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Engine.FindMethod(b.GetType(), methodName, value == null ? 0 : 1);
				if (m == null || b.destroyed)
				{
					continue;
				}
				received = true;
				object[] args = new object[m.GetParameters().Length];
				if (args.Length == 1)
				{
					Type pt = m.GetParameters()[0].ParameterType;
					try
					{
						args[0] = value is string && pt != typeof(string) && pt != typeof(object)
							? Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture) : value;
					}
					catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
					{
						Debug.LogError(string.Format("Failed to call function {0} of class {1}: wrong parameter type", methodName, b.GetType().Name));
						continue;
					}
				}
				object result = Engine.Invoke(b, m, args);
				if (result is System.Collections.IEnumerator)
				{
					b.StartCoroutine((System.Collections.IEnumerator)result);
				}
			}
			if (!received)
			{
				Debug.LogError(string.Format("SendMessage {0} has no receiver! ({1})", methodName, name));
			}
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here; Unity's Find also takes a path through the
			// hierarchy such as "Parent/Child".
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just gives null here, where Unity throws.
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}
}
