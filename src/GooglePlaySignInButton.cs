/*
 * Shows the Play Games sign-in state on a UI button by changing its colour and label whenever one
 * of the manager's four delegates fires, and forwards clicks to the manager's sign-in/out toggle.
 * It subscribes in Start and unsubscribes in OnDestroy, so GooglePlayManager.Instance must exist
 * at both times.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GooglePlaySignInButton : MonoBehaviour
{
    Button myButton;

    public TextMeshProUGUI infoText;

    private void Start()
    {
        // If there is no Button component this is null, and the handlers below skip the colour
        // change.
        myButton = GetComponent<Button>();

        // Only later changes are shown; the state at the moment of subscribing is not applied.
        GooglePlayManager.Instance.onLoggingInDelegate += ShowLoggingInGraphics;
        GooglePlayManager.Instance.onSignInSuccessDelegate += ShowLoginSuccessGraphics;
        GooglePlayManager.Instance.onSignInFailedDelegate += ShowLoginFailedGraphics;
        GooglePlayManager.Instance.onSignOutDelegate += ShowLoggedOutGraphics;
    }

    private void OnDestroy()
    {
        // The manager outlives this button's scene.
        GooglePlayManager.Instance.onLoggingInDelegate -= ShowLoggingInGraphics;
        GooglePlayManager.Instance.onSignInSuccessDelegate -= ShowLoginSuccessGraphics;
        GooglePlayManager.Instance.onSignInFailedDelegate -= ShowLoginFailedGraphics;
        GooglePlayManager.Instance.onSignOutDelegate -= ShowLoggedOutGraphics;
    }

    void ShowLoginSuccessGraphics()
    {
        if (myButton)
        {
            myButton.image.color = Color.white;
        }

        if (infoText)
        {
            infoText.text = "Connected";
        }
    }
    void ShowLoggingInGraphics()
    {
        if (myButton)
        {
            myButton.image.color = Color.yellow;
        }

        if (infoText)
        {
            infoText.text = "Connecting...";
        }
    }

    void ShowLoginFailedGraphics()
    {
        if (myButton)
        {
            myButton.image.color = Color.red;
        }
        if (infoText)
        {
            infoText.text = "Sign in failed.";
        }
    }

    void ShowLoggedOutGraphics()
    {
        if (myButton)
        {
            // Logged out uses the same yellow as connecting; only the text tells them apart.
            myButton.image.color = Color.yellow;
        }

        if (infoText)
        {
            infoText.text = "Disconnected";
        }
    }

    public void SignInOrOut()
    {
        GooglePlayManager.Instance.SignInOrOutNow();
    }

}
