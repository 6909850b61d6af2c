// The boot scene (LoadXml) and Title.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class BootScenes
	{
		[Scene("Load")]
		public static void Load()
		{
			GameObject prefab = Engine.Prefab("AdManager");
			prefab.Add<AdManager>();
			Obj("LoadXml").Add<LoadXml>().Set("admanager_prefab", prefab);
			GameObject fade = Obj("FadeManager");
			UISprite bg = Black("FeadBG", fade, 0f);
			bg.gameObject.SetActive(false);
			fade.Add<FadeManager>().Set("FeadBG", bg);
		}

		[Scene("Title")]
		public static void Title()
		{
			GameObject title = Obj("Title");
			UISprite bg = Black("FeadOutBG", title, 1f);
			ActPackage act = title.Add<ActPackage>();
			title.Add<Title>().Set("FeadOutBG", bg).Set("actpackage", act);
		}
	}
}
