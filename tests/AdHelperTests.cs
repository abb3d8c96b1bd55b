/*
 * Drives AdHelper against ads that load at once when their unit id is non-empty: one helper
 * survives level loads, its banner shows when loaded, each shown interstitial is replaced by a
 * fresh loaded one, every fifth counted call shows the rewarded video instead, and a reward
 * arrives some frames after the video.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdHelperTests : SceneTest
{
    [Fact]
    public void OneAdHelperIsKeptAcrossLevelsWithItsBannerShownAndNativeAdOnCall()
    {
        var ads = Ads();
        var banner = Field<BannerView>(ads, "bannerView");
        var native = Field<NativeExpressAdView>(ads, "nativeAd");
        Assert.True(banner.IsShown);
        Assert.False(native.IsShown);

        var second = Ads();
        // A second helper's object is destroyed, leaving the first as the only one.
        Assert.False((bool)second.gameObject);
        Application.LoadLevel("1");
        Assert.True((bool)ads.gameObject);
        Assert.Same(ads, AdHelper.instance);

        ads.HideBanner();
        Assert.False(banner.IsShown);
        ads.ShowBanner();
        Assert.True(banner.IsShown);
        ads.ShowNativeAd();
        Assert.True(native.IsShown);
        ads.HideNativeAd();
        Assert.False(native.IsShown);
    }

    [Fact]
    public void ShowInterstitialShowsAndReloadsItAndShowsTheRewardedVideoEveryFifthTime()
    {
        var ads = Ads();
        for (int i = 0; i < 4; i++)
        {
            var shown = Field<InterstitialAd>(ads, "interstitial");
            ads.ShowInterstitial();
            Assert.False(shown.IsLoaded());
            Assert.True(Field<InterstitialAd>(ads, "interstitial").IsLoaded());
        }
        Assert.True(ads.rewardBasedVideo.IsLoaded());
        var fifth = Field<InterstitialAd>(ads, "interstitial");
        ads.ShowInterstitial();
        // The fifth call leaves this interstitial loaded and spends the video instead.
        Assert.True(fifth.IsLoaded());
        Assert.False(ads.rewardBasedVideo.IsLoaded());
    }

    [Fact]
    public void InterstitialCallsThatFindNoAdAreNotCounted()
    {
        // With an empty id no interstitial loads, so the calls find nothing and the count never
        // reaches five.
        var ads = Ads(interstitialId: "");
        for (int i = 0; i < 5; i++)
            ads.ShowInterstitial();
        Assert.True(ads.rewardBasedVideo.IsLoaded());
    }

    [Fact]
    public void AWatchedVideoRewardsAFifthOfASecondLaterAndLoadsAnother()
    {
        var ads = Ads();
        var rewards = new List<int>();
        AdHelper.OnRewarded = rewards.Add;
        ads.ShowRewardVideo();
        Assert.False(ads.rewardBasedVideo.IsLoaded());
        Frames(9);
        Assert.Empty(rewards);
        Frames(2);
        Assert.Equal(new[] { 1000 }, rewards);
        Assert.True(ads.rewardBasedVideo.IsLoaded());
    }

    [Theory]
    [InlineData("reward", new[] { false, true }, false)]
    [InlineData("", new[] { false, false }, true)]
    public void AVideoNotLoadedIsReportedAndRequestedAgain(string rewardId, bool[] reported, bool failed)
    {
        var ads = Ads(rewardId);
        // Spends the preloaded video first, so ShowRewardVideo finds none: with an id the reload
        // reports true after false; without, both reports are false and adFailed is set.
        ads.rewardBasedVideo.Show();
        var events = new List<bool>();
        AdHelper.OnRewardAdLoadedEvent = events.Add;
        ads.ShowRewardVideo();
        Assert.Equal(reported, events);
        Assert.Equal(!failed, ads.rewardBasedVideo.IsLoaded());
        Assert.Equal(failed, ads.adFailed);
    }
}
