// Stand-in for the mobile ad network: it shows nothing, counts the interstitials, keeps whether the
// banner is up and reports each rewarded video as watched to the end.
using System;

namespace Ads
{
    public static class AdNetwork
    {
        public static int interstitials;
        public static bool bannerUp;

        public static void ShowInterstitial() => interstitials++;
        public static void ShowBanner() => bannerUp = true;
        public static void HideBanner() => bannerUp = false;
        public static void ShowRewardedVideo(Action<bool> finished) => finished(true);
    }
}
