namespace game
{
    /// <summary>Where a rewarded ad was asked for; the result event carries it back.</summary>
    public enum AdvertPopupType
    {
        None,
        Shop,
        Turntable,
        Chest,
        FishingFail,
    }

    /// <summary>Rewarded ads: Init prepares the ad network, ShowRewarded shows one and publishes an AdsResult.</summary>
    public interface IAdsService
    {
        void Init();
        void ShowRewarded(AdvertPopupType advertPopupType = AdvertPopupType.Shop);
    }
}
