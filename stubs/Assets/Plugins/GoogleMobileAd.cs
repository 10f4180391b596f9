// Stand-in for the mobile plug-in's GoogleMobileAd (AdMob interstitials; the plug-in is not available here): an ad loads once the plug-in is initialised, a shown ad is reported and closes 1 s (real time) later.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleMobileAd
{
	public static event System.Action OnInterstitialLoaded;
	public static event System.Action OnInterstitialOpened;
	public static event System.Action OnInterstitialClosed;
	public static event System.Action OnInterstitialFailedLoading;

	static bool initialized;
	static bool interstitialLoaded;
	static List<string> keywords = new List<string>();
	static GoogleMobileAdInterstitial showing;

	public static void Init()
	{
		initialized = true;
	}

	public static void AddKeyword(string keyword)
	{
		keywords.Add(keyword);
	}

	public static void LoadInterstitialAd()
	{
		if(!initialized)
		{
			if(OnInterstitialFailedLoading != null)
				OnInterstitialFailedLoading();
			return;
		}

		interstitialLoaded = true;
		if(OnInterstitialLoaded != null)
			OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd()
	{
		if(!interstitialLoaded || showing != null)
			return;

		interstitialLoaded = false;
		GameObject go = new GameObject("GoogleMobileAd Interstitial");
		Object.DontDestroyOnLoad(go);
		showing = go.AddComponent<GoogleMobileAdInterstitial>();
		showing.closeTime = Time.realtimeSinceStartup + 1f;

		Engine.Report("ad: interstitial shown");
		if(OnInterstitialOpened != null)
			OnInterstitialOpened();
	}

	internal static void InterstitialClosed()
	{
		showing = null;
		if(OnInterstitialClosed != null)
			OnInterstitialClosed();
	}
}

// The interstitial on screen: closes itself once closeTime (real time) has passed.
class GoogleMobileAdInterstitial : MonoBehaviour
{
	public float closeTime;

	void Update()
	{
		if(Time.realtimeSinceStartup < closeTime)
			return;

		Destroy(gameObject);
		GoogleMobileAd.InterstitialClosed();
	}
}

// Stand-in for the mobile plug-in's GoogleMobileAdBanner (a banner ad): src only names the type.
public interface GoogleMobileAdBanner
{
}
