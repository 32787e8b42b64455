namespace GameCore
{
    /// <summary>The 1A1 diamond pack's Activity sub-type, the event pack (HomeGiftBtnPanel).</summary>
    public enum CurrencyType
    {
        Diamonds = (int)TriggerEvent.ActivitySubStype.EventPackage,
    }
}
