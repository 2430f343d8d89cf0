// Stand-in for the small platform plugins: billing (AVInAppUnity, answers unpaid), analytics, push notifications, Android app check, ratings/version.
using UnityEngine;
using AVInAppPurchases;

/// <summary>
/// Purchases complete only through CompletePurchaseForTest, no app counts as installed, and the
/// version is always 1.0.
/// </summary>
public class AVInAppUnity
{
	public static AVInAppUnity Instance = new AVInAppUnity();

	public void RequestPurchase(InAppProduct item)
	{
		StandIn.Record("AVInAppUnity: purchase of " + item.Id + " not paid");
	}

	public void RestorePurchases()
	{
		StandIn.Record("AVInAppUnity: nothing to restore");
	}

	// Only a test's own call completes a purchase.
	public void CompletePurchaseForTest(InAppProduct item)
	{
		StandIn.Record("AVInAppUnity: purchase of " + item.Id + " completed by test");
		item.Complete();
	}
}

public class GoogleAnalytics
{
	public static GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogEvent(string category, string action, string label, long value)
	{
		StandIn.Record("GoogleAnalytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}

public class AVPushNotificationManager
{
	public static AVPushNotificationManager Instance = new AVPushNotificationManager();

	public void ExternalInitialize(string userId, string version)
	{
		StandIn.Record("AVPushNotificationManager: registered " + userId + " version " + version);
	}
}

public static class AVAndroidInterface
{
	public static bool IsAppInstalled(string package) { return false; }
}

public class AVRatingsManager
{
	public static AVRatingsManager Manager = new AVRatingsManager();

	public string GetVersion() { return "1.0"; }
}
