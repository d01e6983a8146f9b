/*
 * Ad-targeting gender values and the one declared native ad type.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }

    public enum NativeAdType
    {
        CustomTemplate,
    }
}
