/*
 * Runs the stage select screen. It fades in from black at start and fades to black before loading
 * the chosen scene. Ad settings are read from PlayerPrefs at Awake: whether ads are on, a
 * percentage chance, and a comma-separated pair of ad modes. The first mode is used when the app
 * resumes and the second after the opening fade.
 */
using UnityEngine;
using System.Collections;

public class StageSelect : MonoBehaviour {
	
	private bool ScreenFlg;
	[SerializeField]
	private GameObject Fead;
	[SerializeField]
	private UISprite FeadOutBG;
	[SerializeField]
	private UIAnchor Toolbar_B;
	
	// インタースティシャル広告のモード
	private int interstitialselectrate;
	private string adenable = string.Empty;
	private string interstitialmode_ = string.Empty;
	private string interstitialmode_2 = string.Empty;
	
	void Awake () {
		// Raises the bottom toolbar by 100 plus a saved offset.
		Toolbar_B.pixelOffset.y = 100 + PlayerPrefs.GetInt("toolpos", 0);
		adenable = PlayerPrefs.GetString("adenable", "adon");
		interstitialselectrate = PlayerPrefs.GetInt("interstitialselectrate", 100);
		string interstitialmodestr = PlayerPrefs.GetString("interstitialmode", string.Empty);
		// Without a comma both modes stay empty and no interstitial is shown. "a,b" gives a first
		// mode of a and a second mode of b; any further parts are ignored.
		if(interstitialmodestr.IndexOf(",") >= 0)
		{
			string[] interstitialmode_exp = interstitialmodestr.Split( new char[] {','} );
			interstitialmode_ = interstitialmode_exp[0];
			interstitialmode_2 = interstitialmode_exp[1];
		}
	}
	
	// Use this for initialization
    IEnumerator Start () {
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		FeadOutBG.color = new Color(0, 0, 0, 1);
		yield return StartCoroutine(FeadOut());
	}
	
	
	public void SelectSecene(string SeceneName)
	{
		// ScreenFlg blocks further selections once a fade has started, so repeated taps load only
		// one scene.
		if(!ScreenFlg)
		{
			AudioController.Play("ボタン");
			ScreenFlg = true;
			StartCoroutine(FeadIn(SeceneName));
		}
	}
	
	IEnumerator FeadIn(string SeceneName)
	{
		Fead.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 1f;
        // Alpha goes from 0 to 1 over one second; on the last pass dif may be above 1, and
        // Mathf.Lerp clamps the result to 1.
        while(dif <= interbal)
		{
            dif = Time.timeSinceLevelLoad -starttime;
            float alpha  = Mathf.Lerp( 0f,1f,dif/interbal);
			FeadOutBG.SetColor(alpha);
            yield return null;
        }
		Application.LoadLevel(SeceneName);
	}
	
	IEnumerator FeadOut()
	{
		Fead.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 1f;
        while(dif <= interbal)
		{
            dif = Time.timeSinceLevelLoad -starttime;
            float alpha  = Mathf.Lerp( 1f,0f,dif/interbal);
			FeadOutBG.SetColor(alpha);
            yield return null;
        }
		Fead.SetActive(false);
		
		// The integer Random.Range excludes 100 and returns 0 to 99. A rate of 100 always passes,
		// 0 never passes, and 30 passes about 30 percent of the time.
		if (Random.Range(0,100) < interstitialselectrate)
		{
			if(Singleton<AdManager>.Instance != null && adenable == "adon" && interstitialmode_2 != string.Empty)
			{
				if(interstitialmode_2=="nend"){
					Singleton<AdManager>.Instance.NendInterstitialShow();
				}
				if(interstitialmode_2=="goodad"){
					Singleton<AdManager>.Instance.GoodAdShow();
				}
			}
		}
	}
	
	void OnApplicationPause(bool Pause) 
	{
		// Runs only when the app resumes, not when it pauses, and skips the random rate check.
		if(!Pause)
		{
			if(Singleton<AdManager>.Instance != null && adenable == "adon")
			{
				if(interstitialmode_=="nend"){
					Singleton<AdManager>.Instance.NendInterstitialShow();
				}
				if(interstitialmode_=="goodad"){
					Singleton<AdManager>.Instance.GoodAdShow();
				}
			}
		}
	}
}
