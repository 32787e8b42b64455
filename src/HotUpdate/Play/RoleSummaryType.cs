namespace HotUpdate.Play
{
    /// <summary>
    /// 角色概览界面的页签下标：0 基本信息，1 属性信息
    /// </summary>
    public enum RoleSummaryType
    {
        ROLESUMMARY_TYPE_ROLE = 0,
        ROLESUMMARY_TYPE_ATTR = 1,
    }
}
