/*
 * Tracks one player's connection to an online gaming service and mirrors 40 achievements as local
 * 0/1 flags. InitGameSession picks the platform and hooks the service's sign-in and score events.
 * A successful sign-in stores the player id and loads each flag from PlayerPrefs under a key built
 * from that id. While connected, UpdateSocialGaming compares the flags with the game's mission
 * table, then persists and reports each newly met achievement. The other public methods check the
 * shared static state and platform fields first and do nothing, or return false or zero, when the
 * platform is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so one set of platform, state, player and flag values is shared by all
/// callers, and the methods are called on the type rather than on a component instance.
/// </summary>
[Serializable]
public class SocialGaming : MonoBehaviour
{
	//PLATFORMS
	public static int NONE = -1;
	/// <summary>
	/// Platform codes compared with == against platform. Only PLAY_GAMES has live service calls in
	/// the methods below; NONE is the value InitGameSession stores for any other code.
	/// </summary>
	public static int GAME_CENTER = 1;
	public static int PLAY_GAMES = 2;
	
	//STATES
	public static int DISABLED = -1;
	/// <summary>
	/// State codes held in state. DISABLED makes most methods return at once; CONNECTING marks a
	/// sign-in request that no handler has answered yet; CONNECTED is the only state in which
	/// UpdateSocialGaming does any work.
	/// </summary>
	public static int DISCONNECTED = 0;
	public static int CONNECTING = 1;
	public static int CONNECTED = 2;
	/// <summary>
	/// Has no initializer, so it holds 0, the same value as DISCONNECTED, and a comparison against
	/// state cannot tell the two apart.
	/// </summary>
	public static int LOCAL;
	
	//CURRENT PLATFORM
	[NonSerialized]
	public static int platform = NONE;
	
	//CURRENT STATE
	[NonSerialized]
	public static int state = DISCONNECTED;
	
	//CURRENT PLAYER DATA
	public static string playerIdentifier = "";
	
	//PENDING SCORES
	public static int scoreStage01ToPost;
	/// <summary>
	/// Read by ReportScoreFailed and reset to 0 by ClearSocialGamingData only when the platform is
	/// GAME_CENTER. PostScore neither reads nor writes them, so a score it cannot submit is not
	/// kept here.
	/// </summary>
	public static int scoreStage02ToPost;
	
	//LOCAL ACHIEVEMENTS
	public static int SAVE_GIRLS_01;
	/// <summary>
	/// Local achievement flags: 0 means not yet unlocked and 1 means unlocked. Each is loaded from
	/// PlayerPrefs on sign-in, set to 1 by UpdateSocialGaming and set to 0 by
	/// ClearSocialGamingData. Each flag is paired with the _ACH_ID string of the same prefix, which
	/// forms its storage key.
	/// </summary>
	public static int SAVE_GIRLS_02;
	public static int SAVE_GIRLS_03;
	public static int SAVE_GIRLS_04;
	public static int SAVE_GIRLS_05;
	public static int SAVE_GIRLS_06;
	public static int SAVE_GIRLS_07;
	public static int SAVE_GIRLS_08;
	public static int SAVE_GIRLS_09;
	public static int SAVE_GIRLS_10;
	
	public static int RUN_MILES_01;
	public static int RUN_MILES_02;
	public static int RUN_MILES_03;
	public static int RUN_MILES_04;
	public static int RUN_MILES_05;
	public static int RUN_MILES_06;
	public static int RUN_MILES_07;
	public static int RUN_MILES_08;
	public static int RUN_MILES_09;
	public static int RUN_MILES_10;
	
	public static int KILL_ENEMIES_01;
	public static int KILL_ENEMIES_02;
	public static int KILL_ENEMIES_03;
	public static int KILL_ENEMIES_04;
	public static int KILL_ENEMIES_05;
	public static int KILL_ENEMIES_06;
	public static int KILL_ENEMIES_07;
	public static int KILL_ENEMIES_08;
	public static int KILL_ENEMIES_09;
	public static int KILL_ENEMIES_10;
	
	public static int EAT_ENEMIES_01;
	public static int EAT_ENEMIES_02;
	public static int EAT_ENEMIES_03;
	public static int EAT_ENEMIES_04;
	public static int EAT_ENEMIES_05;
	
	public static int BLAST_ENEMIES_01;
	public static int BLAST_ENEMIES_02;
	public static int BLAST_ENEMIES_03;
	public static int BLAST_ENEMIES_04;
	public static int BLAST_ENEMIES_05;
	
	//LEADERBOARD(S) IDs
	public static string BEGINNER_HIGHSCORES_LB_ID = "cavedinorush_leaderboard_01";
	/// <summary>
	/// Local leaderboard keys passed to PostScore, which maps each one to its own service
	/// leaderboard id. A string equal to neither key is ignored.
	/// </summary>
	public static string ADVANCED_HIGHSCORES_LB_ID = "cavedinorush_leaderboard_02";
	
	//ACHIEVEMENTS IDs
	public static int ACHIEVEMENTS_COUNT = 40;
	
	/// <summary>
	/// These strings serve only as PlayerPrefs key suffixes, joined as playerIdentifier + "-" + id.
	/// ACHIEVEMENTS_COUNT above matches the 10 + 10 + 10 + 5 + 5 flags. Changing an id string
	/// orphans the value already stored under the old key, so the flag reads 0 again.
	/// </summary>
	public static string SAVE_GIRLS_01_ACH_ID = "cavedinorush_save_girls_01";
	public static string SAVE_GIRLS_02_ACH_ID = "cavedinorush_save_girls_02";
	public static string SAVE_GIRLS_03_ACH_ID = "cavedinorush_save_girls_03";
	public static string SAVE_GIRLS_04_ACH_ID = "cavedinorush_save_girls_04";
	public static string SAVE_GIRLS_05_ACH_ID = "cavedinorush_save_girls_05";
	public static string SAVE_GIRLS_06_ACH_ID = "cavedinorush_save_girls_06";
	public static string SAVE_GIRLS_07_ACH_ID = "cavedinorush_save_girls_07";
	public static string SAVE_GIRLS_08_ACH_ID = "cavedinorush_save_girls_08";
	public static string SAVE_GIRLS_09_ACH_ID = "cavedinorush_save_girls_09";
	public static string SAVE_GIRLS_10_ACH_ID = "cavedinorush_save_girls_10";

	public static string RUN_MILES_01_ACH_ID = "cavedinorush_run_miles_01";
	public static string RUN_MILES_02_ACH_ID = "cavedinorush_run_miles_02";
	public static string RUN_MILES_03_ACH_ID = "cavedinorush_run_miles_03";
	public static string RUN_MILES_04_ACH_ID = "cavedinorush_run_miles_04";
	public static string RUN_MILES_05_ACH_ID = "cavedinorush_run_miles_05";
	public static string RUN_MILES_06_ACH_ID = "cavedinorush_run_miles_06";
	public static string RUN_MILES_07_ACH_ID = "cavedinorush_run_miles_07";
	public static string RUN_MILES_08_ACH_ID = "cavedinorush_run_miles_08";
	public static string RUN_MILES_09_ACH_ID = "cavedinorush_run_miles_09";
	public static string RUN_MILES_10_ACH_ID = "cavedinorush_run_miles_10";

	public static string KILL_ENEMIES_01_ACH_ID = "cavedinorush_kill_enemies_01";
	public static string KILL_ENEMIES_02_ACH_ID = "cavedinorush_kill_enemies_02";
	public static string KILL_ENEMIES_03_ACH_ID = "cavedinorush_kill_enemies_03";
	public static string KILL_ENEMIES_04_ACH_ID = "cavedinorush_kill_enemies_04";
	public static string KILL_ENEMIES_05_ACH_ID = "cavedinorush_kill_enemies_05";
	public static string KILL_ENEMIES_06_ACH_ID = "cavedinorush_kill_enemies_06";
	public static string KILL_ENEMIES_07_ACH_ID = "cavedinorush_kill_enemies_07";
	public static string KILL_ENEMIES_08_ACH_ID = "cavedinorush_kill_enemies_08";
	public static string KILL_ENEMIES_09_ACH_ID = "cavedinorush_kill_enemies_09";
	public static string KILL_ENEMIES_10_ACH_ID = "cavedinorush_kill_enemies_10";

	public static string EAT_ENEMIES_01_ACH_ID = "cavedinorush_eat_enemies_01";
	public static string EAT_ENEMIES_02_ACH_ID = "cavedinorush_eat_enemies_02";
	public static string EAT_ENEMIES_03_ACH_ID = "cavedinorush_eat_enemies_03";
	public static string EAT_ENEMIES_04_ACH_ID = "cavedinorush_eat_enemies_04";
	public static string EAT_ENEMIES_05_ACH_ID = "cavedinorush_eat_enemies_05";

	public static string BLAST_ENEMIES_01_ACH_ID = "cavedinorush_blast_enemies_01";
	public static string BLAST_ENEMIES_02_ACH_ID = "cavedinorush_blast_enemies_02";
	public static string BLAST_ENEMIES_03_ACH_ID = "cavedinorush_blast_enemies_03";
	public static string BLAST_ENEMIES_04_ACH_ID = "cavedinorush_blast_enemies_04";
	public static string BLAST_ENEMIES_05_ACH_ID = "cavedinorush_blast_enemies_05";

	/*
	* Memo: this can be used to unload un-usued game plugins to improve the FOOTPRINT!
	*/
	public static void UnloadUnusedGameAssets ()
	{
		//GAME CENTER
		if (platform != GAME_CENTER || state == DISABLED)
		{
			// The lookup runs unless the platform is GAME_CENTER and enabled. For example, after
			// InitGameSession(PLAY_GAMES) the platform is 2, so the object is looked up and
			// removed. GameObject.Find matches only active objects with exactly this name.
			GameObject gameCenterManager = GameObject.Find("GameCenterManager");

			if (gameCenterManager != null) 
			{		
				// Unity carries out Destroy at the end of the current frame, so the object can
				// still be found until then.
				UnityEngine.Object.Destroy(gameCenterManager);
			}
		}
	}
	
	/*
	* Memo: starts a game session on the required platform.
	*/
	public static void  InitGameSession (int ptf)
	{
		// Cleared before anything else, so flags loaded or saved during this session never use a
		// key prefixed by an earlier player's id.
		playerIdentifier = "";	
		
		//GAME CENTER
		if (ptf == SocialGaming.GAME_CENTER)
		{
		}
		else if (ptf == SocialGaming.PLAY_GAMES) 
		{	
			//SET PLATFORM + STATE
			platform = ptf;
			// Starts from DISCONNECTED so that any CONNECTED value left over from an earlier
			// session is dropped before the handlers are attached.
			state = DISCONNECTED;
			
			////GAME_SERVICES.SETUP AND CALLBACKS//
			GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
			// Handlers are attached with +=, so each call to InitGameSession with PLAY_GAMES adds
			// them again. After two calls every event runs each handler twice.
			GPGManager.userSignedOutEvent += UserSignedOutEvent;
			GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
			GPGManager.submitScoreSucceededEvent += SubmitScoreSucceededEvent;
			GPGManager.submitScoreFailedEvent += SubmitScoreFailedEvent;
			
			//INIT AND RTAP SETTINGS//
			PlayGameServices.init ("YOUR_CLIENT_ID.apps.googleusercontent.com", false, false, true);
			// After setup the state is moved to CONNECTING unless it is already CONNECTED. The
			// guard keeps a CONNECTED value that the success handler has set by this point from
			// being overwritten.
			PlayGameServices.setToastSettings(GPGToastPlacement.Top_Screen);
			
			//STATE
			if (state != CONNECTED) state = CONNECTING;
		}
		else
		{
			// Any other code, such as NONE or 0, ends up here. From then on, guarded methods
			// return at once, IsPlayerAuthenticated returns false and GetUnlockedAchievementsCount
			// returns 0.
			platform = NONE;
			state = DISABLED;
		}
	}
	
	/*
	* Memo: invoked when a player has authenticated.
	*/
	public static void  PlayerAuthenticated ()
	{
		// Marks the player connected and reloads all 40 flags using whatever playerIdentifier
		// holds at the time of the call; it never sets the id itself. A key that is missing from
		// PlayerPrefs reads as 0, so the matching achievement counts as locked.
		state = CONNECTED;
		
		//LOAD LOCAL DATA			
		SAVE_GIRLS_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_01_ACH_ID, 0);
		SAVE_GIRLS_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_02_ACH_ID, 0);
		SAVE_GIRLS_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_03_ACH_ID, 0);
		SAVE_GIRLS_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_04_ACH_ID, 0);
		SAVE_GIRLS_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_05_ACH_ID, 0);
		SAVE_GIRLS_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_06_ACH_ID, 0);
		SAVE_GIRLS_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_07_ACH_ID, 0);
		SAVE_GIRLS_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_08_ACH_ID, 0);
		SAVE_GIRLS_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_09_ACH_ID, 0);
		SAVE_GIRLS_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_10_ACH_ID, 0);
		
		RUN_MILES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_01_ACH_ID, 0);
		RUN_MILES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_02_ACH_ID, 0);
		RUN_MILES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_03_ACH_ID, 0);
		RUN_MILES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_04_ACH_ID, 0);
		RUN_MILES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_05_ACH_ID, 0);
		RUN_MILES_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_06_ACH_ID, 0);
		RUN_MILES_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_07_ACH_ID, 0);
		RUN_MILES_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_08_ACH_ID, 0);
		RUN_MILES_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_09_ACH_ID, 0);
		RUN_MILES_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_10_ACH_ID, 0);
		
		KILL_ENEMIES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_01_ACH_ID, 0);
		KILL_ENEMIES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_02_ACH_ID, 0);
		KILL_ENEMIES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_03_ACH_ID, 0);
		KILL_ENEMIES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_04_ACH_ID, 0);
		KILL_ENEMIES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_05_ACH_ID, 0);
		KILL_ENEMIES_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_06_ACH_ID, 0);
		KILL_ENEMIES_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_07_ACH_ID, 0);
		KILL_ENEMIES_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_08_ACH_ID, 0);
		KILL_ENEMIES_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_09_ACH_ID, 0);
		KILL_ENEMIES_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_10_ACH_ID, 0);

		EAT_ENEMIES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_01_ACH_ID, 0);
		EAT_ENEMIES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_02_ACH_ID, 0);
		EAT_ENEMIES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_03_ACH_ID, 0);
		EAT_ENEMIES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_04_ACH_ID, 0);
		EAT_ENEMIES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_05_ACH_ID, 0);

		BLAST_ENEMIES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_01_ACH_ID, 0);
		BLAST_ENEMIES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_02_ACH_ID, 0);
		BLAST_ENEMIES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_03_ACH_ID, 0);
		BLAST_ENEMIES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_04_ACH_ID, 0);
		BLAST_ENEMIES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_05_ACH_ID, 0);
	}
	
	/*
	* Memo: invoked when a player has logged-out.
	*/
	public static void  PlayerLoggedOut ()
	{
		// Only the id and state are reset. The in-memory flags keep their loaded values until the
		// next sign-in reloads them. UpdateSocialGaming writes nothing while the state is
		// DISCONNECTED.
		playerIdentifier = "";
		state = DISCONNECTED;
	}
	
	/*
	* Memo: invoked when a player has failed to authenticate.
	*/
	public static void  PlayerFailedToAuthenticate (string error)
	{
		// Only the state changes. The error text is not stored, and the player id and flags keep
		// their previous values.
		state = DISCONNECTED;
	}
	
	/*
	* Memo: invoked when achievements have been loaded.
	*/
	public static void  AchievementsLoaded (List<GameCenterAchievement> achievements)
	{
		foreach (GameCenterAchievement ach in achievements) 
		{
			string id = ach.identifier;
		}
	}
	
	/*
	* Memo: invoked when a score has been reported.
	*/
	public static void  ReportScoreFinished (string leaderBoardId)
	{
		if (leaderBoardId == BEGINNER_HIGHSCORES_LB_ID)
		{
		}
		else if (leaderBoardId == ADVANCED_HIGHSCORES_LB_ID)
		{
		}
	}
	
	/*
	* Memo: invoked when a score has failed and error was received.
	*/
	public static void  ReportScoreFailed (string error)
	{
		if (scoreStage01ToPost > 0) 
		{	
		}
		
		if (scoreStage02ToPost > 0)
		{
		}
	}
	
	/*
	* Memo: invoked when an achievement has been reported success.
	*/
	public static void  ReportAchievementFinished (string id)
	{
	}
	
	////GAME_SERVICES CALLBACKS////
	
	/*
	* Memo: invoked when authentication is successful.
	*/
	public static void  AuthenticationSucceededEvent (string user_id)
	{
		//STATE
		state = CONNECTED;
		
		//SAVE PLAYER ID
		playerIdentifier = user_id;
		
		//LOAD LOCAL DATA			
		SAVE_GIRLS_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_01_ACH_ID, 0);
		// By this point state is CONNECTED and playerIdentifier has taken user_id, so every key
		// below is user_id + "-" + an achievement id. For example, user_id "p1" reads "p1-"
		// followed by SAVE_GIRLS_02_ACH_ID. A player with nothing stored reads 0 for every flag.
		SAVE_GIRLS_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_02_ACH_ID, 0);
		SAVE_GIRLS_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_03_ACH_ID, 0);
		SAVE_GIRLS_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_04_ACH_ID, 0);
		SAVE_GIRLS_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_05_ACH_ID, 0);
		SAVE_GIRLS_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_06_ACH_ID, 0);
		SAVE_GIRLS_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_07_ACH_ID, 0);
		SAVE_GIRLS_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_08_ACH_ID, 0);
		SAVE_GIRLS_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_09_ACH_ID, 0);
		SAVE_GIRLS_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + SAVE_GIRLS_10_ACH_ID, 0);
		
		// The loads follow the same order as the field declarations: ten save-girls flags, then
		// ten run-miles, ten kill, five eat and five blast flags, 40 reads in all.
		RUN_MILES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_01_ACH_ID, 0);
		RUN_MILES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_02_ACH_ID, 0);
		RUN_MILES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_03_ACH_ID, 0);
		RUN_MILES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_04_ACH_ID, 0);
		RUN_MILES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_05_ACH_ID, 0);
		RUN_MILES_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_06_ACH_ID, 0);
		RUN_MILES_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_07_ACH_ID, 0);
		RUN_MILES_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_08_ACH_ID, 0);
		RUN_MILES_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_09_ACH_ID, 0);
		RUN_MILES_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + RUN_MILES_10_ACH_ID, 0);
		
		KILL_ENEMIES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_01_ACH_ID, 0);
		KILL_ENEMIES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_02_ACH_ID, 0);
		KILL_ENEMIES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_03_ACH_ID, 0);
		KILL_ENEMIES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_04_ACH_ID, 0);
		KILL_ENEMIES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_05_ACH_ID, 0);
		KILL_ENEMIES_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_06_ACH_ID, 0);
		KILL_ENEMIES_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_07_ACH_ID, 0);
		KILL_ENEMIES_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_08_ACH_ID, 0);
		KILL_ENEMIES_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_09_ACH_ID, 0);
		KILL_ENEMIES_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + KILL_ENEMIES_10_ACH_ID, 0);

		EAT_ENEMIES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_01_ACH_ID, 0);
		EAT_ENEMIES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_02_ACH_ID, 0);
		EAT_ENEMIES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_03_ACH_ID, 0);
		EAT_ENEMIES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_04_ACH_ID, 0);
		EAT_ENEMIES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + EAT_ENEMIES_05_ACH_ID, 0);

		BLAST_ENEMIES_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_01_ACH_ID, 0);
		BLAST_ENEMIES_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_02_ACH_ID, 0);
		BLAST_ENEMIES_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_03_ACH_ID, 0);
		BLAST_ENEMIES_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_04_ACH_ID, 0);
		BLAST_ENEMIES_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + BLAST_ENEMIES_05_ACH_ID, 0);
	}
	
	/*
	* Memo: invoked when a user has signed-out.
	*/
	public static void  UserSignedOutEvent ()
	{
		// Has the same effect as PlayerLoggedOut. CheckConnectionToGooglePlus also calls it when
		// the service reports that nobody is signed in.
		playerIdentifier = "";
		state = DISCONNECTED;
	}
	
	/*
	* Memo: invoked when authentication has failed.
	*/
	public static void  AuthenticationFailedEvent (string error)
	{
		// Drops back to DISCONNECTED whether the state was CONNECTING or CONNECTED. A later
		// AuthenticatePlayer call can start a new attempt.
		state = DISCONNECTED;
	}

	/*
	* Memo: invoked when the submission of a score was successful.
	*/
	public static void  SubmitScoreSucceededEvent (string leaderboardId, Dictionary<string,object> dict)
	{
	}

	/*
	* Memo: invoked when the submission of a score has failed.
	*/
	public static void  SubmitScoreFailedEvent (string leaderboardId, string error)
	{
	}
	////GAME_SERVICES CALLBACKS////
	
	/*
	* Memo: authenticate user on the native platform.
	*/
	public static void  AuthenticatePlayer ()
	{
		// A disabled session never reaches the platform calls below.
		if (state == DISABLED) return;
		
		if (platform == GAME_CENTER) 
		{
		}
		else if (platform == PLAY_GAMES) 
		{
			// When the service already reports a signed-in player, nothing happens here, so state
			// is left unchanged even if it is not CONNECTED.
			if (!PlayGameServices.isSignedIn ()) 
			{	
				PlayGameServices.authenticate ();
				// The success or failure handler later moves the state on from CONNECTING. The
				// guard keeps a CONNECTED value that has already been set.
				if (state != CONNECTED) state = CONNECTING;
			}
		}	
	}
	
	/*
	* Memo: launch leaderboards window.
	*/
	public static void  ShowLeaderboards ()
	{		
		// A disabled session returns here, so no window opens and no sign-in starts.
		if (state == DISABLED) return;

		if (platform == GAME_CENTER) 
		{
		}
		else if (platform == PLAY_GAMES) 
		{
			if (PlayGameServices.isSignedIn ()) 
			{
				// Opens the service's leaderboard view directly when a player is signed in.
				PlayGameServices.showLeaderboards();
			}
			else
			{
				// Without a signed-in player the method starts sign-in instead, and CONNECTING is
				// set unless the state is already CONNECTED.
				PlayGameServices.authenticate ();
				if (state != CONNECTED) state = CONNECTING;
				
				// The sign-in status is checked again straight after the request. The leaderboard
				// view opens here only if the service reports a signed-in player at this moment.
				// Otherwise the caller must ask again once the success handler has run.
				if (PlayGameServices.isSignedIn()) PlayGameServices.showLeaderboards();
			}
		}
	}
	
	/*
	* Memo: launch achievements window.
	*/
	public static void  ShowAchievements ()
	{
		if (state == DISABLED) return;

		if (platform == GAME_CENTER) 
		{
		}
		else if (platform == PLAY_GAMES) 
		{
			// Unlike ShowLeaderboards, this method starts no sign-in. Without a signed-in player
			// the call does nothing.
			if (PlayGameServices.isSignedIn ()) PlayGameServices.showAchievements ();
		}
	}
	
	/*
	* Memo: returns if current user is authenticated.
	*/
	public static bool  IsPlayerAuthenticated ()
	{
		//State
		if (state == DISABLED) 
		{
			// A disabled session reports false without asking any service.
			return false;
		}
		
		//Check connection on the native platform
		if (platform == GAME_CENTER) 
		{
			// GAME_CENTER always reports false here.
			return false;
		}
		else if (platform == PLAY_GAMES) 
		{
			// The answer comes from the service's current sign-in status, not from the state
			// field, so it can differ from state. For example, it can be true while state is still
			// CONNECTING.
			return PlayGameServices.isSignedIn ();
		}
		
			
		// Reached for NONE or any other platform code that is not disabled.
		return false;
	}

	/*
	* Memo: clear social gaming local data.
	*/
	public static void ClearSocialGamingData ()
	{
		// A disabled session leaves every value unchanged.
		if (state == DISABLED) 
		{
			return;
		}
		
		if (platform == GAME_CENTER) 
		{
			// The pending score counters are reset only on GAME_CENTER. On PLAY_GAMES they keep
			// their values.
			scoreStage01ToPost = 0;
			scoreStage02ToPost = 0;
		}
		else if (platform == PLAY_GAMES) 
		{
		}
		
		//RESET LOCAL ACHIEVEMENTS
		SAVE_GIRLS_01 = 0;
		// Only the in-memory flags are cleared; PlayerPrefs is not touched.
		// GetUnlockedAchievementsCount then returns 0, but the next sign-in reloads the stored
		// values. A clear flag next to a completed mission also lets UpdateSocialGaming unlock and
		// report that achievement again.
		SAVE_GIRLS_02 = 0;
		SAVE_GIRLS_03 = 0;
		SAVE_GIRLS_04 = 0;
		SAVE_GIRLS_05 = 0;
		SAVE_GIRLS_06 = 0;
		SAVE_GIRLS_07 = 0;
		SAVE_GIRLS_08 = 0;
		SAVE_GIRLS_09 = 0;
		SAVE_GIRLS_10 = 0;
		
		RUN_MILES_01 = 0;
		RUN_MILES_02 = 0;
		RUN_MILES_03 = 0;
		RUN_MILES_04 = 0;
		RUN_MILES_05 = 0;
		RUN_MILES_06 = 0;
		RUN_MILES_07 = 0;
		RUN_MILES_08 = 0;
		RUN_MILES_09 = 0;
		RUN_MILES_10 = 0;
		
		KILL_ENEMIES_01 = 0;
		KILL_ENEMIES_02 = 0;
		KILL_ENEMIES_03 = 0;
		KILL_ENEMIES_04 = 0;
		KILL_ENEMIES_05 = 0;
		KILL_ENEMIES_06 = 0;
		KILL_ENEMIES_07 = 0;
		KILL_ENEMIES_08 = 0;
		KILL_ENEMIES_09 = 0;
		KILL_ENEMIES_10 = 0;

		EAT_ENEMIES_01 = 0;
		EAT_ENEMIES_02 = 0;
		EAT_ENEMIES_03 = 0;
		EAT_ENEMIES_04 = 0;
		EAT_ENEMIES_05 = 0;

		BLAST_ENEMIES_01 = 0;
		BLAST_ENEMIES_02 = 0;
		BLAST_ENEMIES_03 = 0;
		BLAST_ENEMIES_04 = 0;
		BLAST_ENEMIES_05 = 0;
	}
	
	/*
	* Memo: post a score for the required leaderboard.
	*/
	public static void  PostScore (int score, string leaderboardID)
	{
		// A disabled session drops the score.
		if (state == DISABLED) return;
		
		if (platform == GAME_CENTER) 
		{
		}
		else if (platform == PLAY_GAMES) 
		{
			// Without a signed-in player the score is dropped. It is not queued, and the pending
			// counters are not touched.
			if (PlayGameServices.isSignedIn ()) 
			{
				// The local key is mapped to a fixed service leaderboard id. An unknown key falls
				// through both checks and nothing is submitted.
				if (leaderboardID == BEGINNER_HIGHSCORES_LB_ID)
				{
					// Success or failure comes back later through SubmitScoreSucceededEvent or
					// SubmitScoreFailedEvent.
					PlayGameServices.submitScore("CgkIktXo16IaEAIQAA", score);
				}
				else if (leaderboardID == ADVANCED_HIGHSCORES_LB_ID)
				{
					PlayGameServices.submitScore("CgkIktXo16IaEAIQAQ", score);
				}
			}
		}
	}
	
	public static void FlushAchievements ()
	{
		if (state == DISABLED) return;
		
		if (platform == GAME_CENTER) 
		{
		}
	}
	
	/*
	* Memo: checks if the player is logged in.
	*/
	public static bool  CheckConnectionToGooglePlus ()
	{
		// Apart from DISABLED, the platform is not checked, so the Play Games service is asked
		// even when platform is GAME_CENTER or NONE.
		if (state == DISABLED)
		{
			return(false);
		}
		
		// A missing sign-in is treated as a sign-out. The player id is cleared and the state set
		// to DISCONNECTED before false is returned, which also stops UpdateSocialGaming from doing
		// any work.
		if (!PlayGameServices.isSignedIn()) 
		{
			UserSignedOutEvent();
			return(false);
		}
		else
		{
			// A signed-in player leaves state and id unchanged, so a CONNECTING state stays
			// CONNECTING even though this returns true.
			return(true);
		}
	}
	
	/*
	* Memo: returns total number of unlocked achievements.
	*/
	public static int  GetUnlockedAchievementsCount () 
	{
		// A disabled session reports 0 even if flags were loaded earlier.
		if (state == DISABLED) return 0;

		// Adds one for each of the 40 flags above zero, so the result ranges from 0 to
		// ACHIEVEMENTS_COUNT. For example, three save-girls flags and one blast flag at 1 give 4.
		int count = 0;
		
		if (SAVE_GIRLS_01 > 0) count++;
		if (SAVE_GIRLS_02 > 0) count++;
		if (SAVE_GIRLS_03 > 0) count++;
		if (SAVE_GIRLS_04 > 0) count++;
		if (SAVE_GIRLS_05 > 0) count++;
		if (SAVE_GIRLS_06 > 0) count++;
		if (SAVE_GIRLS_07 > 0) count++;
		if (SAVE_GIRLS_08 > 0) count++;
		if (SAVE_GIRLS_09 > 0) count++;
		if (SAVE_GIRLS_10 > 0) count++;
		
		if (RUN_MILES_01 > 0) count++;
		if (RUN_MILES_02 > 0) count++;
		if (RUN_MILES_03 > 0) count++;
		if (RUN_MILES_04 > 0) count++;
		if (RUN_MILES_05 > 0) count++;
		if (RUN_MILES_06 > 0) count++;
		if (RUN_MILES_07 > 0) count++;
		if (RUN_MILES_08 > 0) count++;
		if (RUN_MILES_09 > 0) count++;
		if (RUN_MILES_10 > 0) count++;
		
		if (KILL_ENEMIES_01 > 0) count++;
		if (KILL_ENEMIES_02 > 0) count++;
		if (KILL_ENEMIES_03 > 0) count++;
		if (KILL_ENEMIES_04 > 0) count++;
		if (KILL_ENEMIES_05 > 0) count++;
		if (KILL_ENEMIES_06 > 0) count++;
		if (KILL_ENEMIES_07 > 0) count++;
		if (KILL_ENEMIES_08 > 0) count++;
		if (KILL_ENEMIES_09 > 0) count++;
		if (KILL_ENEMIES_10 > 0) count++;

		if (EAT_ENEMIES_01 > 0) count++;
		if (EAT_ENEMIES_02 > 0) count++;
		if (EAT_ENEMIES_03 > 0) count++;
		if (EAT_ENEMIES_04 > 0) count++;
		if (EAT_ENEMIES_05 > 0) count++;

		if (BLAST_ENEMIES_01 > 0) count++;
		if (BLAST_ENEMIES_02 > 0) count++;
		if (BLAST_ENEMIES_03 > 0) count++;
		if (BLAST_ENEMIES_04 > 0) count++;
		if (BLAST_ENEMIES_05 > 0) count++;
		
		return(count);
	}
	
	/*
	* Memo: check to see if achievements are unlocked or not.
	*/
	public static void  UpdateSocialGaming ()
	{
		// Does nothing unless the state is CONNECTED, which means the flags have been loaded for
		// the current player id. A mission completed while disconnected is still picked up on the
		// first call after sign-in, because every call compares each flag against the mission
		// table again.
		if (state != CONNECTED) 
		{
			return;
		}
		
		// Each block reads one slot of LoopHandler.missionsGlobalStatus and counts only the value
		// 1 as done. Across all 40 blocks, every index from 0 to 39 is used exactly once, so the
		// array needs at least 40 entries. For example, save-girls uses slots 0, 3, 8 … 39, and
		// run-miles uses slots 1, 4, 9 … 35.
		if (SAVE_GIRLS_01 == 0 && LoopHandler.missionsGlobalStatus [0] == 1)
		{
			// The flag is set before anything else, so later calls skip this block and the
			// achievement is reported at most once per loaded flag value.
			SAVE_GIRLS_01 = 1;
			// Saved under the same id-prefixed key the sign-in handlers read. PlayerPrefs.SetInt
			// alone does not write to disk; Unity does that on PlayerPrefs.Save or when the
			// application quits.
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_01_ACH_ID, SAVE_GIRLS_01);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				// The literal is this achievement's id on the service. It is unrelated to
				// SAVE_GIRLS_01_ACH_ID, which serves only as the local storage key.
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQAg", true);
			}
		}
		
		if (SAVE_GIRLS_02 == 0 && LoopHandler.missionsGlobalStatus [3] == 1)
		{
			SAVE_GIRLS_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_02_ACH_ID, SAVE_GIRLS_02);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQAw", true);
			}
		}
		
		if (SAVE_GIRLS_03 == 0 && LoopHandler.missionsGlobalStatus [8] == 1)
		{
			SAVE_GIRLS_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_03_ACH_ID, SAVE_GIRLS_03);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQBA", true);
			}
		}
			
		if (SAVE_GIRLS_04 == 0 && LoopHandler.missionsGlobalStatus [10] == 1)
		{
			SAVE_GIRLS_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_04_ACH_ID, SAVE_GIRLS_04);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQBQ", true);
			}
		}
			
		if (SAVE_GIRLS_05 == 0 && LoopHandler.missionsGlobalStatus [12] == 1)
		{
			SAVE_GIRLS_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_05_ACH_ID, SAVE_GIRLS_05);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQBg", true);
			}
		}
			
		if (SAVE_GIRLS_06 == 0 && LoopHandler.missionsGlobalStatus [16] == 1)
		{
			SAVE_GIRLS_06 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_06_ACH_ID, SAVE_GIRLS_06);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQCA", true);
			}
		}
		
		if (SAVE_GIRLS_07 == 0 && LoopHandler.missionsGlobalStatus [25] == 1)
		{
			SAVE_GIRLS_07 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_07_ACH_ID, SAVE_GIRLS_07);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQCQ", true);
			}
		}
			
		if (SAVE_GIRLS_08 == 0 && LoopHandler.missionsGlobalStatus [27] == 1)
		{
			SAVE_GIRLS_08 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_08_ACH_ID, SAVE_GIRLS_08);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQCg", true);
			}
		}
			
		if (SAVE_GIRLS_09 == 0 && LoopHandler.missionsGlobalStatus [32] == 1)
		{
			SAVE_GIRLS_09 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_09_ACH_ID, SAVE_GIRLS_09);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQCw", true);
			}
		}
			
		if (SAVE_GIRLS_10 == 0 && LoopHandler.missionsGlobalStatus [39] == 1)
		{
			SAVE_GIRLS_10 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + SAVE_GIRLS_10_ACH_ID, SAVE_GIRLS_10);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQDA", true);
			}
		}
		
		/////////////////////////////////////////////////////////////////////
		
		if (RUN_MILES_01 == 0 && LoopHandler.missionsGlobalStatus [1] == 1)
		{
			RUN_MILES_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_01_ACH_ID, RUN_MILES_01);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQDQ", true);
			}
		}
		
		if (RUN_MILES_02 == 0 && LoopHandler.missionsGlobalStatus [4] == 1)
		{
			RUN_MILES_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_02_ACH_ID, RUN_MILES_02);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQDg", true);
			}
		}
		
		if (RUN_MILES_03 == 0 && LoopHandler.missionsGlobalStatus [9] == 1)
		{
			RUN_MILES_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_03_ACH_ID, RUN_MILES_03);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQDw", true);
			}
		}
			
		if (RUN_MILES_04 == 0 && LoopHandler.missionsGlobalStatus [15] == 1)
		{
			RUN_MILES_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_04_ACH_ID, RUN_MILES_04);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQEA", true);
			}
		}
			
		if (RUN_MILES_05 == 0 && LoopHandler.missionsGlobalStatus [17] == 1)
		{
			RUN_MILES_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_05_ACH_ID, RUN_MILES_05);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQEQ", true);
			}
		}
			
		if (RUN_MILES_06 == 0 && LoopHandler.missionsGlobalStatus [20] == 1)
		{
			RUN_MILES_06 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_06_ACH_ID, RUN_MILES_06);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQEg", true);
			}
		}
		
		if (RUN_MILES_07 == 0 && LoopHandler.missionsGlobalStatus [23] == 1)
		{
			RUN_MILES_07 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_07_ACH_ID, RUN_MILES_07);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQEw", true);
			}
		}
			
		if (RUN_MILES_08 == 0 && LoopHandler.missionsGlobalStatus [28] == 1)
		{
			RUN_MILES_08 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_08_ACH_ID, RUN_MILES_08);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQFA", true);
			}
		}

		if (RUN_MILES_09 == 0 && LoopHandler.missionsGlobalStatus [31] == 1)
		{
			RUN_MILES_09 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_09_ACH_ID, RUN_MILES_09);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQFQ", true);
			}
		}
			
		if (RUN_MILES_10 == 0 && LoopHandler.missionsGlobalStatus [35] == 1)
		{
			RUN_MILES_10 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + RUN_MILES_10_ACH_ID, RUN_MILES_10);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQFg", true);
			}
		}
		
		/////////////////////////////////////////////////////////////////////
		
		if (KILL_ENEMIES_01 == 0 && LoopHandler.missionsGlobalStatus [2] == 1)
		{
			// The kill-enemies group uses slots 2, 6, 11, 14, 18, 22, 26, 29, 34 and 36.
			KILL_ENEMIES_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_01_ACH_ID, KILL_ENEMIES_01);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQFw", true);
			}
		}
		
		if (KILL_ENEMIES_02 == 0 && LoopHandler.missionsGlobalStatus [6] == 1)
		{
			KILL_ENEMIES_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_02_ACH_ID, KILL_ENEMIES_02);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQGA", true);
			}
		}
		
		if (KILL_ENEMIES_03 == 0 && LoopHandler.missionsGlobalStatus [11] == 1)
		{
			KILL_ENEMIES_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_03_ACH_ID, KILL_ENEMIES_03);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQGQ", true);
			}
		}
			
		if (KILL_ENEMIES_04 == 0 && LoopHandler.missionsGlobalStatus [14] == 1)
		{
			KILL_ENEMIES_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_04_ACH_ID, KILL_ENEMIES_04);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQGg", true);
			}
		}
			
		if (KILL_ENEMIES_05 == 0 && LoopHandler.missionsGlobalStatus [18] == 1)
		{
			KILL_ENEMIES_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_05_ACH_ID, KILL_ENEMIES_05);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQGw", true);
			}
		}
			
		if (KILL_ENEMIES_06 == 0 && LoopHandler.missionsGlobalStatus [22] == 1)
		{
			KILL_ENEMIES_06 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_06_ACH_ID, KILL_ENEMIES_06);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQHA", true);
			}
		}
		
		if (KILL_ENEMIES_07 == 0 && LoopHandler.missionsGlobalStatus [26] == 1)
		{
			KILL_ENEMIES_07 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_07_ACH_ID, KILL_ENEMIES_07);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQHQ", true);
			}
		}
			
		if (KILL_ENEMIES_08 == 0 && LoopHandler.missionsGlobalStatus [29] == 1)
		{
			KILL_ENEMIES_08 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_08_ACH_ID, KILL_ENEMIES_08);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQHg", true);
			}
		}
		
		if (KILL_ENEMIES_09 == 0 && LoopHandler.missionsGlobalStatus [34] == 1)
		{
			KILL_ENEMIES_09 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_09_ACH_ID, KILL_ENEMIES_09);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQHw", true);
			}
		}
			
		if (KILL_ENEMIES_10 == 0 && LoopHandler.missionsGlobalStatus [36] == 1)
		{
			KILL_ENEMIES_10 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + KILL_ENEMIES_10_ACH_ID, KILL_ENEMIES_10);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQIA", true);
			}
		}
		
		/////////////////////////////////////////////////////////////////////

		if (EAT_ENEMIES_01 == 0 && LoopHandler.missionsGlobalStatus [5] == 1)
		{
			// The eat-enemies group uses slots 5, 19, 24, 33 and 38.
			EAT_ENEMIES_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + EAT_ENEMIES_01_ACH_ID, EAT_ENEMIES_01);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQIQ", true);
			}
		}
		
		if (EAT_ENEMIES_02 == 0 && LoopHandler.missionsGlobalStatus [19] == 1)
		{
			EAT_ENEMIES_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + EAT_ENEMIES_02_ACH_ID, EAT_ENEMIES_02);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQIg", true);
			}
		}
			
		if (EAT_ENEMIES_03 == 0 && LoopHandler.missionsGlobalStatus [24] == 1)
		{
			EAT_ENEMIES_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + EAT_ENEMIES_03_ACH_ID, EAT_ENEMIES_03);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQIw", true);
			}
		}
		
		if (EAT_ENEMIES_04 == 0 && LoopHandler.missionsGlobalStatus [33] == 1)
		{
			EAT_ENEMIES_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + EAT_ENEMIES_04_ACH_ID, EAT_ENEMIES_04);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQJA", true);
			}
		}

		if (EAT_ENEMIES_05 == 0 && LoopHandler.missionsGlobalStatus [38] == 1)
		{
			EAT_ENEMIES_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + EAT_ENEMIES_05_ACH_ID, EAT_ENEMIES_05);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQJQ", true);
			}
		}

		/////////////////////////////////////////////////////////////////////

		if (BLAST_ENEMIES_01 == 0 && LoopHandler.missionsGlobalStatus [7] == 1)
		{
			// The blast-enemies group uses slots 7, 13, 21, 30 and 37. Its last block finishes the
			// pass over all 40 achievements.
			BLAST_ENEMIES_01 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + BLAST_ENEMIES_01_ACH_ID, BLAST_ENEMIES_01);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQJg", true);
			}
		}
		
		if (BLAST_ENEMIES_02 == 0 && LoopHandler.missionsGlobalStatus [13] == 1)
		{
			BLAST_ENEMIES_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + BLAST_ENEMIES_02_ACH_ID, BLAST_ENEMIES_02);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQJw", true);
			}
		}

		if (BLAST_ENEMIES_03 == 0 && LoopHandler.missionsGlobalStatus [21] == 1)
		{
			BLAST_ENEMIES_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + BLAST_ENEMIES_03_ACH_ID, BLAST_ENEMIES_03);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQKA", true);
			}
		}
		
		if (BLAST_ENEMIES_04 == 0 && LoopHandler.missionsGlobalStatus [30] == 1)
		{
			BLAST_ENEMIES_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + BLAST_ENEMIES_04_ACH_ID, BLAST_ENEMIES_04);
			
			if (platform == GAME_CENTER) 
			{
			}
			else if (platform == PLAY_GAMES) 
			{
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQKQ", true);
			}
		}
			
		if (BLAST_ENEMIES_05 == 0 && LoopHandler.missionsGlobalStatus [37] == 1)
		{
			BLAST_ENEMIES_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + BLAST_ENEMIES_05_ACH_ID, BLAST_ENEMIES_05);
			
			if (platform == GAME_CENTER) 
			{
				return;
			}
			else if (platform == PLAY_GAMES) 
			{
				// As in every block, the report is sent only on PLAY_GAMES. On other platforms the
				// flag and its PlayerPrefs value still change, so the achievement is recorded
				// locally without being reported.
				PlayGameServices.unlockAchievement ("CgkIktXo16IaEAIQKg", true);
			}
		}
	}
}
