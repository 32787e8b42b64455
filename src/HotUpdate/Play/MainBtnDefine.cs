namespace HotUpdate.Play
{
    /// <summary>
    /// Bottom bar tabs; a tab's id is its system id (SystemId).
    /// </summary>
    public enum MainBtnDefine
    {
        Actor = SystemId.ACTOR,
        GrowUp = SystemId.GROW_UP,
        Awaken = SystemId.AWAKEN,
        Dungeon = SystemId.DUNGEON,
        Call = SystemId.CALL,
        Shop = SystemId.SHOP,
    }
}
