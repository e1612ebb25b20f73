/*
 * Bridge for a custom template native ad: names from GetAvailableAssetNames key the text and image
 * lookups, and clicks and impressions are reported back.
 */
using GoogleMobileAds.Api;

using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for native ad that is used by external ad SDKs to bridge the calls
    // between Unity and Custom template.
    public interface ICustomNativeTemplateClient
    {
      string GetTemplateId();

      byte[] GetImageByteArray(string key);

      List<string> GetAvailableAssetNames();

      string GetText(string key);

      void PerformClick(string assetName);

      void RecordImpression();
    }
}
