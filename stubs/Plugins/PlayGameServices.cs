// Stand-in for the Play Game Services plugin. There is no Google account here: authenticate signs in
// a local player; submitted scores and unlocked achievements are kept in memory. Each service call prints
// one line; the answers reach the game's handlers on GPGManager's events.
using System;
using System.Collections.Generic;

public enum GPGToastPlacement { Top_Screen }

public static class PlayGameServices
{
	public static string player;
	public static Dictionary<string, int> scores = new Dictionary<string, int>();
	public static HashSet<string> achievements = new HashSet<string>();

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadata, bool pauseUnity) => Console.WriteLine("[PlayGames] init");
	public static void setToastSettings(GPGToastPlacement placement) => Console.WriteLine("[PlayGames] setToastSettings " + placement);
	public static bool isSignedIn() => player != null;

	public static void authenticate()
	{
		player = "local-player";
		Console.WriteLine("[PlayGames] authenticate: signed in " + player);
		GPGManager.authenticationSucceededEvent?.Invoke(player);
	}

	public static void submitScore(string leaderboardId, int score)
	{
		if (!scores.TryGetValue(leaderboardId, out int best) || score > best) scores[leaderboardId] = score;
		Console.WriteLine("[PlayGames] submitScore " + leaderboardId + " " + score);
		GPGManager.submitScoreSucceededEvent?.Invoke(leaderboardId, new Dictionary<string, object> { { "score", score } });
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		achievements.Add(achievementId);
		Console.WriteLine("[PlayGames] unlockAchievement " + achievementId);
	}

	public static void showLeaderboards() => Console.WriteLine("[PlayGames] showLeaderboards");
	public static void showAchievements() => Console.WriteLine("[PlayGames] showAchievements");
}

public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;
	public static Action userSignedOutEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static Action<string, string> submitScoreFailedEvent;
}

// The Game Center achievement type that SocialGaming.AchievementsLoaded reads
public class GameCenterAchievement
{
	public string identifier;
}
