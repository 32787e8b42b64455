/*
 * Builds and sends the team-up requests for module 96. Every method opens a send buffer with ModId
 * and a TeamUpMsg.EnumTeamUp code, writes an optional int or bool payload and calls DoSend.
 * Initialize sends GET at once, and OnTeamUpDungeonEnter also turns on TeamData.IsAutoEnter, which
 * TeamModule.CheckFullAndAutoEnter reads. The replies are decoded by TeamUpResponser.
 */
using Proto;

namespace HotUpdate.Play
{
    public class TeamUpRequester : BaseRequester<TeamUpRequester>
    {
        /// <summary>
        /// Same value as TeamUpResponser.ModId; the two must stay equal.
        /// </summary>
        private readonly int ModId = 96;
        public override void Initialize()
        {
            base.Initialize();

            OnTeamUpGet();
        }

        /// <summary>
        /// 上线时需要（用于小红点判断）
        /// </summary>
        public void OnTeamUpGet()
        {
            // The buffer returned by InitSendBuf is not kept here because GET carries nothing
            // after the code.
            BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.GET);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }

        /// <summary>
        /// 获取推荐上阵武将
        /// </summary>
        public void OnTeamMemberRecommendListGet(int sceneCfgID)
        {
            var buf = BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.MEMBER_RECOMMEND_LIST_GET);
            // Payload writes must come after InitSendBuf and before DoSend, in the order the
            // server reads them; here that is a single int scene config id.
            HotUpdate.Socket.SocketByteUtil.WriteInt32(buf, sceneCfgID);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }
        /// <summary>
        /// 进入副本
        /// </summary>
        public void OnTeamUpDungeonEnter(int sceneId)
        {
            // Set before sending, so that once the team fills up, CheckFullAndAutoEnter can start
            // the countdown.
            ManagedSingleton<TeamData>.Ins.IsAutoEnter = true; //发送进入后，队伍满成员后立刻进入
            var buf = BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.DUNGEON_ENTER);
            HotUpdate.Socket.SocketByteUtil.WriteInt32(buf, sceneId);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }
        /// <summary>
        /// 队长喊话查找队员
        /// </summary>
        public void OnTeamUpChatChannelInvite()
        {
            BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.CHATCHANNEL_INVIT);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }
        /// <summary>
        /// 队长选择层数
        /// </summary>
        public void OnTeamUpLeaderChooseLayer(int sceneId)
        {
            var buf = BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.LEADER_CHOOSE_LAYER);
            HotUpdate.Socket.SocketByteUtil.WriteInt32(buf, sceneId);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }
        /// <summary>
        /// 可加入队伍列表
        /// </summary>
        public void OnTeamUpTeamList(int stage)
        {
            var buf = BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.TEAM_LIST);
            HotUpdate.Socket.SocketByteUtil.WriteInt32(buf, stage);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }
        /// <summary>
        /// 队长设置自动下一层
        /// </summary>
        public void OnTeamUpAutoFightSet(bool auto)
        {
            var buf = BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.AUTO_FIGHT_SET);
            // This request carries a bool instead of an int.
            HotUpdate.Socket.SocketByteUtil.WriteBool(buf, auto);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }

        /// <summary>
        /// 扫荡
        /// </summary>
        public void OnTeamUpDUNGEON_SWEEP(int stage)
        {
            // Sweep takes a stage number, not a scene config id.
            var buf = BaseRequester<TeamUpRequester>.InitSendBuf(ModId, (int)TeamUpMsg.EnumTeamUp.DUNGEON_SWEEP);
            HotUpdate.Socket.SocketByteUtil.WriteInt32(buf, stage);
            BaseRequester<TeamUpRequester>.DoSend(false);
        }
    }

}
