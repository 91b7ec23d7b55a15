// Stand-in for the ad plugin (interstitial and rewarded video ads): a request loads at once, a show
// prints the ad and raises the shown event, and a rewarded video then raises the reward event.
using System;
using System.Collections.Generic;

public static class MoPub
{
    public static void initializeRewardedVideo()
    {
        Console.WriteLine("[ads] rewarded video initialised");
    }

    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        Console.WriteLine("[ads] interstitial requested: " + adUnitId);
        // Loaded is raised inside the request call, before it returns, so only handlers subscribed
        // beforehand see it; the real plugin loads over the network and reports loaded or failed
        // later.
        MoPubManager.RaiseInterstitialLoaded();
    }

    public static void showInterstitialAd(string adUnitId)
    {
        Console.WriteLine("[ads] interstitial ad shown: " + adUnitId);
        MoPubManager.RaiseInterstitialShown();
    }

    public static void requestRewardedVideo(string adUnitId, List<object> mediationSettings)
    {
        Console.WriteLine("[ads] rewarded video requested: " + adUnitId);
        MoPubManager.RaiseRewardedVideoLoaded(adUnitId);
    }

    public static void showRewardedVideo(string adUnitId)
    {
        Console.WriteLine("[ads] rewarded video shown: " + adUnitId);
        MoPubManager.RaiseRewardedVideoShown(adUnitId);
        // Every rewarded show grants the fixed reward "reward" with amount 1; the real plugin
        // reports the ad unit's own currency and amount.
        MoPubManager.RaiseRewardedVideoReceivedReward(new MoPubManager.RewardedVideoData(adUnitId, "reward", 1));
    }
}

public static class MoPubManager
{
    public class RewardedVideoData
    {
        public readonly string adUnitId;
        public readonly string currencyType;
        public readonly float amount;

        public RewardedVideoData(string adUnitId, string currencyType, float amount)
        {
            this.adUnitId = adUnitId;
            this.currencyType = currencyType;
            this.amount = amount;
        }

        public override string ToString()
        {
            return "adUnitId: " + adUnitId + ", currencyType: " + currencyType + ", amount: " + amount;
        }
    }

#pragma warning disable 0067 // failure, expiry, dismissal and click never happen here
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialDismissedEvent;
    public static event Action onInterstitialExpiredEvent;
    public static event Action onInterstitialShownEvent;
    public static event Action onInterstitialClickedEvent;

    public static event Action<string> onRewardedVideoLoadedEvent;
    public static event Action<string> onRewardedVideoFailedEvent;
    public static event Action<string> onRewardedVideoExpiredEvent;
    public static event Action<string> onRewardedVideoFailedToPlayEvent;
    public static event Action<RewardedVideoData> onRewardedVideoReceivedRewardEvent;
    public static event Action<string> onRewardedVideoShownEvent;
#pragma warning restore 0067

    internal static void RaiseInterstitialLoaded() { onInterstitialLoadedEvent?.Invoke(); }
    internal static void RaiseInterstitialShown() { onInterstitialShownEvent?.Invoke(); }
    internal static void RaiseRewardedVideoLoaded(string adUnitId) { onRewardedVideoLoadedEvent?.Invoke(adUnitId); }
    internal static void RaiseRewardedVideoShown(string adUnitId) { onRewardedVideoShownEvent?.Invoke(adUnitId); }
    internal static void RaiseRewardedVideoReceivedReward(RewardedVideoData data) { onRewardedVideoReceivedRewardEvent?.Invoke(data); }
}
