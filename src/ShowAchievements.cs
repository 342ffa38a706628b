/*
 * Opens the achievements UI when signed in; otherwise it only starts sign-in.
 */
using UnityEngine;

public class ShowAchievements : MonoBehaviour
{
    public void ShowAchievementsNow()
    {
        if (!Social.localUser.authenticated)
        {
            GooglePlayManager.Instance.SignInNow();
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }
}
