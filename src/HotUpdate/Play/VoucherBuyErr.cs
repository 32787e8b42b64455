namespace HotUpdate.Play
{
    /// <summary>
    /// 代金券购买的错误码（MiscResponser.OnVoucherBuyErr）
    /// </summary>
    public enum VoucherBuyErr
    {
        /// <summary>
        /// 购买类型非法
        /// </summary>
        VBE_Type_Err = 1,
    }
}
