/*
 * A singleton that lives across scene loads and handles Google Play Games sign-in and sign-out,
 * reporting each stage to listeners through four delegate fields. Awake keeps the first instance
 * and destroys later ones, then signs in automatically if the last session was signed in or on the
 * very first run. A successful sign-in saves a PlayerPrefs flag and, once per install, reports the
 * saved local high score. A failed one shows a failure canvas. Sign-out clears the flag, so the
 * next launch does not sign in automatically.
 */
using TMPro;
using UnityEngine;

using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine.SceneManagement;

public class GooglePlayManager : MonoBehaviour
{

    public static GooglePlayManager Instance;
    
    public GameObject failedLoginCanvasPrefab;

    public delegate void OnLoggingInDelegate();
    public OnLoggingInDelegate onLoggingInDelegate;

    public delegate void OnSignInSuccessDelegate();
    public OnSignInSuccessDelegate onSignInSuccessDelegate;

    public delegate void OnSignInFailedDelegate();
    public OnSignInFailedDelegate onSignInFailedDelegate;

    public delegate void OnSignOutDelegate();
    public OnSignOutDelegate onSignOutDelegate;

    void Awake()
    {

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            // The return stops a duplicate from starting a second sign-in before it is destroyed.
            return;
        }
        
        // "FirstSocialLogin" defaults to 1 when unset, so the first run always tries to sign in;
        // it is set to 0 just below.
        if(PlayerPrefs.GetInt("AuthenticateUser") == 1 || PlayerPrefs.GetInt("FirstSocialLogin", 1) == 1)
        {
            SignInNow();
        }

        PlayerPrefs.SetInt("FirstSocialLogin", 0);
        
    }

    public void SignInNow()
    {
        // If the user is already authenticated nothing happens, and no delegate fires.
        if (!Social.localUser.authenticated)
        {
            PlayGamesPlatform.DebugLogEnabled = true;

            // Activate makes Play Games the Social.Active platform, which SignOutNow casts to
            // PlayGamesPlatform.
            PlayGamesPlatform.Activate();

            if (onLoggingInDelegate != null)
            {
                // Listeners hear about the attempt at once; the result arrives later in the
                // Authenticate callback.
                onLoggingInDelegate.Invoke();
            }

            Debug.Log("logging in");
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("logged into google play: " + success.ToString());
                    PlayerPrefs.SetInt("AuthenticateUser", 1);

                    // Runs at most once, because ReportHighscoresOnFirstLogin sets the flag
                    // whatever the report returns.
                    if (PlayerPrefs.GetInt("HighscoreReportedAfterUpdate", 0) == 0)
                    {
                        ReportHighscoresOnFirstLogin();
                    }


                    if (onSignInSuccessDelegate != null)
                    {
                        onSignInSuccessDelegate.Invoke();
                    }

                }
                else
                {
                    Debug.Log("logged into google play: " + success.ToString());
                    
                    // SetActive is called on the referenced object itself; nothing is
                    // instantiated.
                    if (failedLoginCanvasPrefab)
                    {
                        failedLoginCanvasPrefab.SetActive(true);
                    }

                    if (onSignInFailedDelegate != null)
                    {
                        onSignInFailedDelegate.Invoke();
                    }
                }
            });
        }
    }

    public void ReportHighscoresOnFirstLogin()
    {
        int currHighscore = PlayerPrefs.GetInt("Highscore", 0);
        // A stored score of 0 is not reported, and the report's result is ignored.
        if (currHighscore > 0)
        {
            Social.ReportScore(currHighscore, "YOUR_LEADERBOARD_ID", (bool success) =>
            {
            });
        }

        PlayerPrefs.SetInt("HighscoreReportedAfterUpdate", 1);
    }

    public void SignInOrOutNow()
    {
        if (!Social.localUser.authenticated)
        {
            SignInNow();
        }
        else
        {
            SignOutNow();
        }
    }

    public void SignOutNow()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        // Clearing the flag stops Awake from signing in automatically on the next launch.
        PlayerPrefs.SetInt("AuthenticateUser", 0);
        if (onSignOutDelegate != null)
        {
            onSignOutDelegate.Invoke();
        }
    }

}
