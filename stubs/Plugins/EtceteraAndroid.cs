// Stand-in for the Etcetera Android plugin (native alert dialogs, review prompt). showAlert prints the dialog
// and keeps it open in `openAlert` until the host answers with one of its buttons through
// EtceteraAndroidManager.alertButtonClicked, which reaches the game's alertButtonClickedEvent handler.
using System;

public static class EtceteraAndroid
{
	public static string[] openAlert; // title, message, buttons; null when no alert is open

	public static void showAlert(string title, string message, string positiveButton) => Show(title, message, positiveButton);
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) => Show(title, message, positiveButton, negativeButton);
	static void Show(params string[] alert)
	{
		openAlert = alert;
		Console.WriteLine("[Etcetera] showAlert " + alert[0] + ": " + alert[1].Replace("\n", " ") + " [" + string.Join("] [", alert, 2, alert.Length - 2) + "]");
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore) =>
		Console.WriteLine("[Etcetera] askForReview " + title);
	public static void resetAskForReview() => Console.WriteLine("[Etcetera] resetAskForReview");
}

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;

	public static void alertButtonClicked(string button)
	{
		EtceteraAndroid.openAlert = null;
		alertButtonClickedEvent?.Invoke(button);
	}
}
