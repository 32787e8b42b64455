/*
 * Builds the outgoing team messages. Each method opens a buffer with InitSendBuf(ModId, code),
 * writes its arguments in a fixed order and calls DoSend. The write order forms the message
 * layout, so reordering the writes changes what is sent. A few methods also touch TeamData first:
 * CreateTeam sets IsAutoEnter, TramQuery stores zhaomuType, and InvitePlayer checks membership
 * locally and may send nothing. Nothing here reads a reply.
 */
using Proto;
using UnityEngine;
using System.Collections.Generic;
namespace HotUpdate.Play
{
    public class TeamRequester : BaseRequester<TeamRequester>
    {
        /// <summary>
        /// 模块号
        /// </summary>
        private readonly int ModId = 9;

        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="sceneid"></param>
        public void CreateTeam(int sceneid)
        {
            // The auto-enter flag is set locally before the request goes out, whatever the server
            // replies.
            ManagedSingleton<TeamData>.Ins.IsAutoEnter = true;
            var buf = InitSendBuf(ModId, 0);
            Socket.SocketByteUtil.WriteInt32(buf, sceneid);
            DoSend();
        }

        /// <summary>
        /// 申请带队
        /// </summary>
        public void APPLYToLeader()
        {
            var buf = InitSendBuf(ModId, 10);
            DoSend();
        }

        /// <summary>
        /// 切换队长
        /// </summary>
        /// <param name="hearID"></param>
        public void SwitchLeader(HeroId hearID)
        {
            var buf = InitSendBuf(ModId, 9);
            hearID.Encode(buf);
            DoSend();
        }

        /// <summary>
        /// 队长获取申请列表
        /// </summary>
        public void LeaderGetApplyList()
        {
            var buf = InitSendBuf(ModId, 14);
            DoSend();
        }

        /// <summary>
        /// 获取目标玩家队伍数量
        /// </summary>
        public void GetTargetTeamNumber()
        {
            var buf = InitSendBuf(ModId, 15);
            DoSend();
        }

        /// <summary>
        /// 加入匹配
        /// </summary>
        /// <param name="sceneCfgIDlist"></param>
        public void MatchTeam(List<int> sceneCfgIDlist)
        {
            var buf = InitSendBuf(ModId, 5);
            // Writes the scene ids back to back with no count in front. An empty list sends only
            // the request header.
            for (int i = 0, imax = sceneCfgIDlist.Count; i < imax; i++)
            {
                Socket.SocketByteUtil.WriteInt32(buf, sceneCfgIDlist[i]);
            }
            DoSend();
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatchTeam()
        {
            InitSendBuf(ModId, 6);
            DoSend();
        }

        /// <summary>
        /// 退出队伍
        /// </summary>
        public void QuitTeam()
        {
            InitSendBuf(ModId, 7);
            DoSend();
        }

        /// <summary>
        /// 加入队伍
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="sceneId"></param>
        public void JoinTeam(int teamid, int sceneId)
        {
            var buf = InitSendBuf(ModId, 1);
            Socket.SocketByteUtil.WriteInt32(buf, teamid);
            Socket.SocketByteUtil.WriteInt32(buf, sceneId);
            DoSend();
        }

        /// <summary>
        /// 队长同意玩家成为队员
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="agree"></param>
        public void QllowJoinTeam(HeroIDProto heroId, bool agree)
        {
            // Converts the HeroIDProto into a HeroId via Decode, so it is encoded the same way as
            // the other id-carrying requests. The agree flag follows the id.
            var buf = InitSendBuf(ModId, 2);
            HeroId id = new HeroId();
            id.Decode(heroId);
            id.Encode(buf);
            Socket.SocketByteUtil.WriteBool(buf, agree);
            DoSend();
        }

        /// <summary>
        /// 踢出队伍
        /// </summary>
        /// <param name="userid"></param>
        public void KickOutMember(HeroId userid)
        {
            var buf = InitSendBuf(ModId, 8);
            userid.Encode(buf);
            DoSend();
        }

        /// <summary>
        /// 邀请玩家
        /// </summary>
        /// <param name="id"></param>
        public void InvitePlayer(HeroId id)
        {
            // An id already in MemberList gets a tip, and no request is sent.
            if(ManagedSingleton<TeamData>.Ins.GetMember(id) != null)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("对方已经在队伍中"));
                return;
            }
            var buf = InitSendBuf(ModId, 3);
            id.Encode(buf);
            DoSend();
        }

        public void GetTeamSetting()
        {
            InitSendBuf(ModId, 16);
            DoSend();
        }

        public void SetTeamSetting()
        {
            var td = ManagedSingleton<TeamData>.Ins;
            var buf = InitSendBuf(ModId, 17);
            // The two threshold ints follow only when enableMatch is true, so the message length
            // depends on that flag.
            Socket.SocketByteUtil.WriteBool(buf, td.teamset.enableMatch);
            if (td.teamset.enableMatch)
            {
                Socket.SocketByteUtil.WriteInt32(buf, td.teamset.minlevel);
                Socket.SocketByteUtil.WriteInt32(buf, td.teamset.minzhanli);
            }
            DoSend();
        }

        public void ChangeScene(int sceneID, bool isReady = false)
        {
            var buf = InitSendBuf(ModId, 11);
            // Scene id first, then the ready flag, which defaults to false.
            Socket.SocketByteUtil.WriteInt32(buf, sceneID);
            Socket.SocketByteUtil.WriteBool(buf, isReady);
            DoSend();
        }

        /// <summary>
        /// 邀请 回复
        /// </summary>
        /// <param name="teamid"></param>
        public void InviteReply(int teamid)
        {
            var buf = InitSendBuf(ModId, 4);
            Socket.SocketByteUtil.WriteInt32(buf, teamid);
            DoSend();
        }

        public void TeamReady()
        {
            var buf = InitSendBuf(ModId, 12);
            DoSend();
        }

        public void TeamReadyCancel()
        {
            var buf = InitSendBuf(ModId, 13);
            DoSend();
        }

        public void TramRecruit(string str)
        {
            var buf = InitSendBuf(ModId, 18);
            // The text goes through StringFilter.DoFilter before it is written.
            Socket.SocketByteUtil.WriteString(buf, StringFilter.DoFilter(str));
            DoSend();
        }

        public void TramQuery(int id, TeamRecruitJoinType mType)
        {
            // Stored on TeamData before sending, and left there until the next query.
            ManagedSingleton<TeamData>.Ins.zhaomuType = mType;
            var buf = InitSendBuf(ModId, 19);
            Socket.SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }

        public void GetTeamMembersScene()
        {
            var buf = InitSendBuf(ModId, 20);
            DoSend();
        }

        public void GetTeamLeaderPos()
        {
            var buf = InitSendBuf(ModId, 21);
            DoSend();
        }

        public void TeleportToLeader()
        {
            var buf = InitSendBuf(ModId, 22);
            DoSend();
        }

        public void TeamCall()
        {
            var buf = InitSendBuf(ModId, 23);
            DoSend();
        }

        public void TeamFollowLeader(bool isFollow)
        {
            var buf = InitSendBuf(ModId, 24);
            Socket.SocketByteUtil.WriteBool(buf, isFollow);
            DoSend();
        }

        /// <summary>
        /// 请求快速组队
        /// </summary>
        /// <param name="sceneId"></param>
        public void TeamMatchQuick(int sceneId)
        {
            var buf = InitSendBuf(ModId, 25);
            Socket.SocketByteUtil.WriteInt32(buf, sceneId);
            DoSend();
        }

        /// <summary>
        /// 取消 快速组队匹配
        /// </summary>
        public void TeamMatchQuickCancel()
        {
            var buf = InitSendBuf(ModId, 26);
            DoSend();
        }

        /// <summary>
        /// 队伍协助设置
        /// </summary>
        /// <param name="isOn"></param>
        public void TeamFreeHelpSet(bool isOn)
        {
            var buf = InitSendBuf(ModId, 27);
            Socket.SocketByteUtil.WriteBool(buf, isOn);
            DoSend();
        }

        public void TeamPrivateSet(bool isPrivate)
        {
            // Only sends the setting; TeamData.IsPrivate isn't changed here.
            var buf = InitSendBuf(ModId, 28);
            Socket.SocketByteUtil.WriteBool(buf, isPrivate);
            DoSend();
        }

        public void TeamInfoGet()
        {
            var buf = InitSendBuf(ModId, 29);
            DoSend();
        }
    }
}
