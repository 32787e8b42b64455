/*
 * Sends talent requests to server module 50, choosing the action by the second InitSendBuf
 * argument. 0 fetches all talent state, 1 upgrades the talent given as an int32 group, and 2
 * resets all talents. Initialize sends the fetch at once.
 */
using HotUpdate.Socket;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TalentRequester : BaseRequester<TalentRequester>
    {
        private readonly int ModId = 50;
        public override void Initialize()
        {
            GetAll();
        }
        /// <summary>
        /// 获取现在的天赋信息
        /// </summary>
        public void GetAll()
        {
            var buf = InitSendBuf(ModId,0);
            DoSend();
        }
        /// <summary>
        /// 重置所有天赋
        /// </summary>
        public void OnTalentReset()
        {
            var buf = InitSendBuf(ModId, 2);
            DoSend();
        }
        /// <summary>
        /// 升级天赋
        /// </summary>
        public void Upgrade(int group)
        {
            var buf = InitSendBuf(ModId, 1);
            buf.WriteInt32(group);
            DoSend();
        }
    }
}
