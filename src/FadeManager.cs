using UnityEngine;
using System.Collections;

/// <summary>
/// Scene changes from the boot scene: darkens the screen, then loads the next scene.
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
	[SerializeField]
	private UISprite FeadBG;

	public IEnumerator Darkly(string SeceneName)
	{
		FeadBG.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;
		while (dif <= interbal)
		{
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, dif / interbal);
			FeadBG.SetColor(alpha);
			yield return null;
		}
		Application.LoadLevel(SeceneName);
	}
}
