// Stand-ins for the Google Mobile Ads SDK (GoogleMobileAds.Api) and Unity Ads
// (UnityEngine.Advertisements): no network and no ads on screen. A load is filled at once unless
// noFill is set (a network with no ad to serve); a shown ad prints a line and plays through.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static bool noFill;

        public static void Initialize(string appId)
        {
            Debug.Log("admob: initialised " + appId);
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public void LoadAd(AdRequest request)
        {
            if (!MobileAds.noFill)
            {
                Debug.Log("admob: banner ad " + adUnitId + " shown at the " + position.ToString().ToLower());
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = !MobileAds.noFill;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("admob: interstitial " + adUnitId + " shown");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    /// <summary>Show raises opening, started, rewarded and closed, in that order; then it needs a new load.</summary>
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        string adUnitId;
        bool loaded;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            if (MobileAds.noFill)
            {
                Engine.nextFrame.Add(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("admob: rewarded video " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Ready once initialised, unless noFill is set; a shown ad finishes.</summary>
    public static class Advertisement
    {
        static bool initialized;
        public static bool noFill;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("unity ads: initialised " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return initialized && !noFill;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("unity ads: " + placementId + " shown");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
