using UnityEngine;

/// <summary>
/// Base for objects that move their own transform; it is cached in Awake.
/// </summary>
public class BaseObject : MonoBehaviour
{
	private Transform cachetransform;

	protected virtual void Awake()
	{
		cachetransform = transform;
	}

	public Vector3 LocalScale
	{
		get { return cachetransform.localScale; }
		set { cachetransform.localScale = value; }
	}
}
