namespace HotUpdate.Play
{
    /// <summary>
    /// What a payment bought: a recharge tier through the SDK, or a shop commodity.
    /// </summary>
    public enum PayType
    {
        sdk = 1,
        commodity = 2,
    }
}
