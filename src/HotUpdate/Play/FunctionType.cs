namespace HotUpdate.Play
{
    /// <summary>
    /// 按系统编号区分的功能（值同 SystemId）
    /// </summary>
    public enum FunctionType
    {
        Rune = SystemId.RUNE,
        GODS_WAR = SystemId.GODSFIGHT,
        STRONGHOLD = SystemId.STRONGHOLD,
        HIGHARENA = SystemId.HIGHARENA,
    }
}
