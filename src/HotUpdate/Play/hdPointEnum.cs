namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：图鉴。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public enum hdPointEnum
    {
        HDMain_Illustration = 3081,
        Illustration_Page1 = 3082,
    }
}
