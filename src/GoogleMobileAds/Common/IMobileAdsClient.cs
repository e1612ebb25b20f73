namespace GoogleMobileAds.Common
{
    // Interface for MobileAds client that is used by external ad SDKs to bridge the
    // mobile ads client calls between Unity and SDK.
    public interface IMobileAdsClient
    {
      // Initialaize Mobile Ads SDK with an app ID.
      void Initialize(string appId);
    }
}
