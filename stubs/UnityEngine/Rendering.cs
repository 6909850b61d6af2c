// Stand-in for Unity's engine (UnityEngine): renderers and animations. Nothing is drawn; what
// each would show is kept for the host's look.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>
	/// Play records that the clip plays; a clip that the scene gives a length and an event sends
	/// that event to this object once it has played that long, as Unity's animation events do. A
	/// MonoBehaviour here, so that the clip plays as a coroutine and stops with its object.
	/// </summary>
	public class Animation : MonoBehaviour
	{
		public AnimationClip clip;

		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			Debug.Log("Animation plays: " + name);
			if (clip != null)
			{
				StartCoroutine(PlayClip());
			}
			return true;
		}

		private System.Collections.IEnumerator PlayClip()
		{
			yield return new WaitForSeconds(clip.length);
			isPlaying = false;
			gameObject.SendMessage(clip.eventName);
		}
	}

	public class AnimationClip
	{
		public float length;
		public string eventName;
	}
}
