// Stand-in for Unity's engine (UnityEngine): components, transforms and script behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Position, rotation and scale in a hierarchy. The world position is the parent's world
	/// position plus localPosition; rotation is kept as Euler angles.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Vector3 position
		{
			// The world position adds localPosition to the parent's world position as it stands,
			// so the parent's rotation and scale play no part, unlike Unity, which applies both: a
			// child at (1, 0, 0) under a parent at (5, 0, 0) turned 90° about z is at (6, 0, 0)
			// here but near (5, 1, 0) in Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			return StartCoroutine((IEnumerator)Engine.Invoke(this, m, value == null ? new object[0] : new[] { value }), methodName);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = this, routine = routine, methodName = methodName, startFrame = Engine.frame };
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
				c.done = true;
				return c;
			}
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.coroutines.Where(c => c.owner == this && c.routine == routine).ToList().ForEach(c => c.done = true);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName).ToList().ForEach(c => c.done = true);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// A running coroutine. It runs to its first yield when started, then once a frame: null or
	/// any value waits a frame, WaitForSeconds its time, a Coroutine its end.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int startFrame;
		private double resumeAt;
		private Coroutine waitingFor;

		internal void Step()
		{
			while (!done)
			{
				if (Engine.time + 1e-6 < resumeAt || (waitingFor != null && !waitingFor.done))
				{
					return;
				}
				waitingFor = null;
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (!more)
				{
					done = true;
					return;
				}
				object current = routine.Current;
				if (current is WaitForSeconds)
				{
					resumeAt = Engine.time + ((WaitForSeconds)current).seconds;
					return;
				}
				if (current is Coroutine)
				{
					waitingFor = (Coroutine)current;
					continue;
				}
				return;
			}
		}
	}
}
