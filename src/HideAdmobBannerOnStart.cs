/*
 * Hides the ad manager's banner as this object starts, if a manager exists.
 */
using UnityEngine;

public class HideAdmobBannerOnStart : MonoBehaviour
{
    private void Start()
    {
        if (AdmobAdManager.Instance)
        {
            AdmobAdManager.Instance.HideBanner();
        }
    }
}
