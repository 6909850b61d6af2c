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

			GameObject opening = Obj("Opening", null, 0f, 2000f);
			opening.Add<Opening>().Set("GameManager", f.Gm);
			Animation label = Obj("OpeningLabel", opening).Add<Animation>();
			StageFrame.Button("OpeningGoEnd", opening);
			GameObject openingCollider = Obj("OpeningCollider", null, 0f, 0f, -7f).Tappable(40f, 40f);
			f.Gm.Set("Item", item).Set("Opening", opening).Set("OpeningCollider", openingCollider)
				.Set("Info", f.Info).Set("Toolbar", f.Toolbar).Set("Label", label);
		}
	}
}
