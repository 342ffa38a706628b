using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a UI button interactable only while the manager reports an interstitial ready, and shows
/// the interstitial when pressed.
/// </summary>
public class ShowInterstitial : MonoBehaviour {
	private void Update () {
	    GetComponent<Button>().interactable = AdmobAdManager.Instance.interstitialIsReady();
	}

	public void ShowInterstitialNow()
	{
	    AdmobAdManager.Instance.ShowInterstitial();
	}
}
