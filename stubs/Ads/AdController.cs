// Stand-in for the ad network: no ad is shown. A rewarded video rewards at once, unless the
// environment variable VELNOTIA_NO_VIDEO is set to 1, which says that no video is available.
using System;
using UnityEngine;

namespace Velnotia.Core.Ads
{
    public static class AdController
    {
        public static void ShowRewardedVideo(AdTags tag, Action onRewarded, Action<string> onFailed)
        {
            Debug.Log("[Ads] rewarded video " + tag);
            if (Environment.GetEnvironmentVariable("VELNOTIA_NO_VIDEO") == "1")
                onFailed("No video available");
            else
                onRewarded();
        }

        public static void ShowInterstitial(AdTags tag)
        {
            Debug.Log("[Ads] interstitial " + tag);
        }
    }
}
