// Stand-in for the ad plug-ins' manager: no ad is ever shown. It logs what it is asked to show
// or hide and remembers which banners are up.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
	public readonly HashSet<string> Banners = new HashSet<string>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void BannerShow(string name)
	{
		Banners.Add(name);
		Debug.Log("Ad banner shown: " + name);
	}

	public void BannerHide(string name)
	{
		Banners.Remove(name);
		Debug.Log("Ad banner hidden: " + name);
	}

	public void RectangleShow(string name)
	{
		Debug.Log("Ad rectangle shown: " + name);
	}

	public void NendInterstitialShow()
	{
		Debug.Log("Ad interstitial shown: nend");
	}

	public void GoodAdShow()
	{
		Debug.Log("Ad interstitial shown: goodad");
	}

	public void MoreAppShow()
	{
		Debug.Log("Ad more apps shown");
	}
}
