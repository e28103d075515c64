// Stand-in for Google Mobile Ads, the ad service: an ad loads a moment after it is asked for and
// raises its loaded event; showing a loaded video raises opening, rewarded, completed and closed.
// A banner is on screen while loaded and not hidden or destroyed; showing a loaded interstitial
// raises opening and closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }
        public static void Initialize(string appId) { AppId = appId; }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        AdSize() { }
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        bool m_Loaded, m_Hidden, m_Destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { AdUnitId = adUnitId; }

        public string AdUnitId { get; private set; }
        public bool IsShowing { get { return m_Loaded && !m_Hidden && !m_Destroyed; } }

        public void LoadAd(AdRequest request) { Engine.Schedule(null, RewardBasedVideoAd.LoadTime, () => m_Loaded = true); }
        public void Show() { m_Hidden = false; }
        public void Hide() { m_Hidden = true; }
        public void Destroy() { m_Destroyed = true; }
    }

    public class InterstitialAd
    {
        bool m_Loaded;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public string AdUnitId { get; private set; }
        public bool IsLoaded() { return m_Loaded; }

        public void LoadAd(AdRequest request) { Engine.Schedule(null, RewardBasedVideoAd.LoadTime, () => m_Loaded = true); }

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        // How long an ad takes to load.
        internal const float LoadTime = 0.5f;
        static RewardBasedVideoAd s_Instance;
        bool m_Loaded;

        public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdCompleted;
        public event EventHandler<EventArgs> OnAdClosed;

        public string AdUnitId { get; private set; }
        public bool IsLoaded() { return m_Loaded; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdUnitId = adUnitId;
            // In this stub every request loads after half a second and never fails, unlike Google
            // Mobile Ads, which can raise a failed-to-load event instead.
            Engine.Schedule(null, LoadTime, () =>
            {
                m_Loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // The reward here is always type "coin" with amount 1, and every event fires at once
            // inside Show. With Google Mobile Ads, the reward comes from the ad unit's settings
            // and the events follow the video's playback.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coin", Amount = 1 });
            OnAdCompleted?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
