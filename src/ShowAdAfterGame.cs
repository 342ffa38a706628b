/*
 * Keeps one persistent object that decides when to show an interstitial through AdmobAdManager,
 * based on a counter that manager holds. On first start it stores the day of the month in
 * PlayerPrefs and uses a higher threshold near that day. Later copies of the object destroy
 * themselves.
 */
using System;
using UnityEngine;

public class ShowAdAfterGame : MonoBehaviour
{
	public int currentScore;
	public int requiredScoreFirst3Days = 20;
	public int requiredScore = 14;

  public static ShowAdAfterGame Instance { get; set; }

	// Use this for initialization
	void Start ()
	{
        // The first instance claims the static slot and survives scene loads; any later one is
        // removed.
        if (Instance == null)
        {
            Instance = this;
            if (AdmobAdManager.Instance)
            {
                AdmobAdManager.Instance.LoadNewInterstitial();
            }
            DontDestroyOnLoad(gameObject);

            // Only the day of the month is stored, not the month or year.
            DateTime time = System.DateTime.Now;
            int day = time.Day;
            if (PlayerPrefs.HasKey("AdStartingDay"))
            {
                // if exists compare actual date with this day
                int beginningDay = PlayerPrefs.GetInt("AdStartingDay");
                // The first-days threshold applies while today is within 3 days of the stored day,
                // unless the stored day is 28 or later and today is past the 2nd. With the
                // defaults, stored 10 and today 12 keep 20; today 15 leaves 14.
                if (Math.Abs(beginningDay - day) > 3 || (beginningDay >= 28 && day > 2))
                {
                }
                else
                {
                    requiredScore = requiredScoreFirst3Days;
                }
            }
            else
            {
                PlayerPrefs.SetInt("AdStartingDay", day);
                requiredScore = requiredScoreFirst3Days;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void TryToShowAdd()
    {
        currentScore = AdmobAdManager.Instance.GetAdsCounter();

        // currentScore is an int copy of the manager's counter, so zeroing it below only changes
        // this field.
        if(currentScore >= requiredScore)
        {
            Debug.Log("Show Ad");

            currentScore = 0;
            AdmobAdManager.Instance.ShowInterstitial();
        }
    }

    public void IncreaseScore(int value)
    {
        // The field is read before the increase, so it lags the manager's counter by value.
        currentScore = AdmobAdManager.Instance.GetAdsCounter();

        AdmobAdManager.Instance.IncreaseCounter(value);
    }
}
