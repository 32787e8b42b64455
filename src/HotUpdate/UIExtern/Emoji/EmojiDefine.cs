namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 写 EmojiText 的标签（格式见 TagData）：图标、动画表情、超链接；以及系统播报的气泡样式
    /// </summary>
    public static class EmojiDefine
    {
        /// <summary>
        /// 图标 &lt;t=1_id&gt;
        /// </summary>
        public static string GetIcon(int id)
        {
            return "<t=1_" + id + ">";
        }

        /// <summary>
        /// 动画表情 &lt;t=2_id&gt;
        /// </summary>
        public static string GetAnimIcon(int id)
        {
            return "<t=2_" + id + ">";
        }

        /// <summary>
        /// 超链接 &lt;t=4_文字_回调类型_数据&gt;，文字按 color（十六进制）着色；
        /// 点击时 EmojiEvents.onLinkCallBack 收到 linkId 和 data
        /// </summary>
        public static string GetLink(string text, string color, int linkId, object data)
        {
            return "<color=#" + color + "><t=4_" + text + "_" + linkId + "_" + data + "></color>";
        }

        /// <summary>
        /// 系统播报气泡：{ 图片名（AtLoad/Chat 下，不带扩展名）, 文字颜色, 描边颜色 }
        /// </summary>
        public static string[] GetSystemBroadBubble(int bubble)
        {
            return new string[] { "di_xitong" + bubble, "FFFFFF", "000000" };
        }
    }
}
