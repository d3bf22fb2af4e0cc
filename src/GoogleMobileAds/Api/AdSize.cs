namespace GoogleMobileAds.Api
{
    // The size of a banner ad in dp.
    public class AdSize
    {
        // Fills the screen's width at the height the device suits; 0 by 0 stands for that.
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public int Width;
        public int Height;

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
