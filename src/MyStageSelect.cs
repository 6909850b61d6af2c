/*
 * Sets up one stage button from saved progress. It unlocks the button and hides its lock when the
 * stage is at most one past the highest cleared stage. It also shows a clear mark for any stage
 * saved as cleared.
 */
using UnityEngine;

public class MyStageSelect : MonoBehaviour {
	
	private int StageNo;
	private UISprite Stage;
	private Color White = new Color(1, 1, 1, 1);
	
	private void Awake () {
		// The object name must be a two-character prefix followed by the stage number; a name like
		// st12 gives 12.
		StageNo = int.Parse(gameObject.name.Substring(2));
		Stage = gameObject.GetComponent<UISprite>();
		int ClearNo = PlayerPrefs.GetInt("ClearStageNo", 0);
		if(ClearNo == 0)
		{
			return;
		}
		else
		{
			// With ClearNo 3, stages 1 through 4 are unlocked.
			if (ClearNo + 1 >= StageNo) 
			{
				Stage.collider2D.enabled = true;
				gameObject.transform.FindChild("Rock").GetComponent<UISprite>().enabled = false;
			}
			
			string Sstr = PlayerPrefs.GetString("ClearStage_"+StageNo, string.Empty);
			//紐づく文字列がclearならクリアボード
			if(Sstr == "clear")
			{
				gameObject.transform.FindChild("Clear").GetComponent<UISprite>().enabled = true;
			}
		}
	}
}
