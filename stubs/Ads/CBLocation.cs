// Stand-in for ChartboostSDK.CBLocation (ad network): the place in the game an ad is shown for.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();

        CBLocation() { }
    }
}
