/*
 * Two platform enums; only GAPlatform reserves 0 for None, shifting iOS and Android.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None = 0,
        iOS = 1,
        Android = 2
    }

    public enum GAPlatformSignUp
    {
        iOS = 0,
        Android = 1
    }
}
