/*
 * Defines the platform bridge for a native express ad view, shaped like the banner bridge. The
 * view is created at an anchored AdPosition or at x,y coordinates, then loaded, shown, hidden or
 * destroyed. Load outcomes and user interaction are raised as EventHandler events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for expess ad that is used by external ad SDKs to bridge the calls
    // between Unity and banner.
    public interface INativeExpressAdClient
    {
      event EventHandler<EventArgs> OnAdLoaded;

      event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

      event EventHandler<EventArgs> OnAdOpening;

      event EventHandler<EventArgs> OnAdClosed;

      event EventHandler<EventArgs> OnAdLeavingApplication;

      void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

      void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

      void LoadAd(AdRequest request);

      void ShowNativeExpressAdView();

      void HideNativeExpressAdView();

      void DestroyNativeExpressAdView();
    }
}
