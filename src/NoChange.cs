/*
 * When the loaded scene's name starts with "st", shows the stage number from that name using digit
 * sprites: one digit below 10, two digits otherwise.
 */
using UnityEngine;

public class NoChange : MonoBehaviour {
	
	[SerializeField]
	private UISprite[] Nums;
	
	private int NowStage;
	
	private void Start () {
		if(Application.loadedLevelName.Substring(0, 2) == "st")
		{
			NowStage = int.Parse(Application.loadedLevelName.Substring(2));
			if(NowStage < 10)
			{
				Nums[0].spriteName = NowStage.ToString();
				Nums[1].gameObject.SetActive(false);
			}
			else
			{
				// Stage 12 sets the sprites "1" and "2"; a stage of 100 or more keeps only its
				// last two digits.
				Nums[0].spriteName = ((NowStage / 10) % 10).ToString();
				Nums[1].spriteName = ((NowStage / 1) % 10).ToString();
			}
		}
	}
}
