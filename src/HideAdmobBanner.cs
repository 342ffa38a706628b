/*
 * Hides the ad manager's banner when called, doing nothing if no manager exists.
 */
using UnityEngine;

public class HideAdmobBanner : MonoBehaviour
{
    public void HideBannerNow()
    {
        if (AdmobAdManager.Instance)
        {
            AdmobAdManager.Instance.HideBanner();
        }
    }
}
