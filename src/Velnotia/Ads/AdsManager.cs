/*
 * Sends an interstitial ad request, with its tag, to AdController; isActive is always true, so
 * every call forwards it.
 */
using Velnotia.Core.Ads;
using Velnotia.Core.AppModel;

namespace Velnotia.Ads
{
    public static class AdsManager
    {
        public static void ShowInterstitial(AdTags tag)
        {
            bool isActive = true;

            if (isActive)
            {
                AdController.ShowInterstitial(tag);
            }
        }
    }
}
