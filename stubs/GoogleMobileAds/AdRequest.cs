// Stand-in for Google Mobile Ads' AdRequest, AdSize, AdPosition and event args (plugin v3.x).
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; }
    }

    // The ad unit's reward is set in the AdMob console, not known here: no type, amount 0.
    public class Reward : EventArgs
    {
        public string Type { get; } = "";
        public double Amount { get; }
    }
}
