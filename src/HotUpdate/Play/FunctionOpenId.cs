namespace HotUpdate.Play
{
    /// <summary>
    /// 按名字引用的功能开启编号（值同 SystemId）
    /// </summary>
    public enum FunctionOpenId
    {
        OPEN_CALLPASSIVITY = SystemId.CALL_ACTOR,
    }
}
