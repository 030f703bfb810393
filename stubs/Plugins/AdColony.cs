// Stand-in for the AdColony plugin (rewarded videos). No video is ever available: an offer answers the
// game's result handler at once with success = false.
using System;

public static class AdColony
{
	public static Action<bool, string, int> OnV4VCResult;
	public static Action OnVideoStarted, OnVideoFinished;

	public static void OfferV4VC(bool postPopup)
	{
		Console.WriteLine("[AdColony] OfferV4VC: no video available");
		OnV4VCResult?.Invoke(false, "", 0);
	}
}
