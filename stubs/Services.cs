// Plain stand-ins for the outside services and assets that can't be had here: Social with Google
// Play Games (a sign-in service stand-in), AdMob and Unity Ads (ad service stand-ins), Unity
// Analytics (logs), the EZCameraShake asset and the HSV ColorPicker asset. Own code written from the
// scripts' calls; nothing here talks to a server.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        /// <summary>Before anything is activated, the Play Games stand-in answers.</summary>
        public static ISocialPlatform Active { get => active ?? PlayGamesPlatform.Instance; set => active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        internal static void Deactivate() => active = null;
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>What the sign-in service stand-in answers.</summary>
    public enum SignInStatus { Success, Canceled }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) => Engine.Answer(() =>
            {
                authenticated = SignInAnswer == SignInStatus.Success;
                callback(authenticated);
            });
        }

        readonly LocalUser user = new LocalUser();
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        // Host side: what the next sign-ins answer, and the scores reported per leaderboard.
        public static SignInStatus SignInAnswer = SignInStatus.Success;
        public static readonly Dictionary<string, long> ReportedScores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            ReportedScores[board] = score;
            callback(true);
        }
        public void ShowAchievementsUI() => Debug.Log("Play Games: achievements");
        public void ShowLeaderboardUI() => Debug.Log("Play Games: all leaderboards");
        public void ShowLeaderboardUI(string leaderboardId) => Debug.Log("Play Games: leaderboard " + leaderboardId);
        public void SignOut() => user.authenticated = false;

        internal static void ResetService()
        {
            Instance.user.authenticated = DebugLogEnabled = false;
            SignInAnswer = SignInStatus.Success;
            ReportedScores.Clear();
            Social.Deactivate();
        }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public readonly List<string> Keywords = new List<string>();
        public bool ChildDirected { get; private set; }

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder TagForChildDirectedTreatment(bool tag)
            {
                request.ChildDirected = tag;
                return this;
            }
            public Builder AddKeyword(string keyword)
            {
                request.Keywords.Add(keyword);
                return this;
            }
            public AdRequest Build() => request;
        }
    }

    /// <summary>Holds its position and whether it shows, until Hide or Destroy.</summary>
    public class BannerView
    {
        /// <summary>Host side: the banner made last.</summary>
        public static BannerView Last;
        public AdPosition Position { get; }
        public bool IsShowing { get; private set; }
        bool destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            Position = position;
            Last = this;
        }
        public void LoadAd(AdRequest request) { }
        public void Show() => IsShowing = !destroyed;
        public void Hide() => IsShowing = false;
        public void Destroy() => destroyed = !(IsShowing = false);
    }

    /// <summary>Loaded from the frame after LoadAd; Show logs it and uses it up.</summary>
    public class InterstitialAd
    {
        readonly string id;
        int loadFrame = -1;
        public InterstitialAd(string adUnitId) { id = adUnitId; }
        public void LoadAd(AdRequest request) => loadFrame = Time.frameCount;
        public void Destroy() => loadFrame = -1;
        public bool IsLoaded() => loadFrame >= 0 && Time.frameCount > loadFrame;
        public void Show()
        {
            if (!IsLoaded()) return;
            Debug.Log("Interstitial shown: " + id);
            loadFrame = -1;
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Always ready; Show logs.</summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Debug.Log("Unity Ads shown: " + placementId);
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parts = new List<string>();
            foreach (var pair in eventData) parts.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", parts));
            return AnalyticsResult.Ok;
        }
    }
}

namespace EZCameraShake
{
    /// <summary>
    /// Moves its object off its place by an amount that grows with magnitude, jittering faster with
    /// roughness, fading in and then out, and puts it back.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, age;
        }

        public static CameraShaker Instance;
        readonly List<Shake> shakes = new List<Shake>();
        Vector3 applied;

        void Awake() => Instance = this;

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });

        void Update()
        {
            transform.localPosition -= applied;
            applied = Vector3.zero;
            foreach (Shake s in shakes.ToArray())
            {
                s.age += Time.deltaTime;
                float amount = s.age < s.fadeIn ? s.age / s.fadeIn : 1 - (s.age - s.fadeIn) / s.fadeOut;
                if (amount <= 0)
                {
                    shakes.Remove(s);
                    continue;
                }
                float phase = s.age * s.roughness * 10;
                applied += new Vector3(Mathf.Sin(phase * 1.3f), Mathf.Sin(phase * 1.7f + 1), 0) * (s.magnitude * 0.15f * amount);
            }
            transform.localPosition += applied;
        }
    }
}

/// <summary>The HSV colour picker asset: the host sets CurrentColor as a user's drag would.</summary>
public class ColorPicker : MonoBehaviour
{
    public Color CurrentColor { get; set; } = Color.white;
}
