/*
 * Ad tags: one for the daily reward and one for the random gift.
 */
namespace Velnotia.Core.Ads
{
    public enum AdTags
    {
        DailyReward,
        RandomGift
    }
}
