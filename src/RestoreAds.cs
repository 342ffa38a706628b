using UnityEngine;

public class RestoreAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Shows nothing by itself. Ads come back on the next ShowBanner or ShowInterstitial call.
    /// </summary>
    public void RestoreAdsNow()
    {
        // restore the ads in player prefs
        PlayerPrefs.SetInt("Ads", 1);
    }
}
