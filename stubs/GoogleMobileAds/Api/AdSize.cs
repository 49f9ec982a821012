// Stand-in for the Google Mobile Ads plug-in's AdSize: the ad service is not rebuilt, and nothing in the game shows an ad.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
