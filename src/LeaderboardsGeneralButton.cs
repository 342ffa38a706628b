/*
 * Opens the Play Games leaderboard UI when signed in; otherwise it only starts sign-in, and the
 * leaderboard is not shown after sign-in finishes.
 */
using GooglePlayGames;
using UnityEngine;

public class LeaderboardsGeneralButton : MonoBehaviour
{
    public string leaderboardID;

    public void ShowAllLeaderboards()
    {
        if (!Social.localUser.authenticated)
        {
            GooglePlayManager.Instance.SignInNow();
        }
        else
        {
            // An empty ID opens the list of all leaderboards; any other value opens that one
            // leaderboard.
            if(leaderboardID == string.Empty)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
            }
            else
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
            }
            
        }
    }
}
