/*
 * Implements IAdsService without showing any ad: ShowRewarded at once publishes an AdsResult with
 * Result 1 for the given popup type.
 */
using asap.core;

namespace game
{
    public class DevAdsService : IAdsService
    {
        public void Init()
        {
        }

        public void ShowRewarded(AdvertPopupType advertPopupType = AdvertPopupType.Shop)
        {
            GContext.Publish(new AdsResult()
            {
                Result = 1,
                Type = advertPopupType
            });
        }
    }
}
