/*
 * Runs the title screen. It sets the hash used for server calls at Awake, shows the bottom banner,
 * then fades the black cover out over a quarter second. After the fade it shows the package
 * display if that display allows it. The buttons fade to black and load either the first stage or
 * the stage select scene.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {
	
	private bool ScreenFlg;
	[SerializeField]
	private UISprite FeadOutBG;

	[SerializeField]
	private ActPackage actpackage;
	InstallCheckPlugin ic;
	private string url;
	
	void Awake(){
		ActTransmission.DataTransmission.SetHash();
	}
	
	// Use this for initialization
	IEnumerator Start () {
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		yield return StartCoroutine(FeadOut());
		// The package display is only checked after the opening fade has finished.
		if(actpackage.EnableDisplay()){
			actpackage.Display();
		}
	}
	
	public void AnswerCheck()
	{
	}
	
	public void GoStage()
	{
		AudioController.Play("ボタン");
		StartCoroutine(FeadIn("st1"));
	}
	
	public void GoStageSelect()
	{
		AudioController.Play("ボタン");
		StartCoroutine(FeadIn("StageSelect"));
	}
	
	IEnumerator FeadIn(string SeceneName)
	{
		// The first call sets ScreenFlg; any later call ends at once, so only one scene load
		// starts.
		if(ScreenFlg) yield break;
		ScreenFlg = true;
		FeadOutBG.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 1f;
        while(dif <= interbal)
		{
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha  = Mathf.Lerp( 0f,1f,dif/interbal);
			FeadOutBG.SetColor(alpha);
            yield return null;
        }
		Application.LoadLevel(SeceneName);
	}
	
	IEnumerator FeadOut()
	{
		float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.25f;
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1f, 0f, dif / interbal);
			FeadOutBG.SetColor(alpha);
            yield return null;
        }
		// Once fully transparent the cover is hidden; FeadIn shows it again before fading to
		// black.
		FeadOutBG.SetActive(false);
		yield return null;
	}
}
