/*
 * Keeps the player's coin balance in step with the server's point balance, using Unity's
 * PlayerPrefs as the local store. TapPointsLoaded and TapPointsLoadedError each act only on the
 * first load after connecting, and they share the tapjoyConnectCalled and tapjoyLoadCalled flags.
 * A successful rewarded video adds coins locally and on the server. The video start and finish
 * callbacks pause and resume music on iOS.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
    public virtual void TapPointsLoaded(string message)
    {
        // Go on only when connect has run and no load has been handled yet, so a repeated callback
        // changes nothing.
        if (!(tapjoyConnectCalled)
                || tapjoyConnectCalled
                    && tapjoyLoadCalled
            ) return;
        // The message text carries the server's point balance as an integer.
        int serverCoins = UnityScript.Lang.UnityBuiltins.parseInt(message);
        // When a fetch is pending, the server balance is added to the local one once, and
        // need_coins is set to 2.
        if (needFetchingCoins)
        {
            availableCoins += serverCoins;
            needFetchingCoins = false;
            PlayerPrefs.SetInt("need_coins", 2);
        }
        else
        {
            // Otherwise the stored local balance wins, and the server is moved by the difference.
            // With 50 stored and 30 on the server, 20 points are awarded to the server.
            availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
            if (availableCoins > serverCoins)
            {
                TapjoyPlugin.AwardTapPoints(availableCoins - serverCoins);
            }
            else if (availableCoins < serverCoins)
            {
                TapjoyPlugin.SpendTapPoints(serverCoins - availableCoins);
            }
        }
        PlayerPrefs.SetInt("availableCoins", availableCoins);
        PlayerPrefs.Save();
        textCoinsAvailable01.text = string.Empty + availableCoins;
        textCoinsAvailable02.text = string.Empty + availableCoins;
        textCoinsAvailable03.text = string.Empty + availableCoins;
        lastAvailableCoins = availableCoins;
        tapjoyLoadCalled = true;
    }

    /// <summary>
    /// On a load error the stored balance is shown unchanged, and the load still counts as handled.
    /// </summary>
    public virtual void TapPointsLoadedError(string message)
    {
        if (!(tapjoyConnectCalled)
                || tapjoyConnectCalled
                    && tapjoyLoadCalled
            ) return;
        availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
        textCoinsAvailable01.text = string.Empty + availableCoins;
        textCoinsAvailable02.text = string.Empty + availableCoins;
        textCoinsAvailable03.text = string.Empty + availableCoins;
        lastAvailableCoins = availableCoins;
        tapjoyLoadCalled = true;
    }

    public virtual void OnV4VCResult(bool success, string name, int amount)
    {
        if (success)
        {
            availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
            availableCoins += amount;
            // The same amount goes to the server so that both balances stay equal.
            TapjoyPlugin.AwardTapPoints(amount);
            PlayerPrefs.SetInt("availableCoins", availableCoins);
            PlayerPrefs.Save();
        }
    }

    public virtual void OnVideoStarted()
    {
        if (devicePlatform == PLATFORM_IOS
                && enableMusic == 1
            ) AudioManager.PauseMusic();
    }

    public virtual void OnVideoFinished()
    {
        // The menu track resumes outside play, game-over and pause. In play or game-over the
        // in-game track resumes, and in pause no music resumes.
        if (devicePlatform == PLATFORM_IOS
                && enableMusic == 1
            ) if (loopMainState != PLAY_STATE
                        && loopMainState != GAMEOVER_STATE
                        && loopMainState != PAUSE_STATE
                ) AudioManager.PlayMusic(AudioManager.MENU_MUSIC); else if (loopMainState != PAUSE_STATE
            ) AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
    }
}
