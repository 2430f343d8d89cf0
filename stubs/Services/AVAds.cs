// Stand-in for the ad plugins (Unity Ads rewarded videos, AdMob banner/interstitial) and the AVAds namespace.
using System;
using UnityEngine;

namespace AVAds
{
	class AVAdsNamespace { }
}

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
	public bool BannerShowing;

	public void ShowBanner() { BannerShowing = true; StandIn.Record("AVAdMobManager: banner shown"); }
	public void HideBanner() { BannerShowing = false; StandIn.Record("AVAdMobManager: banner hidden"); }
	public void ShowAbMobIntersitial2() { StandIn.Record("AVAdMobManager: interstitial shown"); }
}
