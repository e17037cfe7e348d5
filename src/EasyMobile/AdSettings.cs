/*
 * Declares enums for automatic ad loading and an ad Gender whose Unknown is explicitly zero.
 */
namespace EasyMobile
{
    public enum AutoAdLoadingMode
    {
        None,
        LoadDefaultAds,
        LoadAllDefinedPlacements
    }
}

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female,
    }
}
