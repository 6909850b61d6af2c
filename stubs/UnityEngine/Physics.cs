// Stand-in for Unity's engine (UnityEngine): box colliders, picking and cameras. A camera maps
// screen points to world points one to one.
using System;

namespace UnityEngine
{
	/// <summary>A box of the given size around its object's world position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = Vector2.one;

		public bool OverlapPoint(Vector2 point)
		{
			return Engine.Holds(this, point);
		}
	}

	public class Collider : Behaviour
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Engine.Front<Collider2D>(point);
		}

		/// <summary>The front collider holding the origin whose layer is in the mask.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return new RaycastHit2D { collider = Engine.Front<Collider2D>(origin, c => (layerMask & (1 << c.gameObject.layer)) != 0) };
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { collider = Engine.Front<Collider>(ray.origin) };
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0f, 0f, 1f)); }
	}
}
