/*
 * Drives the game's service components inside the test engine and checks them through the global
 * state they change: Time.timeScale, PlayerPrefs keys, Engine.Log lines, banner and sign-in flags,
 * and audio settings. Each test adds components with Add<T>, advances with Engine.Frame or
 * Engine.Run, then asserts. Engine.Reset gives a fresh start partway through a test, but saved
 * preferences outlive it, which is how a second start sees what the first one stored. Steps inside
 * a test build on each other's stored values, so their order matters.
 */
using System;
using GoogleMobileAds.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : EngineTest
{
    /// <summary>
    /// Makes an inactive object, so a later assertion that it is active proves the component under
    /// test switched it on.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Counts log lines containing the text as a substring, so "shown" matches every interstitial
    /// line, whatever id follows.
    /// </summary>
    static int Logged(string text) => Engine.Log.FindAll(line => line.Contains(text)).Count;

    /// <summary>Waits out each pause of a tutorial and taps to go on.</summary>
    static void TapThroughPauses(int pauses)
    {
        // Each round waits until the next pause has frozen time, checks the scale is 0, then taps.
        // The run after the loop lets the step that follows the last tap finish.
        for (int i = 0; i < pauses; i++)
        {
            Engine.Run(7);
            Assert.Equal(0, Time.timeScale);
            Input.Click();
        }
        Engine.Run(7);
    }

    [Fact]
    public void TutorialsAndTime_PauseUntilATapThenAreDone()
    {
        Load("MainMenu");
        TimeManager time = Add<TimeManager>();
        time.startTimeScale = 1;
        // Turned off so that the time scale seen after each tap comes from the tutorial alone.
        time.normalTimeScaleOnInput = false;
        Tutorial tutorial = Add<Tutorial>();
        tutorial.firstText = Hidden("First");
        tutorial.secondText = Hidden("Second");
        tutorial.thirdText = Hidden("Third");
        tutorial.tutorialEnemy = Hidden("Enemy");
        Engine.Run(2);
        Assert.True(tutorial.firstText.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Three pauses, one per text. Afterwards the enemy is shown, the last text is hidden, the
        // done flag is stored and time runs at 1 again.
        TapThroughPauses(3);
        Assert.True(tutorial.tutorialEnemy.activeSelf);
        Assert.False(tutorial.thirdText.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
        Assert.Equal(1, Time.timeScale);
        // A tutorial button added once the tutorial is stored as done hides itself on its first
        // frame.
        TutorialButton button = Add<TutorialButton>();
        Engine.Frame();
        Assert.False(button.gameObject.activeSelf);

        TutorialMultiplayer multiplayer = Add<TutorialMultiplayer>();
        multiplayer.tutorialBubble1 = Hidden("Bubble1");
        multiplayer.tutorialBubble2 = Hidden("Bubble2");
        Engine.Run(1);
        Assert.True(multiplayer.tutorialBubble1.activeSelf);
        // The multiplayer tutorial pauses twice and stores both of its done keys.
        TapThroughPauses(2);
        Assert.False(multiplayer.tutorialBubble2.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MultiplayerBasicTutorialDone"));
        Assert.Equal(1, PlayerPrefs.GetInt("MultiplayerTutorialScoreRaceDone"));

        // Time is forced to 0 so that the return to 1 can only come from SetReady.
        Time.timeScale = 0;
        ReadyButton ready = Add<ReadyButton>();
        ready.SetReady();
        Assert.Equal(1, Time.timeScale);
        Assert.False(ready.gameObject.activeSelf);
    }

    [Fact]
    public void TimeManager_StartsSlowRampsOnInputPausesAndResumesAfterAWait()
    {
        TimeManager time = Add<TimeManager>();
        time.startTimeScale = 0;
        Engine.Frame();
        // With a start scale of 0, time stays frozen until input arrives.
        Assert.Equal(0, Time.timeScale);
        Input.Click();
        Engine.Run(0.5f);
        // Half a second after the click the ramp is partway, and 1.1 seconds in total reaches 1.
        Assert.InRange(Time.timeScale, 0.2f, 0.8f);
        Engine.Run(0.6f);
        Assert.Equal(1, Time.timeScale);

        time.PauseGame();
        time.GoToNormalScaleAfterTime(1);
        // The delayed resume still shows 0 at 0.9 seconds and 1 by 2.1 seconds.
        Engine.Run(0.9f);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(1.2f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Ads_BannerInterstitialsCounterAndRemoval()
    {
        AdmobAdManager ads = Add<AdmobAdManager>();
        // A tenth of a second lets start-up run: it stores AdStartup and has an interstitial
        // ready.
        Engine.Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("AdStartup"));
        Assert.True(ads.interstitialIsReady());
        ads.ShowBanner(AdPosition.Bottom);
        Assert.True(BannerView.Last.IsShowing);
        Assert.Equal(AdPosition.Bottom, BannerView.Last.Position);
        Add<HideAdmobBannerOnStart>();
        Engine.Frame();
        Assert.False(BannerView.Last.IsShowing);
        ads.ShowBanner(AdPosition.Top);
        Add<HideAdmobBanner>().HideBannerNow();
        Assert.False(BannerView.Last.IsShowing);

        // With an interstitial ready, the button stays interactable.
        Button showButton = Add<ShowInterstitial>().gameObject.AddComponent<Button>();
        Engine.Frame();
        Assert.True(showButton.interactable);
        // A stored counter of 2 is reset to 0 by the interstitial shown on demand.
        PlayerPrefs.SetInt("AdsCounter", 2);
        showButton.GetComponent<ShowInterstitial>().ShowInterstitialNow();
        Assert.Equal(1, Logged("Interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));

        // With the counter at 0, showing on start only raises it to 1. At 3, the next start shows
        // the second interstitial.
        Add<ShowAdOnStart>();
        Engine.Run(0.1f);
        Assert.Equal(1, ads.GetAdsCounter());
        PlayerPrefs.SetInt("AdsCounter", 3);
        Add<ShowAdOnStart>();
        Engine.Run(0.1f);
        Assert.Equal(2, Logged("Interstitial shown"));

        ShowAdAfterGame afterGame = Add<ShowAdAfterGame>();
        Engine.Run(0.1f);
        // The stored count is set to 19 and the score raised by 1 before the attempt, which then
        // shows the third interstitial.
        PlayerPrefs.SetInt("AdsCounter", 19);
        afterGame.IncreaseScore(1);
        afterGame.TryToShowAdd();
        Assert.Equal(3, Logged("Interstitial shown"));

        RemoveAdsScript remove = Add<RemoveAdsScript>();
        remove.panelToActivate = Hidden("Thanks");
        GameObject adButton = Add<DisableButtonIfAdsDisabled>().gameObject;
        ads.ShowBanner(AdPosition.Top);
        // Removing ads hides the visible banner and opens the thanks panel at once. The ad button
        // disappears only after about a second.
        remove.RemoveAdsNow();
        Assert.False(BannerView.Last.IsShowing);
        Assert.True(remove.panelToActivate.activeSelf);
        Engine.Run(1.1f);
        Assert.False(adButton.activeSelf);
        // Restoring sets the Ads key back to 1.
        Add<RestoreAds>().RestoreAdsNow();
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));

        // On iPhone the iOS ids are asked for.
        Engine.Reset();
        Application.platform = RuntimePlatform.IPhonePlayer;
        ads = Add<AdmobAdManager>();
        ads.interstitialID_IOS = "ios";
        Engine.Run(0.1f);
        ads.ShowInterstitial();
        Assert.Equal(1, Logged("Interstitial shown: ios"));
    }

    [Fact]
    public void AdmobAdManager_WithAdsOffShowsAndCountsNothing()
    {
        // Ads set to 0 before start-up suppress the startup key, readiness, the banner, counting
        // and every interstitial.
        PlayerPrefs.SetInt("Ads", 0);
        AdmobAdManager ads = Add<AdmobAdManager>();
        Engine.Run(0.1f);
        Assert.False(PlayerPrefs.HasKey("AdStartup"));
        Assert.False(ads.interstitialIsReady());
        ads.ShowBanner(AdPosition.Top);
        Assert.False(BannerView.Last.IsShowing);
        ads.IncreaseCounter(5);
        Assert.Equal(0, ads.GetAdsCounter());
        ads.ShowInterstitial();
        Assert.Equal(0, Logged("shown"));
    }

    [Fact]
    public void ShowAdAfterGame_NeedsTheHigherCountInTheFirstDays()
    {
        // Day of the month, compared with the stored AdStartingDay.
        int today = DateTime.Now.Day;
        int Required(int? startingDay)
        {
            // Preferences outlive Engine.Reset, so they are cleared here to let each call start
            // from only the given day.
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            if (startingDay.HasValue) PlayerPrefs.SetInt("AdStartingDay", startingDay.Value);
            ShowAdAfterGame afterGame = Add<ShowAdAfterGame>();
            Engine.Frame();
            return afterGame.requiredScore;
        }
        Assert.Equal(20, Required(null));
        Assert.Equal(today, PlayerPrefs.GetInt("AdStartingDay"));
        Assert.Equal(20, Required(today));
        // The day ten away stays within 1 to 31. For example, on the 20th it is the 10th and on
        // the 5th it is the 15th. A start day that far from today gives 14, while no stored day or
        // today's day gives 20.
        Assert.Equal(14, Required(today > 15 ? today - 10 : today + 10));
    }

    [Fact]
    public void GooglePlayGames_SignInReportSignOutAndButtons()
    {
        // The stored high score is reported on the first sign-in.
        PlayerPrefs.SetInt("Highscore", 7);
        GooglePlayManager manager = Add<GooglePlayManager>();
        manager.failedLoginCanvasPrefab = Hidden("SignInFailed");
        GooglePlaySignInButton button = Add<GooglePlaySignInButton>();
        button.gameObject.AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        button.infoText = Add<TextMeshProUGUI>();
        Engine.Frame();
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(7, PlayGamesPlatform.ReportedScores["YOUR_LEADERBOARD_ID"]);
        Assert.Equal("Connected", button.infoText.text);

        button.SignInOrOut();
        Assert.False(Social.localUser.authenticated);
        Assert.Equal("Disconnected", button.infoText.text);
        // A canceled answer makes the sign-in attempted by a button pressed while signed out fail.
        // That shows the failure text, a red image and the failure canvas.
        PlayGamesPlatform.SignInAnswer = SignInStatus.Canceled;
        LeaderboardsGeneralButton boards = Add<LeaderboardsGeneralButton>();
        boards.leaderboardID = "";
        boards.ShowAllLeaderboards();
        Engine.Frame();
        Assert.Equal("Sign in failed.", button.infoText.text);
        Assert.Equal(Color.red, button.GetComponent<Image>().color);
        Assert.True(manager.failedLoginCanvasPrefab.activeSelf);

        PlayGamesPlatform.SignInAnswer = SignInStatus.Success;
        // Pressed while signed out, this succeeds in signing in and logs nothing.
        Add<ShowAchievements>().ShowAchievementsNow();
        Engine.Frame();
        Assert.Equal("Connected", button.infoText.text);
        boards.ShowAllLeaderboards();
        boards.leaderboardID = "board";
        boards.ShowAllLeaderboards();
        Find<ShowAchievements>().ShowAchievementsNow();
        // Each log count is 1 because only calls made while signed in log. An empty board id opens
        // all leaderboards and a set id opens that board.
        Assert.Equal(1, Logged("all leaderboards"));
        Assert.Equal(1, Logged("leaderboard board"));
        Assert.Equal(1, Logged("achievements"));

        // Signed in last time: the next start signs in again, but reports no score again.
        Engine.Reset();
        PlayerPrefs.SetInt("Highscore", 9);
        manager = Add<GooglePlayManager>();
        Engine.Frame();
        Assert.True(Social.localUser.authenticated);
        Assert.Empty(PlayGamesPlatform.ReportedScores);
        // A sign-out is also remembered, so the following start stays signed out.
        manager.SignOutNow();
        Engine.Reset();
        Add<GooglePlayManager>();
        Engine.Frame();
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void Sound_SwitchesVolumeMixerAndPitch()
    {
        SoundOnOff sound = Add<SoundOnOff>();
        sound.targetRenderer = sound.gameObject.AddComponent<Image>();
        sound.soundOnSprite = new Sprite();
        sound.soundOffSprite = new Sprite();
        Engine.Frame();
        // Start-up stores sound as on, so the first switch turns the listener volume to 0 and
        // shows the off sprite.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        sound.SwitchSound();
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(sound.soundOffSprite, sound.targetRenderer.sprite);

        SoundOnOffMixer mixer = Add<SoundOnOffMixer>();
        mixer.gameObject.AddComponent<Button>();
        mixer.gameObject.AddComponent<Image>();
        mixer.myMixer = new AudioMixer();
        Engine.Frame();
        mixer.myMixer.GetFloat("EffectsVolume", out float effects);
        // The effects volume starts at -90 and one switch sets it to 1, logging an analytics
        // event.
        Assert.Equal(-90, effects);
        mixer.SwitchSound();
        mixer.myMixer.GetFloat("EffectsVolume", out effects);
        Assert.Equal(1, effects);
        Assert.Equal(1, Logged("Analytics event soundOnOff: EffectsVolume=On"));

        SoundOnOffMixerSlider slider = Add<SoundOnOffMixerSlider>();
        slider.myMixer = new AudioMixer();
        slider.gameObject.AddComponent<Slider>().onValueChanged.AddListener(v => slider.ChangeSoundVolumeWithSlider());
        Engine.Frame();
        // Setting 50 on the slider calls the listener, which puts 20 both into the mixer and into
        // the stored SoundVolume.
        slider.mySlider.value = 50;
        slider.myMixer.GetFloat("SoundVolume", out float volume);
        Assert.Equal(20, volume);
        Assert.Equal(20, PlayerPrefs.GetFloat("SoundVolume"));

        PitchVariation pitch = Add<PitchVariation>();
        pitch.keepSwitching = true;
        AudioSource source = pitch.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        float first = source.pitch;
        // Over 0.6 seconds, keepSwitching picks a new pitch that stays between 0.95 and 1.05.
        Engine.Run(0.6f);
        Assert.InRange(source.pitch, 0.95f, 1.05f);
        Assert.NotEqual(first, source.pitch);

        SelectRandomAudioClip clips = Add<SelectRandomAudioClip>();
        clips.availableClips = new[] { new AudioClip(), new AudioClip() };
        clips.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        // The chosen clip is one of the given two and is already playing after the first frame.
        Assert.Contains(clips.GetComponent<AudioSource>().clip, clips.availableClips);
        Assert.True(clips.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Links_OpenTheAddressAndTheStorePage()
    {
        Add<OpenInternetURL>().ShowWebsite("https://example.com/news");
        ShowStoreWebsite store = Add<ShowStoreWebsite>();
        Engine.Frame();
        store.ShowWebsite();
        Assert.Equal(1, Logged("OpenURL: https://example.com/news"));
        Assert.Equal(1, Logged("OpenURL: https://play.google.com/store/apps/details?id=" + Application.identifier));
        // Opening the store page also stores that the app was rated.
        Assert.Equal(1, PlayerPrefs.GetInt("AppAlreadyRated"));
    }
}
