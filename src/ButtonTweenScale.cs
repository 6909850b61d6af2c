/*
 * Plays a short press effect: the local scale grows toward pressed and then returns to the
 * starting scale, over interval seconds in total.
 */
using UnityEngine;
using System.Collections;

public class ButtonTweenScale : BaseObject
{
	private Vector2 initscale;
	[SerializeField]
	private Vector2 pressed = Vector2.one * 1.03f;

	private bool isinit;

	[SerializeField]
	private float interval = 0.1f;

	private bool tweenstart;

	protected override void Awake()
	{
		Init ();
	}

	private void Init()
	{
		// This guard makes sure base.Awake runs and the starting scale is captured only once,
		// whether Awake or StarUp comes first.
		if (isinit) {
			return;	
		}
		base.Awake ();
		initscale = LocalScale;
		isinit = true;
	}



	public void StarUp()
	{
		// A press that arrives while a tween is running is ignored until tweenstart is cleared at
		// the end.
		if (tweenstart) {
			return;	
		}
		Init ();
		tweenstart = true;
		StartCoroutine (ITween());
	}

	private IEnumerator ITween()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		// Each half of the tween takes interval/2; with the default 0.1 that is 0.05 seconds
		// growing and 0.05 seconds shrinking.
		float half = interval / 2;
		while(diff <= half)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			Vector2 scale = Vector2.Lerp(initscale, pressed, diff/half);
			LocalScale = scale;
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= half)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			Vector2 scale = Vector2.Lerp(pressed, initscale, diff/half);
			LocalScale = scale;
			yield return null;
		}

		tweenstart = false;
	}
}
