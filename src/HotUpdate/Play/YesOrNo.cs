namespace HotUpdate.Play
{
    /// <summary>
    /// 表里的是否字段：0 否，1 是
    /// </summary>
    public enum YesOrNo
    {
        No = 0,
        Yes = 1,
    }
}
