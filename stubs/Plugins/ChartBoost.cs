// Stand-in for the ChartBoost Android plugin (interstitials, "more apps"). Nothing is ever cached, so each
// cache request fails at once through ChartBoostAndroidManager's events. Each request prints one line.
using System;

public static class ChartBoostAndroid
{
	public static void cacheInterstitial(string location)
	{
		Console.WriteLine("[ChartBoost] cacheInterstitial");
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent?.Invoke(location);
	}
	public static bool hasCachedInterstitial(string location)
	{
		Console.WriteLine("[ChartBoost] hasCachedInterstitial: none cached");
		return false;
	}
	public static void showInterstitial(string location) => Console.WriteLine("[ChartBoost] showInterstitial");

	public static void cacheMoreApps()
	{
		Console.WriteLine("[ChartBoost] cacheMoreApps");
		ChartBoostAndroidManager.didFailToLoadMoreAppsEvent?.Invoke();
	}
	public static bool hasCachedMoreApps()
	{
		Console.WriteLine("[ChartBoost] hasCachedMoreApps: none cached");
		return false;
	}
	public static void showMoreApps() => Console.WriteLine("[ChartBoost] showMoreApps");
}

public static class ChartBoostAndroidManager
{
	public static Action<string> didCacheInterstitialEvent, didFailToLoadInterstitialEvent;
	public static Action didCacheMoreAppsEvent, didFailToLoadMoreAppsEvent;
}
