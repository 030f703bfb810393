// Stand-in for the AppLift AppBrain plugin (interstitials). No ad is shown; each request prints one line.
using System;

namespace AppLift
{
	public class AppBrain
	{
		static AppBrain ads = new AppBrain();
		public static AppBrain GetAds() => ads;
		public void ShowInterstitial(bool isExit) => Console.WriteLine("[AppLift] ShowInterstitial " + isExit);
	}
}
