// Every scene the game loads, by name.
using UnityEngine;

namespace Host.Scenes
{
	public static class SceneList
	{
		public static void Register()
		{
			Engine.RegisterScene("Load", BootScenes.Load);
			Engine.RegisterScene("Title", BootScenes.Title);
			Engine.RegisterScene("st1", Stage1.Build);
		}
	}
}
