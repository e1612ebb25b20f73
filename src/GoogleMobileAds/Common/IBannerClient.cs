using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for banner that is used by external ad SDKs to bridge the calls
    // between Unity and banner.
    public interface IBannerClient
    {
      /// <summary> Called when an ad request has successfully loaded. </summary>
      event EventHandler<EventArgs> OnAdLoaded;

      /// <summary> Called when an ad request failed to load. </summary>
      event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

      /// <summary> Called when an ad is clicked and about to return to the application. </summary>
      event EventHandler<EventArgs> OnAdOpening;

      /// <summary> Called when the ad is closed. </summary>
      event EventHandler<EventArgs> OnAdClosed;

      /// <summary> Called when the user is about to return to the application after clicking the ad. </summary>
      event EventHandler<EventArgs> OnAdLeavingApplication;

      /// <summary> Creates a BannerView with the specified AdSize at the sepcified position. </summary>
      void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

      /// <summary> Creates a BannerView with the given AdSize at the given x,y coordinates. </summary>
      void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

      /// <summary> Loads a new banner ad. </summary>
      void LoadAd(AdRequest request);

      /// <summary> Shows the banner view. </summary>
      void ShowBannerView();

      /// <summary> Hides the banner view. </summary>
      void HideBannerView();

      /// <summary> Destroys the banner view. </summary>
      void DestroyBannerView();
    }
}
