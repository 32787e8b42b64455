namespace HotUpdate.Play
{
    /// <summary>
    /// 聊天常用语：序号和内容（内容按序号存在本地）
    /// </summary>
    public class UseFulItem
    {
        public int index;
        public string str;
    }
}
