/*
 * Runs the result screen: it fades in from black, offers a review popup until the review button
 * has been pressed, and fades out to another scene on SceneChange. Ad settings read in Awake
 * decide which interstitial shows when the app resumes, and the buttons open the stored review URL
 * or a LINE share link.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour
{
    //*フェード部分関係

    private bool ScreenFlg;

    [SerializeField]
    private UISprite FeadOutBG;

    [SerializeField]
    private GameObject ReviewPopUp;

	private string  reviewfin	= string.Empty;
    private string  resulttype  = string.Empty;
    private string  adenable    = string.Empty;

	private string interstitialmode_ = string.Empty;

    void Awake()
    {
        // adon is the default, so ads stay on when the settings were never loaded.
        this.adenable = PlayerPrefs.GetString("adenable", "adon");


		this.interstitialmode_ = PlayerPrefs.GetString("interstitialmode", string.Empty);

		// Only the first entry of a comma-separated list is used; for example, nend,goodad gives
		// nend.
		if (this.interstitialmode_.IndexOf(",") >= 0)
		{
			string[] temps = this.interstitialmode_.Split(',');
			this.interstitialmode_ = temps[0];
		}
		else
		{
			//一つだった場合はそのまま指定
		}

    }


    void Start()
    {
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        StartCoroutine(FeadOut());
    }

    private IEnumerator FeadIn(string SeceneName)//フェードイン関数
    {
        // Starts fully transparent and reaches opaque black after 0.5 s, and the scene loads only
        // after the loop ends.
        FeadOutBG.color = new Color (0f,0f,0f,0f);
        FeadOutBG.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;			//現在のtimeSinceLevelLoadを手に入れる
        float dif = Time.timeSinceLevelLoad - starttime;	//カレント時刻からスタート時のtimeSinceLevelLoadを引いて差分を取る。
        float interbal = 0.5f;							//フェード完了までの時間

        while(dif <= interbal){
            dif = Time.timeSinceLevelLoad - starttime;

            float alpha = Mathf.Lerp( 0f, 1f, dif/interbal );

            FeadOutBG.SetColor(alpha);

            yield return null;
        }
        Application.LoadLevel(SeceneName);		//フェードイン終了後、次のシーンへ
        yield break;                                  //コルーチンをこれで終わらせる
    }

    private IEnumerator FeadOut()//フェードアウト関数
    {
        // Waits one frame before the start time is taken, so the one-second fade is timed from the
        // next frame.
        yield return null;

        float starttime = Time.timeSinceLevelLoad;			//現在のtimeSinceLevelLoadを手に入れる
        float dif = Time.timeSinceLevelLoad - starttime;	//カレント時刻からスタート時のtimeSinceLevelLoadを引いて差分を取る。
        float interbal = 1.0f;							//フェード完了までの時間

        while(dif<=interbal){
                dif = Time.timeSinceLevelLoad - starttime;

                // Over 1 s, so half a second in the alpha is 0.5.
                float alpha = Mathf.Lerp( 1f, 0f, dif/interbal );

                FeadOutBG.SetColor(alpha);

            yield return null;
		}

		// The review popup only opens after the fade is done, so it never shows under the black
		// overlay, and not once the review button has been pressed.
		if (PlayerPrefs.GetString("ReviewFin") != "Fin") {
			this.ReviewPopUpDisp();
		}

		FeadOutBG.SetActive(false);

        yield return null;
    }

	//再評価促進画面を出す
	public void ReviewPopUpDisp()
	{
		ReviewPopUp.SetActive(true);
	}

	//再評価促進画面を消す
	public  void  ReviewPopUpUnDisp()
	{
	        AudioController.Play("ボタン");
		ReviewPopUp.SetActive(false);

	}
   
    public void SceneChange(string scene_name)
    {
        StartCoroutine(FeadIn(scene_name));
    }

	public void ReviewPush()
	{
        AudioController.Play("ボタン");
        // Storing Fin under ReviewFin stops the popup from opening after later fades.
        PlayerPrefs.SetString("ReviewFin","Fin");
        // reviewurl is stored by the settings loader, and an unset key returns an empty string.
        string url = PlayerPrefs.GetString("reviewurl");
		Application.OpenURL(url);
	}

	public void BtnTweetPush()
	{
        AudioController.Play("ボタン");
	}

	public void BtnLinePush()
	{
        AudioController.Play("ボタン");
		string lineTxt = "『脱出ゲームGallery』→" + PlayerPrefs.GetString("lineurl", string.Empty);
		// EscapeURL encodes the whole text, stored URL included, so it passes as a single query
		// value.
		string lineUrl = "http://line.me/R/msg/text/?" + WWW.EscapeURL(lineTxt);
		Application.OpenURL(lineUrl);
	}
	
        void OnApplicationPause( bool Pause ){
		    // Runs only on resume, when Pause is false, and only while ads are on and an AdManager
		    // exists. A mode other than nend or goodad shows nothing.
		    if ( !Pause  && Singleton<AdManager>.Instance != null && this.adenable == "adon" )
            {
			    if ( this.interstitialmode_ == "nend" )
			    {
				    Singleton<AdManager>.Instance.NendInterstitialShow();
			    }
			    
			    if (  this.interstitialmode_ == "goodad" )
			    {
				    Singleton<AdManager>.Instance.GoodAdShow();
			    }
		    }
	    }
	    
}
