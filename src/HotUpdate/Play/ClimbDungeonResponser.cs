/*
 * Handles trial module replies. The data reply fills the ClimbDungeonInfo held by DungeonData from
 * three ints, raises the climb dungeon get-event and then initializes ClimbDungeonModule, so
 * listeners and the module see the new values. Enter errors map seven codes to their own tips and
 * send every other code to the shared dungeon error tip.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    /// <summary>
    /// 失落幻境副本入口
    /// </summary>
    public class ClimbDungeonResponser : BaseResponser
    {
        public override int ModId => (int)PALCARD_SOCKET.TRIAL_MOD;
        protected override void OnInit()
        {
            handlers.Add((int)PALCARD_SOCKET.TRIAL_GET_OK, ClimbDungeonGetOk);
            handlers.Add((int)PALCARD_SOCKET.TRIAL_ENTER_ERR, ClimbDungeonEnterErr);
            handlers.Add((int)PALCARD_SOCKET.TRIAL_END, ClimbDungeonEnd);
        }
        // 成功进入副本
        // layer: 层数
        // totall: 每天挑战次数
        // times: 挑战次数
        protected void ClimbDungeonGetOk(ByteBuf buf)
        {

            ClimbDungeonInfo climbInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>(DungeonMode.Cilmb);
            // The ReadInt32 arguments are evaluated left to right, so the three ints reach Set in
            // the order the server wrote them.
            climbInfo.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            // Raised only after Set; here the mode is passed without the int cast the card
            // mountain responder uses.
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonMode.Cilmb));
            ManagedSingleton<ClimbDungeonModule>.Ins.OnInitialize();
        }

        //进入失落幻境响应
        private void ClimbDungeonEnterErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            // The times-used-up and maximum-count cases each have their own text; any code not
            // listed falls to the generic dungeon tip.
            switch (errType)
            {
                case (int)PALCARD_SOCKET.TRIAL_ERR_LVL:
                    TipsUtils.ServerErrorCodeOpenTips("等级非法", errType);
                    break;
                case (int)PALCARD_SOCKET.TRIAL_ERR_TIMES:
                    TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errType);
                    break;
                case (int)PALCARD_SOCKET.TRIAL_ERR_MONEY:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", errType);
                    break;
                case (int)PALCARD_SOCKET.TRIAL_ERR_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errType);
                    break;
                case (int)PALCARD_SOCKET.TRIAL_ERR_TEAM_HAS_NO_GS:
                    TipsUtils.ServerErrorCodeOpenTips("请先上阵古神", errType);
                    break;
                case (int)PALCARD_SOCKET.TRIAL_ERR_TEAM_HAVE_BAN_JOB:
                    TipsUtils.ServerErrorCodeOpenTips("禁止出战演员职业", errType);
                    break;
                case (int)PALCARD_SOCKET.TRIAL_ERR_TEAM_HAVE_BAN_PROPERTY:
                    TipsUtils.ServerErrorCodeOpenTips("禁止出战五行属性演员", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }

        //失落幻境结束
        public void ClimbDungeonEnd(ByteBuf buf)
        {

        }
        
        
    }
}
