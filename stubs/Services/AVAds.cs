// Stand-in for the ad plugins (Unity Ads rewarded videos, AdMob banner/interstitial) and the AVAds namespace.
using System;
using UnityEngine;

namespace AVAds
{
}

/// <summary>
/// Videos always count as available, and ShowVideo records the view and calls OnVideoWatched at
/// once.
/// </summary>
public class AVUnityAdsManager
{
	public static AVUnityAdsManager Instance = new AVUnityAdsManager();
	public Action<string> OnVideoWatched;

	public bool VideoAvailable(string zone) { return true; }

	public void ShowVideo(string zone)
	{
		StandIn.Record("AVUnityAdsManager: video " + zone + " watched");
		if (OnVideoWatched != null)
			OnVideoWatched(zone);
	}
}

public class AVAdMobManager
{
	public static AVAdMobManager Instance = new AVAdMobManager();

	public void ShowBanner() { StandIn.Record("AVAdMobManager: banner shown"); }
	public void HideBanner() { StandIn.Record("AVAdMobManager: banner hidden"); }
	public void ShowAbMobIntersitial2() { StandIn.Record("AVAdMobManager: interstitial shown"); }
}
