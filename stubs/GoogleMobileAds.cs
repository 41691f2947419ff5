// Stands in for the AdMob plug-in (GoogleMobileAds.Api): an interstitial that loads at once and prints when shown;
// as the real one, it is used once: after it has shown, it loads no more.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        bool loaded, shown;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = !shown; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            Console.WriteLine("Interstitial ad shown");
            loaded = false;
            shown = true;
        }
    }
}
