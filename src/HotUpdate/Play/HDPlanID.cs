namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：老虎机。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public enum HDPlanID
    {
        SLOTMACHINE = 3141,
    }
}
