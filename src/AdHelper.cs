using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdHelper : MonoBehaviour
{

    public string androidBannerID;
    public string androidInterstitialID;
    public string androidRewardID;
    public string androidNativeAdID;
    public string iosBannerID;
    public string iosInterstitialID;
    public string iosRewardID;
    public string iosNativeAdID;
    public delegate void RewardAdLoaded(bool succes);
    public static RewardAdLoaded OnRewardAdLoadedEvent;
    public delegate void Rewarded(int amount);
    public static Rewarded OnRewarded;

    // Singleton pattern
    public static AdHelper instance = null;

    // Admob variables
    private InterstitialAd interstitial;
    private BannerView bannerView;
    [HideInInspector]
    public RewardBasedVideoAd rewardBasedVideo;
    private NativeExpressAdView nativeAd;

    // Events have been handled or not
    private bool rewardBasedEventHandlersSet = false;

    // Show interstitial after N times
    private int interstitialShowCount = 0;
    public bool isShowing = false;

    public bool adFailed = false;

    protected AdHelper() { }

    void Awake()
    {
        Debug.unityLogger.logEnabled = true;
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            RequestBanner();
            RequestInterstitial();
            RequestRewardBasedVideo();
            RequestNativeAd();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    static public float DeviceDiagonalSizeInInches()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        Debug.Log("Getting device inches: " + diagonalInches);

        return diagonalInches;
    }

    private void RequestBanner()
    {
        string adUnitId;
        AdSize adSize = AdSize.SmartBanner;
#if UNITY_EDITOR
        adUnitId = "unused";
#elif UNITY_ANDROID
        adUnitId = androidBannerID;
        adSize = AdSize.SmartBanner;
        if (DeviceDiagonalSizeInInches() > 6.5f)
        {
            adSize = AdSize.SmartBanner;
        }
        else
        {
            adSize = AdSize.SmartBanner;
        }
#elif UNITY_IOS
        adUnitId = iosBannerID;
#else
        adUnitId = "unexpected_platform";
#endif

        bannerView = new BannerView(adUnitId, adSize, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder()
            .Build();
        bannerView.LoadAd(request);
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    private void RequestInterstitial()
    {
        string adUnitId;
#if UNITY_EDITOR
        adUnitId = "unused";
#elif UNITY_ANDROID
        adUnitId = androidInterstitialID;
#elif UNITY_IOS
        adUnitId = iosInterstitialID;
#else
        adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    private void RequestNativeAd()
    {
        string adUnitId;
#if UNITY_EDITOR
        adUnitId = "unused";
#elif UNITY_ANDROID
        adUnitId = androidNativeAdID;
#elif UNITY_IPHONE
        adUnitId = iosNativeAdID;
#else
        adUnitId = "unexpected_platform";
#endif
        this.nativeAd = new NativeExpressAdView(adUnitId, AdSize.MediumRectangle, AdPosition.Center);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .Build();
        // Load the native ad with the request.
        this.nativeAd.LoadAd(request);

        this.nativeAd.OnAdLoaded += this.OnNativeAdLoaded;
    }

    private void OnNativeAdLoaded(object sender, EventArgs e)
    {
        this.nativeAd.Hide();
        this.nativeAd.OnAdLoaded -= this.OnNativeAdLoaded;
    }

    private void RequestRewardBasedVideo()
    {
        string adUnitId;
#if UNITY_EDITOR
        adUnitId = "unused";
#elif UNITY_ANDROID
        adUnitId = androidRewardID;
#elif UNITY_IPHONE
        adUnitId = iosRewardID;
#else
        adUnitId = "unexpected_platform";
#endif
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);

        if (!this.rewardBasedEventHandlersSet)
        {
            this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardBasedEventHandlersSet = true;
        }
    }

    public void ShowInterstitial()
    {
        Debug.Log("Show Interstitial " + this.interstitial.IsLoaded());
        if (this.interstitial.IsLoaded())
        {
            interstitialShowCount++;
            if (interstitialShowCount == 5)
            {
                ShowRewardVideo();
                interstitialShowCount = 0;
                return;
            }
            else
            {
                this.interstitial.Show();
            }
        }
        RequestInterstitial();
    }

    public void ShowNativeAd()
    {
        Debug.Log("Show Native Ad ");
        this.nativeAd.Show();
    }

    public void HideNativeAd()
    {
        Debug.Log("Hide Native Ad ");
        this.nativeAd.Hide();
    }

    public void ShowRewardVideo()
    {
        isShowing = false;
        Debug.Log("Show ShowRewardVideo Ad " + this.rewardBasedVideo.IsLoaded());
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            if (OnRewardAdLoadedEvent != null)
                OnRewardAdLoadedEvent(false);
            RequestRewardBasedVideo();
        }
    }

    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLoaded................................");
        if (OnRewardAdLoadedEvent != null)
            OnRewardAdLoadedEvent(true);
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad................................");
        if (OnRewardAdLoadedEvent != null)
            OnRewardAdLoadedEvent(false);
        isShowing = true;
        adFailed = true;

    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        isShowing = true;
        adFailed = false;
        print("User rewarded with: " + amount.ToString() + " " + type);
        Invoke("ShowRewardDialog", 0.2f);
    }

    private void ShowRewardDialog()
    {
        RequestRewardBasedVideo();
        if (OnRewarded != null)
            OnRewarded(1000);
    }
    void RewardCash()
    {
    }
}
