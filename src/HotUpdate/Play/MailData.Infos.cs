/*
 * Plain data holders for the mail feature: a loaded mail with its server proto and its resolved
 * title and content, a prize entry with its claim flag, and a game notice entry.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 邮件数据
    /// </summary>
    public class MailInfo
    {
        public Proto.MailProto proto;
        public int id; //ID
        public string title; //标题
        public string content; //内容
        public string[] arg; //参数

        /// <summary>
        /// Drops only the proto; id, title and content keep their values.
        /// </summary>
        public void Clear()
        {
            proto = null;
        }
    }

    /// <summary>
    /// 邮件领奖数据
    /// </summary>
    public class MailPrizeInfo
    {
        public Proto.ItemProto prizeitem;
        public bool isReceived;
    }

    /// <summary>
    /// 游戏公告数据
    /// </summary>
    public class MailNoticeInfo
    {
        public int id;
        public string title;
        public string time;
        public string desc;
        public string content;
    }
}
