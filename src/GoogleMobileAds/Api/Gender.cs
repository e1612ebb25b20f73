/*
 * Gender values in the ads API namespace: Unknown, Male and Female.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
      Unknown,
      Male,
      Female
    }
}
