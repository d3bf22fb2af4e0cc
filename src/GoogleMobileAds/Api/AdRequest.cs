namespace GoogleMobileAds.Api
{
    // An ad request; the game sends it without targeting.
    public class AdRequest
    {
        private AdRequest()
        {
        }

        // Builds an AdRequest.
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
