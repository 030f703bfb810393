// Stand-in for the AppFlood plugin (full-screen ads). Nothing is ever cached, so the callback named in
// Preload is never sent. Each request prints one line.
using System;

public static class AppFlood
{
	public const int AD_FULLSCREEN = 2, LIST_GAME = 1;
	public static void Preload(int type, int list, string objectName, string callbackMethod) => Console.WriteLine("[AppFlood] Preload");
	public static void ShowFullScreen() => Console.WriteLine("[AppFlood] ShowFullScreen");
}
