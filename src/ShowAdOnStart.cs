/*
 * At start, acts only when the "Ads" pref is 1 and the manager exists. It shows an interstitial
 * once the stored "AdsCounter" reaches requiredAdCounter; otherwise it adds one to the counter and
 * loads the next interstitial.
 */
using UnityEngine;

public class ShowAdOnStart : MonoBehaviour
{
	// Use this for initialization
	public int requiredAdCounter = 3;
	void Start ()
	{
        if (PlayerPrefs.GetInt("Ads") == 1 && AdmobAdManager.Instance)
        {
            if (PlayerPrefs.GetInt("AdsCounter") >= requiredAdCounter)
            {
                AdmobAdManager.Instance.ShowInterstitial();
            }
            else
            {
                AdmobAdManager.Instance.IncreaseCounter(1);
                AdmobAdManager.Instance.LoadNewInterstitial();
            }
        }
    }
}
