using UnityEngine;

public class ShowStoreWebsite : MonoBehaviour
{
	private string storeURL;

	public string appStoreID;

    public ShowStoreWebsite()
    {
    }

    // Use this for initialization
    void Start ()
	{
		//Build our reviewURL for Android
		storeURL = "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

    //When the user taps the Review button,
    //Load our Store Website in the device's default browser
    public void ShowWebsite()
	{
		Debug.Log ("Rate App: "+storeURL);
		//Android - Start website in device's default browser
		Application.OpenURL (storeURL);
		
		// Marks the app as rated as soon as the store page opens; no actual rating is confirmed.
		PlayerPrefs.SetInt ("AppAlreadyRated", 1);
	}
}
