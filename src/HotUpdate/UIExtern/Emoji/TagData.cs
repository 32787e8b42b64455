namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// EmojiText 文本里的一个标签 &lt;t=类型_内容&gt; 解析后的数据：
    /// 图标 &lt;t=1_id&gt;、动画表情 &lt;t=2_id&gt;、按键 &lt;t=3_id_回调类型_数据&gt;、超链接 &lt;t=4_文字_回调类型_数据&gt;
    /// </summary>
    public class TagData
    {
        public TagType type;
        /// <summary> 图标/表情/按键的图片 id </summary>
        public string id;
        /// <summary> 超链接显示的文字 </summary>
        public string text;
        /// <summary> 点击回调的类型（EmojiEvents.onLinkCallBack/onbtnCallBack 的第一个参数） </summary>
        public int linkId;
        /// <summary> 点击回调带的数据：数字是 int，否则是原字符串 </summary>
        public object data;
        /// <summary> 标签在显示文本里的字符位置 </summary>
        public int index;
    }
}
