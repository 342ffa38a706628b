using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdmobAdManager : MonoBehaviour
{
	// Admob Banner Ids, set in the inspector
	public string bannerID;
	public string bannerID_IOS;

	// Admob interstitial Ids, set in the inspector
	public string interstitialID;
	public string interstitialID_IOS;

	private BannerView bannerView;
	private InterstitialAd interstitial;

	public bool canUseUnityInterstitials = true;
	public string unityAdsID = "video";

	/// <summary>
	/// Call this static instance in any script to get the admobadmanager instance and show ads.
	/// </summary>
	/// <value>The instance.</value>
	public static AdmobAdManager Instance { set; get;}

	private void Start()
	{
		// Singleton
		if(Instance == null)
		{
			// The first run counts as ads enabled, so later GetInt("Ads") calls without a default
			// read 1.
			if(!PlayerPrefs.HasKey("Ads"))
			{
				PlayerPrefs.SetInt("Ads", 1);
			}

			if(PlayerPrefs.GetInt("Ads") == 1)
			{
				PlayerPrefs.SetInt("AdStartup", 1);
			}

			// Setup Singleton
			Instance = this;
			// Keeps this manager alive across scene loads, which is what makes Instance usable
			// from every scene.
			DontDestroyOnLoad(gameObject);

			// On iPhone the iOS ids stand in for the Android ones everywhere below.
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				bannerID = bannerID_IOS;
				interstitialID = interstitialID_IOS;
			}

			// Must be created before LoadNewInterstitial, which calls interstitial.IsLoaded()
			// first.
			interstitial = new InterstitialAd(interstitialID);

			bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);

			// Load interstitial
			LoadNewInterstitial();
		}
		else
		{
			// If Admob ad manager is already an instance there is one in the scene destroy the extra
			Destroy(this.gameObject);
			return;
		}
	}

	/// <summary>
	/// Shows the banner.
	/// </summary>
	public void ShowBanner(AdPosition bannerPosition)
	{
		Debug.Log("attempt to show Banner");
		if(PlayerPrefs.GetInt("Ads", 1) == 1)
		{
			Debug.Log("showBanner...");
			// Each call destroys the previous view and builds a fresh one in the requested position,
			// so it still works after HideBanner has destroyed the previous one.
			bannerView.Destroy();
			bannerView = new BannerView(bannerID, AdSize.Banner, bannerPosition);

			// Create an ad request
			AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true)
				//TAGS
				.AddKeyword("Game").AddKeyword("Games")
				.AddKeyword("Kids").AddKeyword("Children")
				.AddKeyword("Platformer").AddKeyword("Cute")
				.AddKeyword("Singleplayer")
				.AddKeyword("Apps").AddKeyword("Arcade").AddKeyword("Adventure").AddKeyword("Mobile")
				.AddKeyword("Taxi")
				.Build();

			// Load the banner with the request
			bannerView.LoadAd(request);

			bannerView.Show();
		}
	}

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public void HideBanner()
	{
		//hide the banner
		Debug.Log("hide Banner");
		bannerView.Hide ();
		bannerView.Destroy ();
	}

	/// <summary>
	/// Shows the interstitial add.
	/// </summary>
	public void ShowInterstitial()
	{
		Debug.Log("attempt to show Interstitial");
		if(PlayerPrefs.GetInt("Ads", 1) == 1)
		{
			// Admob comes first. Unity Ads is used only when no Admob ad is loaded.
			if(interstitial.IsLoaded())
			{
				interstitial.Show();

				// reset the counter so we can track the number of times we showed an ad
				PlayerPrefs.SetInt("AdsCounter", 0);
			}
			else if(canUseUnityInterstitials && Advertisement.IsReady(unityAdsID))
			{
				Advertisement.Show(unityAdsID);
			}
			// Load a new interstitial for the next time
			LoadNewInterstitial();
		}
	}

	/// <summary>
	/// Loads the new interstitial.
	/// </summary>
	public void LoadNewInterstitial()
	{
		// An already loaded ad is kept rather than replaced.
		if(!interstitial.IsLoaded() && PlayerPrefs.GetInt("Ads", 1) == 1)
		{
			interstitial.Destroy();
			interstitial = new InterstitialAd(interstitialID);

			HashSet<string> setKeywords = new HashSet<string>();
			setKeywords.Add("game");
			setKeywords.Add("games");
			setKeywords.Add("male game");
			setKeywords.Add("female game");
			setKeywords.Add("child");
			// Create an ad request
			AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true)
				//TAGS
				.AddKeyword("Game").AddKeyword("Games")
				.AddKeyword("Kids").AddKeyword("Children")
				.AddKeyword("Platformer").AddKeyword("Cute")
				.AddKeyword("Singleplayer")
				.AddKeyword("Apps").AddKeyword("Arcade").AddKeyword("Adventure").AddKeyword("Mobile")
				.AddKeyword("Taxi")
				.Build();

			// Load the interstitial with the request
			interstitial.LoadAd (request);
		}
	}

	public void IncreaseCounter(int value)
	{
		// Views are counted only while ads are enabled.
		if( PlayerPrefs.GetInt("Ads") == 1)
		{
			int adValue = PlayerPrefs.GetInt("AdsCounter");
			PlayerPrefs.SetInt("AdsCounter", adValue + value);
		}
	}

    public int GetAdsCounter()
    {
        // Reads 0 when nothing has been stored yet.
        int adValue = PlayerPrefs.GetInt("AdsCounter");
        return adValue;
    }

	/// <summary>
	/// Interstitials the is ready.
	/// </summary>
	//returns is the interstitial ad is loaded
	public bool interstitialIsReady()
	{
		return interstitial.IsLoaded();
	}
}
