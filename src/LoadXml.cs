/*
 * Starts the app. Awake attaches a web view, and Start runs ICheck to completion before fading to
 * the Title scene. ICheck runs in order: ServerExamination.IRequestWWW, a tiny install-check page
 * load, the settings XML download, creating the AdManager prefab if none exists, and
 * DataTransmission.LogToServer, with short waits between steps. LoadingXml copies XML values into
 * PlayerPrefs. On failure, the Faild methods fill only the keys still missing, so stored values
 * survive. Other scenes read these keys, such as adenable, interstitialmode, reviewurl and
 * lineurl.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using ActTransmission;

public class LoadXml : MonoBehaviour {

	[SerializeField] private GameObject admanager_prefab;
	
	private WebViewObject webviewobj;
	
	void Awake()
	{
		// The web view is created here so that InstallCheck, run later from ICheck, has one to
		// use. Messages from page script are only logged.
		webviewobj = this.gameObject.AddComponent<WebViewObject>();			
		if (webviewobj != null) {
			webviewobj.Init(
				(msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				}
			);
		}
	}
	
	private XmlDocument doc = new XmlDocument();
	/// <summary>
	/// Offset in minutes added to the current time before it is compared with the last fetch stamp;
	/// -1 means one minute back.
	/// </summary>
	public int updateRag  = -1;

	private IEnumerator Start()
	{
		// Waiting on ICheck keeps the title fade from starting until every setup step is done.
		yield return StartCoroutine(ICheck());
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title"));
	}

	private void InstallCheck()
	{
		if (webviewobj != null)
		{
			string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "installcheck.php", "?aid=", "YOUR_APP_ID", "&os=", "android");
			Debug.Log("InstallCheck-->Init URL：" + url);
			webviewobj.LoadURLWithData(url);                
			// A left margin of width-1 and a bottom margin of height-1 shrink the page to about
			// one pixel at the top-right corner, so it loads while staying nearly unseen.
			webviewobj.SetMargins(Screen.width-1, 0, 0, Screen.height-1);
			webviewobj.SetVisibility(true);
		}
	}

	private IEnumerator ICheck()
	{
		// The steps run strictly in sequence, because each yield return StartCoroutine waits for
		// the inner coroutine to finish.
		DataTransmission.SetHash();
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		
		yield return StartCoroutine(ServerExamination.IRequestWWW());
		InstallCheck();
		
		yield return new WaitForSeconds(0.5f);
		
		LoadingXml();
		
		yield return new WaitForSeconds(0.5f);
		                
		if (Singleton<AdManager>.Instance == null)
		{
			PublicMethod.PrefabMake(this.admanager_prefab);
		}
		
		yield return StartCoroutine(DataTransmission.LogToServer());
		
		Handheld.StopActivityIndicator();
	}

	private void LoadingXml()
	{
		string  server_dir   = "init_and.php";
        string path   = PublicMethod.StringBuild(ServerExamination.BaseURL, server_dir, "?version=", "100");
		
		DateTime now_time_stamp = System.DateTime.Now;
		DateTime last_time_stamp  = System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"));
        
        // Example: after a fetch 30 seconds ago, now minus one minute is earlier than the stamp,
        // so compare_result is negative. The result only picks the log message, and the load below
        // runs in both cases.
        int compare_result = DateTime.Compare(DateTime.Now.AddMinutes(updateRag), last_time_stamp);
        
		Debug.Log("XMLFilePath------------>" + path);
		if (compare_result < 0)
		{
			Debug.Log("LoadXml:dont update");
		}
		else
		{
			Debug.Log("LoadXml:start update");
		}
		
		//アップデート時間のタイムスタンプを更新
		PlayerPrefs.SetString("getSettingXmlTime", now_time_stamp.ToString());
		
		try
		{
			// A null resolver stops Load from fetching external DTDs or entities that the document
			// refers to.
			doc.XmlResolver = null;
			// Load with a URL downloads and parses synchronously. Network or parse errors reach
			// the outer catch blocks and LoadFaild.
			doc.Load(path);
		
	        try
	        {
	            // If SetAppliSettings throws, the nested SetGameSettings is skipped and only app
	            // defaults are filled. The game settings are then read once more after these
	            // handlers, where a failure reaches the outer catch.
	            this.SetAppliSettings();

				try
				{
					this.SetGameSettings();
				}
				catch(System.IO.IOException ex)
				{
					string errstr = PublicMethod.StringBuild("GameSetting Err!!!\n", ex.Message);
					this.SetGameSettingsFaild(errstr);
				}
				catch(System.Exception ex)
				{
					string errstr = PublicMethod.StringBuild("GameSetting Err!!!\n", ex.Message);
					this.SetGameSettingsFaild(errstr);
				}			
			}
			catch(System.IO.IOException ex)
			{
				string errstr = PublicMethod.StringBuild("AppliSetting Err!!!\n", ex.Message);
                this.SetAppliSettingsFaild(errstr);
			}
			catch(System.Exception ex)
			{
				string errstr = PublicMethod.StringBuild("AppliSetting Err!!!\n", ex.Message);
                this.SetAppliSettingsFaild(errstr);			
			}
			
			//ゲームのみの情報、この処理のみ無理やり実行する
			this.SetGameSettings();
						
		}
		catch(System.IO.IOException ex)
		{
			string errstr = PublicMethod.StringBuild("LoadXML Err!!!\n", ex.Message);
            // LoadFaild fills defaults for both groups and keeps any keys stored earlier.
            this.LoadFaild(errstr);
		}
		catch(System.Exception ex)
		{
			string errstr = PublicMethod.StringBuild("LoadXML Err!!!\n", ex.Message);
            this.LoadFaild(errstr);
		}
	}
	
    //アプリ内に限定しない設定の読み込み・保存
    private void SetAppliSettings()
    {
        //大元の表示・スキップ設定
        string adenable = MyExtention.StringParse(this.doc, "settings/adenable");
        // Each value is stored under a fixed key. The keys actadRate and actadPackage differ in
        // case from their XML node names.
        PlayerPrefs.SetString("adenable", adenable);
        
        //バナーの切り替え設定
        string bannermode = MyExtention.StringParse(this.doc, "settings/bannermode");
        PlayerPrefs.SetString("bannermode", bannermode);
        
        //レクタングルの切り替え設定
        string rectanglemode = MyExtention.StringParse(this.doc, "settings/rectanglemode");
        PlayerPrefs.SetString("rectanglemode", rectanglemode);
        
        //インステの切り替え設定
        string interstitialmode = MyExtention.StringParse(this.doc, "settings/interstitialmode");
        PlayerPrefs.SetString("interstitialmode", interstitialmode);
        
		//アクア広告の確率
		int actadrate = MyExtention.IntParse(this.doc, "settings/actadrate");
		PlayerPrefs.SetInt   ("actadRate", actadrate);
		
        //アクア広告を起動するパッケージ
		string actadpackage = MyExtention.StringParse(this.doc, "settings/actadpackage");
		PlayerPrefs.SetString("actadPackage", actadpackage);
    }

    //ゲーム内限定の設定を取得・保存
    private void SetGameSettings()
    {
        // These nodes sit under settings/game, and all five keys are overwritten on each call.
        string lineurl = MyExtention.StringParse(this.doc, "settings/game/lineurl");
        PlayerPrefs.SetString("lineurl", lineurl);

        string reviewurl = MyExtention.StringParse(this.doc, "settings/game/reviewurl");
        PlayerPrefs.SetString("reviewurl", reviewurl);       
  
        int toolpos = MyExtention.IntParse(this.doc, "settings/game/toolpos");
        PlayerPrefs.SetInt("toolpos", toolpos);
        
        int menu = MyExtention.IntParse(this.doc, "settings/game/interstitialmenurate");
        PlayerPrefs.SetInt("interstitialmenurate", menu);
        
        int sele = MyExtention.IntParse(this.doc, "settings/game/interstitialselectrate");
        PlayerPrefs.SetInt("interstitialselectrate", sele);
    }
	
	//Getに失敗した場合
	private void LoadFaild(string err)
	{
		if (!string.IsNullOrEmpty(err))
		{
			Debug.LogError(err);
		}
		
		this.SetAppliSettingsFaild();
		this.SetGameSettingsFaild();
	}
	
	//アプリのみのデータ取得に失敗
	private void SetAppliSettingsFaild(string err = "")
	{
		if (!string.IsNullOrEmpty(err))
		{
			Debug.LogError(err);
		}
		
		// Each default is written only when its key is absent, so a value from an earlier
		// successful load is kept. A missing actadRate is filled with 0 by this first check.
		if (!PlayerPrefs.HasKey("actadRate"))
		{
         	PlayerPrefs.SetInt("actadRate", 0);
		}
		
		//大元の表示・スキップ設定
		if(!PlayerPrefs.HasKey("adenable"))
		{
        	PlayerPrefs.SetString("adenable", "adon");
		}
        
        //ボタンの切り替え設定
		if(!PlayerPrefs.HasKey("bannermode"))
		{
        	PlayerPrefs.SetString("bannermode", "nend");
		}
        
        //レクタングルの切り替え設定
		if(!PlayerPrefs.HasKey("rectanglemode"))
		{
        	PlayerPrefs.SetString("rectanglemode", "nend");
		}
        
        //インステの切り替え設定
		if(!PlayerPrefs.HasKey("interstitialmode"))
		{
        	PlayerPrefs.SetString("interstitialmode", "nend");
		}
        
        //アクア広告のパッケージ名
		if(!PlayerPrefs.HasKey("actadPackage"))
		{
        	PlayerPrefs.SetString("actadPackage", "com.app.supp.aaaaaa");
		}
        
        //アクア広告の確率
		if(!PlayerPrefs.HasKey("actadRate"))
		{
        	PlayerPrefs.SetInt("actadRate", 10);
		}
	}
	
	//ゲームのみのデータ取得に失敗
	private void SetGameSettingsFaild(string err = "")
	{
		if (!string.IsNullOrEmpty(err))
		{
			Debug.LogError(err);
		}
		
		string link = "https://store.example/app";
		
		// Only missing URLs get the fallback link, and lineurl and reviewurl share the same one.
		if(!PlayerPrefs.HasKey("lineurl"))
		{
        	PlayerPrefs.SetString("lineurl", link);
		}
        
        if(!PlayerPrefs.HasKey("reviewurl"))
		{
        	PlayerPrefs.SetString("reviewurl", link);
		}
	}
}
