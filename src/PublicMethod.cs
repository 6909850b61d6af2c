using UnityEngine;
using System.Text;

/// <summary>
/// Helpers shared by every scene.
/// </summary>
public static class PublicMethod
{
	public static string StringBuild(params object[] values)
	{
		StringBuilder sb = new StringBuilder();
		foreach (object value in values)
		{
			sb.Append(value);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Instantiates the prefab under the prefab's own name, without "(Clone)".
	/// </summary>
	public static GameObject PrefabMake(GameObject prefab)
	{
		GameObject obj = (GameObject)Object.Instantiate(prefab);
		obj.name = prefab.name;
		return obj;
	}
}
