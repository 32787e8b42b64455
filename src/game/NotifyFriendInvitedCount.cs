/*
 * Change notice that carries only the time of the change, not the new count.
 */
using System;

namespace game
{
    /// <summary>
    /// 玩家收到的邀请数量发生变化的通知
    /// </summary>
    public class NotifyFriendInvitedCount
    {
        public DateTime TimeStamp { get; set; }
    }
}
