// Stand-in for the EasyGoogleMobileAds plug-in: the banner component and its interstitial manager.
using System;
using UnityEngine;

public class EasyGoogleMobileAds : MonoBehaviour
{
    static readonly InterstitialManager interstitialManager = new InterstitialManager();

    public static InterstitialManager GetInterstitialManager() { return interstitialManager; }

    public class Interstitial
    {
        EventHandler<EventArgs> onAdLoaded;
        internal bool loaded;

        // The load finishes after the caller has hooked its handler, as a real asynchronous load does.
        public EventHandler<EventArgs> OnAdLoaded
        {
            get { return onAdLoaded; }
            set { onAdLoaded = value; if (loaded && value != null) value(this, EventArgs.Empty); }
        }
    }

    public class InterstitialManager
    {
        readonly Interstitial interstitial = new Interstitial();
        /// <summary>How many interstitials the player has been shown: what the host's part sees.</summary>
        public int Shown;

        public void SetTestDevices(bool test, string[] devices) { }

        public void PrepareInterstitial(string adUnitId)
        {
            interstitial.loaded = true;
            interstitial.OnAdLoaded?.Invoke(interstitial, EventArgs.Empty);
        }

        public Interstitial GetInterstitial() { return interstitial; }

        public void ShowInterstitial()
        {
            if (interstitial.loaded) Shown++;
        }
    }
}
