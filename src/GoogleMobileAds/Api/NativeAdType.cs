namespace GoogleMobileAds.Api
{
    /// <summary> The type of native ad. </summary>
    public enum NativeAdType
    {
      /// <summary>
      /// Custom template ad, a native ad format fully configured and controlled by the Admob dashboard.
      /// </summary>
      CustomTemplate
    }
}
