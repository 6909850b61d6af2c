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
	/// Play records that the clip plays; its events are called by whoever plays the part of the
	/// clip.
	/// </summary>
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			Debug.Log("Animation plays: " + name);
			return true;
		}
	}
}
