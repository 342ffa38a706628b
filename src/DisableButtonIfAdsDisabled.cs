/*
 * Hides its own object once ads are switched off, checking the stored "Ads" preference every
 * second while the object stays active.
 */
using System.Collections;
using UnityEngine;

public class DisableButtonIfAdsDisabled : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(KeepCheckingForAdsEnabled());
    }

    private IEnumerator KeepCheckingForAdsEnabled()
    {
        while (true)
        {
            // A missing key reads as 1, so the object stays visible until ads are explicitly set
            // to 0.
            if (PlayerPrefs.GetInt("Ads", 1) == 0)
            {
                this.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
