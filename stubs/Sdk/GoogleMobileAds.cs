// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds, GoogleMobileAds.Api): the game imports the
// namespaces but calls nothing in them.

namespace GoogleMobileAds
{
    public static class MobileAdsPlugin
    {
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
    }
}
