/*
 * Shows a stage hint page in an embedded web view placed below a given UI element. It hides the
 * current banner ad while the hint is visible and shows it again afterward. HintShow measures the
 * offset and starts the HintView coroutine, which creates the web view. SetVisibilityOn and
 * SetVisibilityOff both call into webViewObjectHint, so they only work after that coroutine has
 * run. Each time the hint is shown, logToServer posts the stored hash to the server.
 */
using UnityEngine;
using System.Collections;

public class AdWebViewHint : MonoBehaviour {

	private string UrlMenu;

	// WebViewのオブジェクト
	WebViewObject webViewObjectHint;

	private int height;

	private NGUIManager UI;
	
	[SerializeField]
	private GameObject HintCollider;
	[SerializeField]
	private GameObject Info;

	void Start()
	{
		UI = GameObject.Find("UI Root").GetComponent<NGUIManager>();
		HintCollider = GameObject.FindGameObjectWithTag("HintCollider");
		// The collider is found by tag and hidden at start; SetVisibilityOn turns it on again
		// while the hint is up.
		HintCollider.SetActive(false);
	}
	
	public void HintShow(int StNo, Transform pos = null ,Camera uicame = null)
	{
		if(pos != null && uicame != null)
		{
			// WorldToScreenPoint measures y from the bottom of the screen, so subtracting from
			// Screen.height gives the distance from the top. For example, on a 1920-pixel-high
			// screen an anchor at y 1500 gives a top margin of 420.
			height = Screen.height - (int)uicame.WorldToScreenPoint(pos.position).y;
		}else{
			height = 0;
		}
		// WebView表示
		gameObject.transform.parent = Info.transform;
		// The coroutine is started by name, so HintView must stay a public IEnumerator with this
		// exact name and one int parameter.
		StartCoroutine("HintView", StNo);
	}
	
	public IEnumerator HintView(int StageNo)
	{
		UrlMenu = ServerExamination.BaseURL + "hint_android.php?os=1&10148&stage=" + StageNo + "&review=ReviewOK";

        // WebViewのコンポーネントを追加します
        webViewObjectHint = (new GameObject("webViewObjectHint")).AddComponent<WebViewObject>();
        // Messages that the page's script sends back are only logged.
        webViewObjectHint.Init((msg) => {
            Debug.Log(string.Format("CallFromJS[{0}]", msg));
        });
        webViewObjectHint.LoadURLWithData(UrlMenu);

        // Web Viewの表示サイズを設定（ここではすべての領域に広げていますが）
        webViewObjectHint.SetMargins(0, height, 0, 0);
		
		yield return 0;
	}
	
	public void SetVisibilityOn()
	{
		if(Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI != null)
		{
			// When either gimmic flag on NGUIManager is set, the banner with the first label is
			// hidden; otherwise the banner with the second label is. SetVisibilityOff makes the
			// same choice so the same banner comes back.
			if(UI.gimmic_up_flg || UI.gimmic_item_up_flg){
				Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
			}
			else
			{
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
			}
		}
		
		StartCoroutine(logToServer());
		HintCollider.SetActive(true);
		webViewObjectHint.SetVisibility(true);
	}
	
	public void SetVisibilityOff()
	{
		if(Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI != null)
		{
			if(UI.gimmic_up_flg || UI.gimmic_item_up_flg){
				Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
			}
			else
			{
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
			}
		}
		
		HintCollider.SetActive(false);
		webViewObjectHint.SetVisibility(false);
	}
	
	private IEnumerator logToServer() {
        // サーバにデータを送信
        WWWForm form = new WWWForm();
        // The form carries the hash saved in PlayerPrefs, or an empty value if none is stored.
        form.AddField("hash", PlayerPrefs.GetString("hash"), System.Text.Encoding.UTF8);
        form.AddField("os", 1);
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "hint_update.php");
		Debug.Log(url);
        using(WWW www = new WWW(url, form)) {
            yield return www;
        }
    }
}
