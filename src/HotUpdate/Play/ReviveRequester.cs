/*
 * Builds revive-module requests, each with one 32-bit value after the header. Message 0 revives
 * the own hero in place with a revive type. Message 3 asks for a monster revive and message 4 for
 * a boss revive. ReviveResponser registers the matching replies: 1 and 2 for the hero, 8 and 9 for
 * monsters, and 10 and 11 for bosses.
 */
using HotUpdate.Socket;

#region C2S

namespace HotUpdate.Play
{
    public class ReviveRequester : BaseRequester<ReviveRequester>
    {
        // 复活；
        private readonly int ModId = (int)ModuleID.Revive;
        
        /// <summary>
        /// 怪物复活
        /// </summary>
        public void OnReviveMonster(int monsterID) {
            var buf = InitSendBuf(ModId, 3); //请求GM复活怪物
            SocketByteUtil.WriteInt32(buf, monsterID);
            DoSend();
        }

        /// <summary>
        /// 请求英雄原地复活
        /// </summary>
        public void HeroRevive(int type)
        {
            var buf = InitSendBuf(ModId, 0); //请求原地复活
            SocketByteUtil.WriteInt32(buf, type); //复活方式
            DoSend();
        }
        
        /// <summary>
        /// 请求复活boss
        /// </summary>
        /// <param name="mosterId"></param>
        public void BossRevive(int mosterId)
        {
            var buf = InitSendBuf(ModId, 4); //请求手动复活boss
            SocketByteUtil.WriteInt32(buf, mosterId); //怪物id
            DoSend();
        }
    }
}

#endregion
