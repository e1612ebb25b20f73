// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): a load answers on a later
// frame with OnAdLoaded, or OnAdFailedToLoad when the host has set AdRequest.NoFill; Show and Hide
// print what they would show; a shown rewarded video pays its reward at once and is used up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>Host member: every load fails as when the ad network has no ad to fill.</summary>
        public static bool NoFill;

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }

        internal static void Answer(Action loaded, Action<AdFailedToLoadEventArgs> failed) =>
            Host.later.Add(() => { if (NoFill) failed(new AdFailedToLoadEventArgs { Message = "No fill" }); else loaded(); });
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, Enum position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => AdRequest.Answer(() => OnAdLoaded?.Invoke(this, EventArgs.Empty), e => OnAdFailedToLoad?.Invoke(this, e));
        public void Show() => Console.WriteLine("Ads: banner shown " + adUnitId);
        public void Hide() => Console.WriteLine("Ads: banner hidden " + adUnitId);
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => AdRequest.Answer(() => loaded = true, e => OnAdFailedToLoad?.Invoke(this, e));
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("Ads: interstitial shown " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        int generation;
        bool loaded;
        string adUnitId;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>One per engine run: a Host.Reset starts a new one.</summary>
        public static RewardBasedVideoAd Instance =>
            instance != null && instance.generation == Host.generation ? instance : instance = new RewardBasedVideoAd { generation = Host.generation };

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            AdRequest.Answer(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }, e => OnAdFailedToLoad?.Invoke(this, e));
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("Ads: rewarded video shown " + adUnitId);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
        }
    }
}
