namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号的第一段（HDManager.GetHDID 的 key1），取在系统编号之外
    /// </summary>
    public enum EHDType
    {
        FriendReq = 2101,
    }
}
