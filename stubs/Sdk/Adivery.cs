// Stand-in for the Adivery ads SDK: a rewarded ad loads at once, and Show plays it at once and reports
// it rewarded, then closed.
using System;
using UnityEngine;

namespace AdiveryUnity
{
    public static class Adivery
    {
        public static void Configure(string appId)
        {
            Device.Show("ad", "Adivery configured (app " + appId + ")");
        }
    }

    public class RewardedAd
    {
        public readonly string PlacementId;
        public event EventHandler OnAdLoaded;
        public event EventHandler OnAdRewarded;
        public event EventHandler OnAdClosed;
        bool loaded;

        public RewardedAd(string placementId)
        {
            PlacementId = placementId;
        }

        public void LoadAd()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>An ad not loaded yet is loaded first.</summary>
        public void Show()
        {
            if (!loaded) LoadAd();
            Device.Show("ad", "Adivery rewarded video shown (placement " + PlacementId + "), watched to the end");
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NativeAd
    {
        public readonly string PlacementId;

        public NativeAd(string placementId)
        {
            PlacementId = placementId;
        }

        public void RecordClick()
        {
            Device.Show("ad", "Adivery native ad clicked (placement " + PlacementId + ")");
        }
    }
}
