using UnityEngine;

/// <summary>
/// Base for components that stand alone in a scene. Instance is the object of type T in the
/// scene, found again once the previous one has been destroyed, and null when there is none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
