// Stand-ins for the AdMob plug-in (AdmobAd) and the Google Analytics plug-in (GoogleAnalytics): no ad or
// analytics service, what would be shown or logged is printed as a line.
using System;
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	bool disabled;
	bool interstitialLoaded = true; // the plug-in loads its first interstitial as it starts

	public static AdmobAd Instance()
	{
		return instance ?? (instance = new AdmobAd());
	}

	internal static void Reset()
	{
		instance = null;
	}

	public void DisableAd()
	{
		disabled = true;
	}

	public void LoadInterstitialAd(bool value)
	{
		interstitialLoaded = true;
	}

	public void ShowInterstitialAd()
	{
		if (!disabled && interstitialLoaded)
		{
			interstitialLoaded = false;
			Console.WriteLine("ad shown: interstitial");
		}
	}

	public void ShowBannerAd()
	{
		if (!disabled)
			Console.WriteLine("ad shown: banner");
	}
}

// The level's analytics object: the one instance is the last awoken.
public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Console.WriteLine("screen logged: " + title);
	}
}
