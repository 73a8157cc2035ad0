/*
 * Initializes Google Mobile Ads and Unity Ads, shows a bottom banner once per process, and keeps
 * an interstitial and a rewarded video loaded. Awake starts both SDKs. Start requests the banner,
 * an interstitial and a rewarded video after subscribing to the shared RewardBasedVideoAd events.
 * Every close of an interstitial or rewarded video triggers a fresh load so the next one is ready.
 * ShowReward tries the AdMob rewarded video first and falls back to the Unity Ads "rewardedVideo"
 * placement. Both paths end in uIManager.Continue, while the static isReward tells whether the
 * reward was earned.
 */
using GoogleMobileAds.Api;

using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// An order of -50 makes this script's Awake and Start run ahead of scripts left at the default
/// order of 0.
/// </summary>
[DefaultExecutionOrder(-50)]
public class AdsManager : MonoBehaviour
{
    [SerializeField]
    UIManager uIManager;

    [Header("배너 광고용 파라미터(adsbmb)")]
    [SerializeField]
    private string banner_android_ID;
    [SerializeField]
    private string banner_ios_ID;
    [Header("리워드 광고용 파라미터(adsbmb)")]
    [SerializeField]
    private string reward_android_ID;
    [SerializeField]
    private string reward_ios_ID;
    [Header("데쓰 광고용 파라미터(adsbmb)")]
    [SerializeField]
    private string native_android_ID;
    [SerializeField]
    private string native_ios_ID;
    private InterstitialAd interstitialAd;
    /// <summary>
    /// Assigned in Start from the SDK singleton, so IsAdMobReady, ShowReAd and ShowReward
    /// dereference null if called before Start.
    /// </summary>
    private RewardBasedVideoAd rewardBased;
    private AdRequest requestReward;
    private AdRequest requestInterstitial;

    /// <summary>
    /// Static so it outlives scene reloads: a new AdsManager in a reloaded scene skips creating a
    /// second banner.
    /// </summary>
    static bool isAdsBannerSet = false;

    /// <summary>
    /// Cleared when a rewarded video starts, and set when AdMob grants the reward or a Unity Ads
    /// video finishes.
    /// </summary>
    public static bool isReward = false;

    void Awake()
    {
        MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
        MobileAds.SetiOSAppPauseOnBackground(true);
    }

    void Start()
    {
        if (isAdsBannerSet == false)
        {
            RequestBanner();
        }
        RequestInterstitialAd();

        // Handlers are attached before RequestRewardAd so the load result of the first request is
        // not missed.
        rewardBased = RewardBasedVideoAd.Instance;
        rewardBased.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBased.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBased.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBased.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBased.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBased.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBased.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestRewardAd();
    }

    void OnDestroy()
    {
        // The rewarded video is shared by every scene load; a destroyed manager stops handling it.
        if (rewardBased == null)
        {
            // Start never ran, so no handlers were attached.
            return;
        }
        rewardBased.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBased.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBased.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBased.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBased.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBased.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBased.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Retries at once on every failure, so with no connection requests repeat back to back.
        RequestRewardAd();
    }
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        // Resets the flag at the start of playback so a reward from an earlier video does not
        // carry over.
        isReward = false;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Runs on every close, rewarded or not; isReward tells which.
        uIManager.Continue();
        RequestRewardAd();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        isReward = true;
    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
    void RequestBanner()
    {
        // The same ID field is used on every platform.
        string adUnitId = banner_android_ID;

        BannerView bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        bannerView.OnAdLoaded += load;

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);

        // Set right after LoadAd, whether or not the banner actually loads.
        isAdsBannerSet = true;
    }

    private void load(object s, EventArgs a)
    {
    }
    public void RequestInterstitialAd()
    {
        interstitialAd = new InterstitialAd(native_android_ID);
        // Called when the ad is closed.
        interstitialAd.OnAdClosed += HandleOnAdClosed;
        // Create an empty ad request.
        requestInterstitial = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialAd.LoadAd(requestInterstitial);
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        // The old instance is destroyed before a new one replaces it in interstitialAd.
        interstitialAd.Destroy();
        RequestInterstitialAd();
    }

    public void RequestRewardAd()
    {
        string adUnitId = reward_android_ID;

        requestReward = new AdRequest.Builder().Build();

        rewardBased.LoadAd(requestReward, adUnitId);
    }

    public bool IsAdMobReady()
    {
        // Only the AdMob rewarded video is checked, not Unity Ads.
        return rewardBased.IsLoaded();
    }

    public void ShowInad()
    {
        interstitialAd.Show();
    }

    public void ShowReAd()
    {
        if (!rewardBased.IsLoaded())
        {
            RequestRewardAd();
        }
        rewardBased.Show();
    }

    void InitUnityAds()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
    }

    public void ShowReward()
    {
        if (rewardBased.IsLoaded())
        {
            ShowReAd();
        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
                // After the Unity Ads video, an AdMob load is started so the next call can use
                // AdMob. If neither network is ready, nothing is shown.
                RequestRewardAd();
            }
        }
    }

    public static void Init()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only Finished grants the reward and continues; Skipped and Failed leave isReward and
            // the UI untouched.
            case ShowResult.Finished:
                {
                    isReward = true;
                    uIManager.Continue();
                    break;
                }
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public static bool IsReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }
}
