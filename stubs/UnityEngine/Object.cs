// Stand-in for Unity's engine (UnityEngine): the base of every engine object. Destroyed objects
// compare equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>Adding a component adds the named component first, when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool anull = (object)a == null || a.destroyed;
			bool bnull = (object)b == null || b.destroyed;
			if (anull || bnull)
			{
				return anull && bnull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Destroys the object at the end of the frame, or t seconds from now.</summary>
		public static void Destroy(Object o, float t = 0f)
		{
			if (o != null)
			{
				Engine.destroys.Add(new KeyValuePair<Object, double>(o, Engine.time + t));
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			// Here the root of a child's hierarchy is marked to be kept, while Unity keeps only
			// root objects and warns when given a child.
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.activeInHierarchy)
				{
					Component c = go.GetComponent(type);
					if (c != null)
					{
						return c;
					}
				}
			}
			return null;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		/// <summary>
		/// Clones a GameObject with its children and its components' field values; references into
		/// the original hierarchy point into the clone. Awake runs once all is copied.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned in this stub, and a component throws an invalid
			// cast. Unity clones the component's object and returns the copy of that component.
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			Engine.building++;
			GameObject clone = Clone(source, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is MonoBehaviour)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			clone.name = source.name + "(Clone)";
			Engine.building--;
			Engine.AwakePending();
			if (source.blank)
			{
				Destroy(clone);
			}
			return clone;
		}

		private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.ToArray())
			{
				if (!(c is Transform))
				{
					Component copy = go.GetComponent(c.GetType()) ?? go.AddComponent(c.GetType());
					map[c] = copy;
					if (!(c is MonoBehaviour))
					{
						CopyFields(c, copy, map);
					}
				}
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				Clone(child.gameObject, go.transform, map);
			}
			return go;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				// Every instance field is copied here, including private ones without
				// SerializeField. Unity copies only serialized fields and leaves the others at
				// their defaults.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Array array && !(value is string))
					{
						var copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							copy.SetValue(Remap(copy.GetValue(i), map), i);
						}
						value = copy;
					}
					f.SetValue(to, Remap(value, map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object found;
			return value is Object o && map.TryGetValue(o, out found) ? found : value;
		}
	}
}
