/*
 * Bridge contract for an ad loader: LoadAd starts a request, and outcomes come back through the
 * failure or custom-template-loaded event.
 */
using System;
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{

    // Interface for loader ad that is used by external ad SDKs to bridge the calls
    // between Unity and Loader Ad.
    public interface IAdLoaderClient
    {
      event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

      event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

      // Loads a new ad.
      void LoadAd(AdRequest request);
    }
}
