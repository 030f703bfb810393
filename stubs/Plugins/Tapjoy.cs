// Stand-in for the Tapjoy plugin (virtual currency, full-screen ads). The points balance is kept here in
// memory; no full-screen ad is ever available. Each call prints one line; the answers reach the game as
// messages by method name to the handler object set with SetCallbackHandler.
using System;
using UnityEngine;

public static class TapjoyPlugin
{
	static string handlerName;
	public static int points;

	public static void SetCallbackHandler(string objectName)
	{
		handlerName = objectName;
		Console.WriteLine("[Tapjoy] SetCallbackHandler " + objectName);
	}

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		Console.WriteLine("[Tapjoy] RequestTapjoyConnect");
		Send("TapjoyConnectSuccess", "");
	}

	public static void GetTapPoints()
	{
		Console.WriteLine("[Tapjoy] GetTapPoints " + points);
		Send("TapPointsLoaded", points.ToString());
	}

	public static void AwardTapPoints(int amount)
	{
		points += amount;
		Console.WriteLine("[Tapjoy] AwardTapPoints " + amount + " = " + points);
	}

	public static void SpendTapPoints(int amount)
	{
		if (amount <= points) points -= amount;
		Console.WriteLine("[Tapjoy] SpendTapPoints " + amount + " = " + points);
	}

	public static void GetFullScreenAd()
	{
		Console.WriteLine("[Tapjoy] GetFullScreenAd");
		Send("FullScreenAdError", "not available");
	}

	public static void ShowFullScreenAd() => Console.WriteLine("[Tapjoy] ShowFullScreenAd");

	static void Send(string methodName, string value)
	{
		GameObject handler = handlerName == null ? null : GameObject.Find(handlerName);
		if (handler != null) handler.SendMessage(methodName, value);
	}
}
