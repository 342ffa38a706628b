/*
 * Turns ads off by storing 0 under "Ads", hides any current banner, then shows an optional panel
 * if one is assigned.
 */
using UnityEngine;

public class RemoveAdsScript : MonoBehaviour
{
    public GameObject panelToActivate;

    public void RemoveAdsNow()
    {
        // delete the ads from the player prefs
        PlayerPrefs.SetInt("Ads", 0);
        Debug.Log("Ads removed");
        if (AdmobAdManager.Instance)
        {
            AdmobAdManager.Instance.HideBanner();
        }
        if (panelToActivate)
        {
            panelToActivate.SetActive(true);
        }
    }
}
