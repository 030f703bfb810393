// Stand-in for the Android store facade plugin: opening a store page is only recorded.
using System;

public static class AndroidStoreFacade
{
	public static void OpenAndroidStore(string url) => Console.WriteLine("[AndroidStore] OpenAndroidStore " + url);
}
