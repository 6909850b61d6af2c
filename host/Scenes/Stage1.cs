// Stage 1: the opening over the first room, and the key under the bench cushion.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage1
	{
		[Scene("st1")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St1>(true);
			GameObject key = StageFrame.Gimmick("Item0", f.GimmicGroup.transform.FindChild("Bench").gameObject);
			SpriteRenderer item = key.Add<SpriteRenderer>();
			item.enabled = false;
			key.collider2D.enabled = false;

			// The opening: its label's clip ends with Opening.AnimationEnd, its animation event; the
			// skip button ends it at once.
			GameObject opening = Obj("Opening", null, 0f, 2000f);
			GameObject labelAt = Obj("OpeningLabel", opening);
			labelAt.Add<Opening>().Set("GameManager", f.Gm);
			Animation label = labelAt.Add<Animation>();
			label.clip = new AnimationClip { length = 6f, eventName = "AnimationEnd" };
			StageFrame.Button("OpeningGoEnd", opening).Calls(f.GameManager, "OpeningGoEnd");
			GameObject openingCollider = Obj("OpeningCollider", null, 0f, 0f, -7f).Tappable(40f, 40f);
			f.Gm.Set("Item", item).Set("Opening", opening).Set("OpeningCollider", openingCollider)
				.Set("Info", f.Info).Set("Toolbar", f.Toolbar).Set("Label", label);
		}
	}
}
