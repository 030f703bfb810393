// Stand-in for the AdMob Android plugin (banners). No banner is shown; each request prints one line.
using System;

public enum AdMobAndroidAd { BANNER, IAB_LEADERBOARD }
public enum AdMobAdPlacement { bottomCenter }

public static class AdMobAndroid
{
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) => Console.WriteLine("[AdMob] createBanner " + type);
	public static void hideBanner(bool shouldHide) => Console.WriteLine("[AdMob] hideBanner " + shouldHide);
	public static void destroyBanner() => Console.WriteLine("[AdMob] destroyBanner");
}
