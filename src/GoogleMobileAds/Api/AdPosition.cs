/*
 * Screen anchors where a banner or express ad view can be placed.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
      Top,
      Bottom,
      TopLeft,
      TopRight,
      BottomLeft,
      BottomRight,
      Center
    }
}
