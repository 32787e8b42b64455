/*
 * Handles server replies for the meridian module by mapping sub ids 0 to 4 to handlers that read a
 * ByteBuf. Each success handler first writes the decoded values into the shared MeridianData
 * singleton and calls JudgeUpStage. It then raises an EventModule event so listeners read data
 * that is already updated. Each failure handler reads an int32 code and shows a tip for it through
 * TipsUtils. The full-info reply also starts MeridianModule initialization. That is why that reply
 * must arrive before the module builds its display.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 经脉响应器
    /// </summary>
    public class MeridianResponser:BaseResponser
    {
        public override int ModId => 93;

        protected override void OnInit()
        {
            // base.OnInit runs before the five handler entries are added.
            base.OnInit();
            handlers.Add(0, OnInfoGetOk);
            handlers.Add(1, OnLevelUpgradeErr);
            handlers.Add(2, OnLevelUpgradeOk);
            handlers.Add(3, OnUpErr);
            handlers.Add(4, OnUpOK);
        }

        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            RegisterProtoPriority(2, 2);
        }

        //返回信息拿到 后覆盖信息然后调用事件
        void OnInfoGetOk(ByteBuf buf)
        {
            var msg=MessageUtils.DeSerialize<Proto.MeridianProto>(buf);
            ManagedSingleton<MeridianData>.Ins.Stage = msg.Stage;
            // The position in the Level list gives the type: Level[i] is stored under i+1. A reply
            // with three levels updates types 1, 2 and 3. An empty list leaves every type
            // untouched.
            for (int i = 0; i < msg.Level.Count; i++)
            {
                ManagedSingleton<MeridianData>.Ins.UpdateInfo(i+1, msg.Level[i]);
            }
            // InitedAllInfo and JudgeUpStage run only after the stage and all levels have been
            // written, so both see the complete reply.
            ManagedSingleton<MeridianData>.Ins.InitedAllInfo();
            ManagedSingleton<MeridianData>.Ins.JudgeUpStage();
            // 数据请求之后进行显示初始化
            ManagedSingleton<MeridianModule>.Ins.OnInitialize();
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Awaken_InfoGet, null, null, false);
        }

        //强化等级 失败
        void OnLevelUpgradeErr(ByteBuf buf)
        {
            // Codes 1 to 3 each have their own tip. Any other code, including 0 or a negative
            // value, falls through to the consumption-shortage tip, which also shows the code.
            var type = SocketByteUtil.ReadInt32(buf);
            switch (type)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("type非法", type);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", type);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", type);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足：", type);
                    break;
            }
        }

        //强化等级 成功
        void OnLevelUpgradeOk(ByteBuf buf)
        {
            // The reply is read as the type first and then the new level. For the values 3 and 12
            // this calls UpdateInfo(3, 12), and the event carries the list [3].
            var type = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<MeridianData>.Ins.UpdateInfo(type, SocketByteUtil.ReadInt32(buf));
            ManagedSingleton<MeridianData>.Ins.JudgeUpStage();
            List<int> cost = new();
            cost.Add(type);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Meridian_Upgrade, null, cost, false);
        }

        //快速强化 失败
        void OnFastUpErr(ByteBuf buf)
        {
            var type = SocketByteUtil.ReadInt32(buf);
            if (type == 1)
                TipsUtils.ServerErrorCodeOpenTips("条件不足",type);
        }

        //快速强化 成功
        void OnFastUpOK(ByteBuf buf)
        {
            List<int> cost = new();
            while (buf.ReadableCount > 0)
            {
                var type = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<MeridianData>.Ins.UpdateInfo(type, SocketByteUtil.ReadInt32(buf));
                cost.Add(type);
            }
            ManagedSingleton<MeridianData>.Ins.JudgeUpStage();
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Meridian_Upgrade, null, cost, false);
        }

        //升阶 失败
        void OnUpErr(ByteBuf buf)
        {
            var type = SocketByteUtil.ReadInt32(buf);
            // Only codes 1 to 3 show a tip. Any other code returns without any message.
            switch (type)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满阶了", type);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", type);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", type);
                    break;
                default:
                    return;
            }
        }

        //升阶 成功
        void OnUpOK(ByteBuf buf)
        {
            // The stage is written first, so UpdataInfosStatus and JudgeUpStage both work from the
            // new stage. The Meridian_UpUp event is raised only after both have run.
            ManagedSingleton<MeridianData>.Ins.Stage = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<MeridianData>.Ins.UpdataInfosStatus();
            ManagedSingleton<MeridianData>.Ins.JudgeUpStage();
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Meridian_UpUp, null, null, false);
        }
    }

}
