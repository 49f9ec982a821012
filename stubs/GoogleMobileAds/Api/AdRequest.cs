// Stand-in for the Google Mobile Ads plug-in's AdRequest: the ad service is not rebuilt, and nothing in the game requests an ad.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
