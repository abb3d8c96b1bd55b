/*
 * Base class for engine-driven tests: its constructor resets the player and the shared ad state,
 * and its helpers create objects, advance fixed-length frames, deliver input and collision
 * messages, and read private fields. Level loads made during a test are recorded in loaded, and
 * tests compare that list against expected names.
 */
using System.Collections.Generic;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static, so each test starts the player afresh and builds what it needs as
// a scene would; taps and collisions come by SendMessage, time by the frame loop.
public abstract class SceneTest
{
    protected readonly List<string> loaded = new List<string>();

    protected SceneTest()
    {
        Application.Reset();
        AdHelper.instance = null;
        AdHelper.OnRewarded = null;
        AdHelper.OnRewardAdLoadedEvent = null;
        // Clears the private static singleton of RewardBasedVideoAd through reflection, so no ad
        // object carries over from a previous test.
        typeof(RewardBasedVideoAd).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.levelNames = new[] { "Menu", "1", "2" };
        // Each level load appends its name to loaded.
        Application.onLevelLoad = loaded.Add;
    }

    protected static T Make<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<AudioSource>();
        go.AddComponent<SpriteRenderer>();
        // T is added last, after the AudioSource and SpriteRenderer that Sounded and ColorOf read.
        return go.AddComponent<T>();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Application.RunFrame(0.02f);
    }

    protected static void Tap(Component button)
    {
        button.gameObject.SendMessage("OnMouseDown");
        button.gameObject.SendMessage("OnMouseUp");
    }

    protected static bool Sounded(Component c) => c.gameObject.GetComponent<AudioSource>().isPlaying;
    protected static Color ColorOf(Component c) => c.gameObject.GetComponent<SpriteRenderer>().color;
    protected static Animation Curtain() => new GameObject("Curtain").AddComponent<Animation>();

    protected static GameObject Ball()
    {
        var ball = new GameObject("Ball") { tag = "Ball" };
        ball.AddComponent<BallController>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        return ball;
    }

    protected static void Collide(Component script, GameObject other) =>
        script.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });

    // As the scene sets its fields before the engine wakes it.
    protected static AdHelper Ads(string rewardId = "reward", string interstitialId = "interstitial")
    {
        var go = new GameObject("AdHelper");
        go.SetActive(false);
        var ads = go.AddComponent<AdHelper>();
        ads.androidBannerID = "banner";
        ads.androidInterstitialID = interstitialId;
        ads.androidNativeAdID = "native";
        ads.androidRewardID = rewardId;
        // Reactivating wakes the component with the IDs already in place.
        go.SetActive(true);
        return ads;
    }

    protected static T Field<T>(object script, string name) =>
        (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
}
