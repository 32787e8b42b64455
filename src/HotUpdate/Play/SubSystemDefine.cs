namespace HotUpdate.Play
{
    /// <summary>
    /// 子功能的红点 id：sub30 为装备（功能 30），挂在角色红点下
    /// </summary>
    public enum SubSystemDefine
    {
        sub30 = SystemId.EQUIP,
    }
}
