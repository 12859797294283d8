// Stand-in for GoogleMobileAds.Api.AdRequest (AdMob): an empty ad request made by its Builder.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
