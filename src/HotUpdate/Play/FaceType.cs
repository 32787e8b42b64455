/*
 * Numbers the chat face panel's six pages from zero in a fixed order.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 聊天表情面板的分页：表情、背包物品、常用语、历史、气泡、头像框
    /// </summary>
    public enum FaceType
    {
        emo = 0,
        pack = 1,
        useful = 2,
        hist = 3,
        bubble = 4,
        photoframe = 5,
    }
}
