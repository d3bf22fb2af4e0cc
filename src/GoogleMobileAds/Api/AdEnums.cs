namespace GoogleMobileAds.Api
{
    // Designates the banner position when creating a BannerView..
    public enum AdPosition
    {
        // Positions the banner at the top of the screen.
        Top,

        // Positions the banner at the bottom of the screen.
        Bottom
    }

    // Designates the user's gender.
    public enum Gender
    {
        // The user's gender is not known.
        Unknown,

        // The user's gender is male.
        Male,

        // The user's gender is female.
        Female
    }
}
