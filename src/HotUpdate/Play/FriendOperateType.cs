/*
 * Maps friend actions onto role info popup button indices, so either name picks the same button.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 查看玩家信息弹窗的操作按钮序号，同 PopRoleInfoOperate
    /// </summary>
    public enum FriendOperateType
    {
        AddFriend = PopRoleInfoOperate.ADD_FRIEND,
        ViewInfo = PopRoleInfoOperate.CHECK_INFO,
        SendMsg = PopRoleInfoOperate.PRIVATE_CHAT,
    }
}
