/*
 * Defines what a platform bridge must offer for full-screen interstitial ads: creation for an ad
 * unit, loading, a readiness check, showing and disposal. Load results and the ad's open, close
 * and leave-application moments are raised as EventHandler events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for interstitial that is used by external ad SDKs to bridge the calls
    // between Unity and Interstitial.
    public interface IInterstitialClient
    {
      event EventHandler<EventArgs> OnAdLoaded;

      event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

      event EventHandler<EventArgs> OnAdOpening;

      event EventHandler<EventArgs> OnAdClosed;

      event EventHandler<EventArgs> OnAdLeavingApplication;

      // Creates an instance of an interstitial ad.
      void CreateInterstitialAd(string adUnitId);

      // Loads a new interstitial ad.
      void LoadAd(AdRequest request);

      // Checks if the ad is loaded.
      bool IsLoaded();

      // Shows the interstitital ad if it's loaded.
      void ShowInterstitial();

      // Destroys the ad.
      void DestroyInterstitial();
    }
}
