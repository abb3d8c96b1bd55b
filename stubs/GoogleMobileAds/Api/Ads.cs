// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api), which no registry serves
// here. There is no ad network: an ad with a non-empty ad unit id loads at once, one without fails.
// A full-screen ad that is shown prints a line where a device would show it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(), MediumRectangle = new AdSize();
    }

    public enum AdPosition { Bottom, Center }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    // What every ad format here shares: loading by ad unit id, and showing a loaded ad once.
    public abstract class Ad
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected Ad(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public bool IsLoaded() => loaded;

        protected void Load(string unitId)
        {
            loaded = !string.IsNullOrEmpty(unitId);
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public void LoadAd(AdRequest request) => Load(adUnitId);

        protected bool ShowOnce(string format)
        {
            if (!loaded)
                return false;
            loaded = false;
            Console.WriteLine(format + " ad shown");
            return true;
        }
    }

    // A banner or native view stays on screen while shown.
    public class AdView : Ad
    {
        public bool IsShown { get; private set; }

        protected AdView(string adUnitId) : base(adUnitId) { }

        public void Show() => IsShown = true;
        public void Hide() => IsShown = false;
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
            OnAdLoaded += (sender, args) => Show();
        }
    }

    public class NativeExpressAdView : AdView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public void Show() => ShowOnce("Interstitial");
    }

    public class RewardBasedVideoAd : Ad
    {
        static RewardBasedVideoAd instance;

        RewardBasedVideoAd() : base(null) { }

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        // The viewer watches the video to the end and earns its reward.
        public void Show()
        {
            if (ShowOnce("Rewarded video"))
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
