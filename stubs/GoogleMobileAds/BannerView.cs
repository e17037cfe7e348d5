// Stand-in for Google Mobile Ads' BannerView: a request loads; shown or hidden is recorded and printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        readonly string adUnitId;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// The SDK loads over the network and reports success or failure later, but here OnAdLoaded
        /// fires inside this call and OnAdFailedToLoad never does.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            SetShown(true);
        }

        public void Hide()
        {
            SetShown(false);
        }

        public void Destroy()
        {
            SetShown(false);
        }

        void SetShown(bool value)
        {
            if (shown == value)
                return;
            shown = value;
            Debug.Log("Banner ad " + adUnitId + " " + (shown ? "shown" : "hidden"));
        }
    }
}
