// Stand-in for the AppLift AppBrain plugin (interstitials). No ad is shown; each request prints one line.
// The exit interstitial (isExit) is the game's way out: with no ad to show it closes at once and the app quits.
using System;

namespace AppLift
{
	public class AppBrain
	{
		static AppBrain ads = new AppBrain();
		public static AppBrain GetAds() => ads;
		public void ShowInterstitial(bool isExit)
		{
			Console.WriteLine("[AppLift] ShowInterstitial " + isExit + (isExit ? ": no ad, the app quits" : ""));
			if (isExit) UnityEngine.Application.Quit();
		}
	}
}
