/*
 * Decodes the team-up replies for module 96. OnInit maps each TeamUpMsg.TeamUp reply code to a
 * handler that reads its fields from the ByteBuf in a fixed order. Error handlers read one int
 * code and show a tip chosen by a switch, with a default case for unlisted codes. Success handlers
 * mostly store results in the TeamData singleton and raise an EventId event; GET_OK also calls
 * TeamModule.OnInitialize after seeding pass layers. The settle handler updates assist points and
 * pass layers and opens the victory window with the local hero first, and the sweep handler marks
 * a whole stage as passed.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamUpResponser : BaseResponser
    {
        /// <summary>
        /// Must equal TeamUpRequester's ModId of 96, the module its requests are sent on.
        /// </summary>
        public override int ModId { get => 96; }
        protected override void OnInit()
        {
            base.OnInit();
            // Each reply code gets its own handler. DUNGEON_ENTER registers only an error handler,
            // while GET and DUNGEON_SETTLE have only success handlers beside the shared ERR.
            handlers.Add((int)TeamUpMsg.TeamUp.ERR, OnTeamUpErr);
            handlers.Add((int)TeamUpMsg.TeamUp.GET_OK, OnTeamUpGetOk);
            handlers.Add((int)TeamUpMsg.TeamUp.MEMBER_RECOMMEND_LIST_ERR, OnTeamMemberRecommendListErr);
            handlers.Add((int)TeamUpMsg.TeamUp.MEMBER_RECOMMEND_LIST_OK, OnTeamMemberRecommendListGetOK);
            handlers.Add((int)TeamUpMsg.TeamUp.DUNGEON_ENTER_ERR, OnTeamUpDungeonEnterErr);
            handlers.Add((int)TeamUpMsg.TeamUp.DUNGEON_SETTLE, OnTeamUpDungeonSettle);
            handlers.Add((int)TeamUpMsg.TeamUp.CHATCHANNEL_INVIT_ERR, OnTeamUpChatChannelInviteErr);
            handlers.Add((int)TeamUpMsg.TeamUp.LEADER_CHOOSE_LAYER_ERR, OnTeamUpLeaderChooseLayerErr);
            handlers.Add((int)TeamUpMsg.TeamUp.LEADER_CHOOSE_LAYER_OK, OnTeamUpLeaderChooseLayerOk);
            handlers.Add((int)TeamUpMsg.TeamUp.TEAM_LIST_ERR, OnTeamUpTeamListErr);
            handlers.Add((int)TeamUpMsg.TeamUp.TEAM_LIST_OK, OnTeamUpTeamListOk);
            handlers.Add((int)TeamUpMsg.TeamUp.AUTO_FIGHT_SET_ERR, OnTeamUpAutoFightSetErr);
            handlers.Add((int)TeamUpMsg.TeamUp.AUTO_FIGHT_SET_OK, OnTeamUpAutoFightSetOk);
            handlers.Add((int)TeamUpMsg.TeamUp.DUNGEON_SWEEP_ERR, OnTeamUpSWEEP_ERR);
            handlers.Add((int)TeamUpMsg.TeamUp.DUNGEON_SWEEP_OK, OnTeamUpSWEEP_OK);
        }
        /// <summary>
        /// 组队副本服务暂不可用
        /// 通用错误码
        /// </summary>
        private void OnTeamUpErr(ByteBuf buf)
        {
            // Codes here come from CommonMsg.EnumCommon. Only UNAVAILABLE has its own text; every
            // other value falls to the default tip, which still receives the code.
            int code = SocketByteUtil.ReadInt32(buf);
            switch(code)
            {
                case (int)CommonMsg.EnumCommon.UNAVAILABLE:
                    TipsUtils.ServerErrorCodeOpenTips("组队副本服务暂不可用",code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("组队副本通用错误码未定义的错误类型",code);
                    break;
            }
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        private void OnTeamUpGetOk(ByteBuf buf)
        {
            // The reply starts with three ints in fixed order: current stage, current layer and
            // assist points.
            ManagedSingleton<TeamData>.Ins.Stage = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TeamData>.Ins.Layer = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TeamData>.Ins.AssistCount = SocketByteUtil.ReadInt32(buf);
            // The rest is (stage, layer) int pairs, read until the buffer is empty.
            while (buf.ReadableCount > 0)
            {
                int stage = SocketByteUtil.ReadInt32(buf);
                int layer = SocketByteUtil.ReadInt32(buf);
                // Zero layers are skipped, so the stage stays absent from PassLayer rather than
                // being stored as 0. Pairs (2, 5) and (3, 0) give PassLayer[2] = 5 and no key 3.
                // Existing keys are overwritten, not cleared first.
                if(layer > 0)
                {
                    ManagedSingleton<TeamData>.Ins.PassLayer[stage] = layer;
                }
            }
            // Listeners of TeamUpGetOk run before TeamModule.OnInitialize is called.
            EventModule.Ins.TriggerEvent(EventId.TeamUpGetOk);
            ManagedSingleton<TeamModule>.Ins.OnInitialize();
        }
        /// <summary>
        /// 获取邀请列表错误
        /// </summary>
        private void OnTeamMemberRecommendListErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                // Uses the same three codes as the team-list error handler, with a different
                // default text.
                case (int)TeamUpMsg.EnumTeamUp.NO_SCENE:
                    TipsUtils.ServerErrorCodeOpenTips("没发来场景id", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.MATCH_ROBOT:
                    TipsUtils.ServerErrorCodeOpenTips("匹配机器人中；前端直接弹匹配成功提示，不能提示在匹配机器人", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.IRREGULAR:
                    TipsUtils.ServerErrorCodeOpenTips("所在场景不能组队", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("获取推荐玩家列表失败未定义的错误类型", code);
                    break;
            }
        }
        /// <summary>
        /// 获取邀请列表
        /// </summary>
        private void OnTeamMemberRecommendListGetOK(ByteBuf buf)
        {
            // Reply layout: the scene config id, then records until the buffer is empty.
            int sceneCfgID = SocketByteUtil.ReadInt32(buf);
            List<TeamInviteInfo> list = new List<TeamInviteInfo>();
            TeamInviteInfo info;
            while (buf.ReadableCount > 0)
            {
                // Each record is a HeroProfileProto followed by two ints. The first int is read
                // into p, and the second is passed to TeamInviteInfo together with the profile.
                HeroProfileProto memberData = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                int p = SocketByteUtil.ReadInt32(buf);
                info = new TeamInviteInfo(memberData,SocketByteUtil.ReadInt32(buf));
                list.Add(info);
            }
            // The list goes out as the event argument; with no records it is empty, but the event
            // still fires.
            EventModule.Ins.TriggerEvent(EventId.TeamMemberListGetOK, null, list);
        }

        /// <summary>
        /// 进入组队副本错误
        /// </summary>
        private void OnTeamUpDungeonEnterErr(ByteBuf buf)
        {
            // Most codes only call ServerErrorCodeOpenTips. IN_SCENE and IN_TEAM_OTHERS first show
            // a second tip through OpenLangTips or a Lang lookup.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case (int)TeamUpMsg.EnumTeamUp.LEVEL_INSUFFICIENT:
                    TipsUtils.ServerErrorCodeOpenTips("等级不满足", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.IN_SCENE:
                    TipsUtils.OpenLangTips("玩家正在副本中，请稍后再试");
                    TipsUtils.ServerErrorCodeOpenTips("在副本中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.TASK_NO_COMPLETE:
                    TipsUtils.ServerErrorCodeOpenTips("任务未完成", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.VIT_INSUFFICIENT:
                    TipsUtils.ServerErrorCodeOpenTips("体力不满足", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.HISTORY_SCENIC:
                    TipsUtils.ServerErrorCodeOpenTips("剧情副本前置场景条件不满足（包括进入高难度场景要求低难度场景3星）", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.HISTORY_SCENIC_FORBIDEN:
                    TipsUtils.ServerErrorCodeOpenTips("禁地副本要求的剧情副本条件不满足", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.LAST_LAYER_UNPASS:
                    TipsUtils.ServerErrorCodeOpenTips("禁地副本上一级还没过关", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.ENTER_FORBIDEN_LIMIT:
                    TipsUtils.ServerErrorCodeOpenTips("禁地副本没有进入次数了", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.ESCORT_ING:
                    TipsUtils.ServerErrorCodeOpenTips("护送中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.NO_TARGET_SCENE:
                    TipsUtils.ServerErrorCodeOpenTips("没有设置目标场景", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.ARENA_1V1_MATCH_ING:
                    TipsUtils.ServerErrorCodeOpenTips("竞技场匹配中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.IN_TEAM_OTHERS:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("对方已经在队伍中"));
                    TipsUtils.ServerErrorCodeOpenTips("在队伍中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.ITEM_NO_ENOUGH:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.ARENA_3V3_TEAM_MATCH_ING:
                    TipsUtils.ServerErrorCodeOpenTips("竞技场3v3匹配中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.NOT_GROUP:
                    TipsUtils.ServerErrorCodeOpenTips("不是组队副本场景", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.REACH_LIMIT:
                    TipsUtils.ServerErrorCodeOpenTips("达到次数上限", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.MATCH_ING:
                    TipsUtils.ServerErrorCodeOpenTips("快速匹配组队副本中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.CHANGE_SCENE:
                    TipsUtils.ServerErrorCodeOpenTips("切换场景中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.NOT_IN_TEAM:
                    TipsUtils.ServerErrorCodeOpenTips("不在队伍中", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.NOT_CAPTAIN:
                    TipsUtils.ServerErrorCodeOpenTips("不是队长", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.SCENE_ILLEGAL:
                    TipsUtils.ServerErrorCodeOpenTips("场景非法", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.CONDITION_INSUFFICIENT:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("加入失败未定义的错误类型", code);
                    break;
            }
        }

        /// <summary>
        /// 组队副本结算结果
        /// </summary>
        private void OnTeamUpDungeonSettle(ByteBuf buf)
        {
            // The first int is the won scene id; the layer config below is looked up from
            // SceneModule.MapId instead.
            int winSceneId = SocketByteUtil.ReadInt32(buf);
            HeroProfileProto msg;
            PrizeProto prize;
            bool result;
            VictoryData victoryData;
            VictoryData self = null;
            List<VictoryData> others = new List<VictoryData>();
            // IsVictory is set before decoding. TeamModule.OnSceneChange reads it on leaving, to
            // choose between reopening the same scene and moving to the next layer.
            ManagedSingleton<TeamData>.Ins.IsVictory = true;
            TeamMountainDB sceneCfg = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(Singleton<SceneModule>.Ins.MapId);
            // Assist points are only added in a team of more than one. The first currency amount
            // in the layer's PRIZE_CurrencyStruct is added and the total clamped to
            // maxAssistPoint, so 90 plus 20 with a cap of 100 gives 100. First throws if that
            // struct is empty.
            if (ManagedSingleton<TeamData>.Ins.MemberCount > 1)
            {
                ManagedSingleton<TeamData>.Ins.AssistCount += (int)sceneCfg.PRIZE_CurrencyStruct.First().Value.ToLong();
                ManagedSingleton<TeamData>.Ins.AssistCount = Mathf.Min(ManagedSingleton<TeamData>.Ins.AssistCount,RoleUtils.SundryDb.maxAssistPoint);
            }
            // Each record is a HeroProfileProto and a bool result. A PrizeProto follows only when
            // the result is true, so reading must branch on it to stay aligned.
            while (buf.ReadableCount > 0)
            {
                msg = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                result = SocketByteUtil.ReadBool(buf);
                if (result)
                {
                    prize = MessageUtils.DeSerialize<PrizeProto>(buf);
                    // Only the local hero's own pass record, and UpdataData, are advanced to this
                    // layer.
                    if (GlobalModule.SelfData.HeroId.IsSame(msg.Id))
                    {
                        ManagedSingleton<TeamData>.Ins.PassLayer[sceneCfg.stage] = sceneCfg.layer;
                        ManagedSingleton<TeamData>.Ins.UpdataData(sceneCfg.stage, sceneCfg.layer);
                    }
                     // Team members found by id also get their per-member pass record set; ids not
                     // in the team are skipped.
                     TeamMember teamMember = ManagedSingleton<TeamData>.Ins.GetMember(msg.Id);
                    if(teamMember != null)
                    {
                        teamMember.passLayer[sceneCfg.stage] = sceneCfg.layer;
                    }
                }
                else
                    prize = null;
                victoryData = new VictoryData(msg, result, prize);
                // Records are split so the local hero can be listed first.
                if (GlobalModule.SelfData.HeroId.IsSame(msg.Id))
                    self = victoryData;
                else
                    others.Add(victoryData);
            }
            // Puts the local hero's entry at index 0, ahead of the others in server order, for
            // TeamVictoryWindow.
            others.Insert(0, self);

            Singleton<WindowManager>.Ins.Open<TeamVictoryWindow>(UIRootType.UI, others);
            // TeamUpDungeonSettle fires after the window is opened and after all TeamData updates.
            EventModule.Ins.TriggerEvent(EventId.TeamUpDungeonSettle);
        }

        /// <summary>
        /// 队长喊话查找队员错误
        /// </summary>
        private void OnTeamUpChatChannelInviteErr(ByteBuf buf)
        {
            // NO_OPEN comes from TeamUpMsg.EnumTeamUp and CD from CommonMsg.EnumCommon, so both
            // enums share this switch.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case (int)TeamUpMsg.EnumTeamUp.NO_OPEN:
                    TipsUtils.ServerErrorCodeOpenTips("功能未开启", code);
                    break;
                case (int)CommonMsg.EnumCommon.CD:
                    TipsUtils.ServerErrorCodeOpenTips("cd冷却中", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("喊人失败未定义的错误类型", code);
                    break;
            }
        }

        /// <summary>
        /// 队长选择层数错误
        /// </summary>
        private void OnTeamUpLeaderChooseLayerErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            // Shares the SCENE_ILLEGAL and CONDITION_INSUFFICIENT texts with the dungeon-enter
            // error handler.
            switch (code)
            {
                case (int)TeamUpMsg.EnumTeamUp.SCENE_ILLEGAL:
                    TipsUtils.ServerErrorCodeOpenTips("场景非法", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.CONDITION_INSUFFICIENT:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("队长选择层数，通知队员失败未定义的错误类型", code);
                    break;
            }
        }
        /// <summary>
        /// 队长选择层数成功
        /// </summary>
        private void OnTeamUpLeaderChooseLayerOk(ByteBuf buf)
        {
            // The payload is the chosen scene config id followed by an int. Only the id is stored,
            // and it becomes the scene that EnterScene and CheckFullAndAutoEnter use.
            var sceneID = SocketByteUtil.ReadInt32(buf);
            var time = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TeamData>.Ins.SceneCfgID = sceneID;
            // The id is also passed as arg1 of TeamLeaderChooseLayer.
            EventModule.Ins.TriggerEvent(EventId.TeamLeaderChooseLayer, arg1: sceneID);
        }

        /// <summary>
        /// 可加入队伍列表请求错误
        /// </summary>
        private void OnTeamUpTeamListErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case (int)TeamUpMsg.EnumTeamUp.INVALID_PHASE:
                    TipsUtils.ServerErrorCodeOpenTips("无效的阶段", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.MATCH_ROBOT:
                    TipsUtils.ServerErrorCodeOpenTips("匹配机器人中；前端直接弹匹配成功提示，不能提示在匹配机器人", code);
                    break;
                case (int)TeamUpMsg.EnumTeamUp.IRREGULAR:
                    TipsUtils.ServerErrorCodeOpenTips("所在场景不能组队", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("获取可加入队伍列表失败未定义的错误类型", code);
                    break;
            }
        }
        /// <summary>
        /// 可加入队伍列表请求成功
        /// </summary>
        private void OnTeamUpTeamListOk(ByteBuf buf)
        {
            // The list is cleared first so it holds only this reply's teams; an empty reply leaves
            // it empty and still raises TeamListGetOk.
            ManagedSingleton<TeamData>.Ins.TeamClientProtos.Clear();
            while (buf.ReadableCount > 0)
            {
                TeamClientProto proto = MessageUtils.DeSerialize<TeamClientProto>(buf);
                ManagedSingleton<TeamData>.Ins.TeamClientProtos.Add(proto);
            }
            EventModule.Ins.TriggerEvent(EventId.TeamListGetOk);
        }

        /// <summary>
        /// 队长设置自动下一层错误
        /// </summary>
        private void OnTeamUpAutoFightSetErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case (int)TeamUpMsg.EnumTeamUp.FIGHT_ING:
                    TipsUtils.ServerErrorCodeOpenTips("战斗中，没有结算", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("队长设置自动下一层失败未定义的错误类型", code);
                    break;
            }
        }

        /// <summary>
        /// 队长设置自动下一层，通知队员成功
        /// </summary>
        private void OnTeamUpAutoFightSetOk(ByteBuf buf)
        {
            // The flag is only forwarded as the event argument; nothing here stores it.
            var isAuto = SocketByteUtil.ReadBool(buf);
            EventModule.Ins.TriggerEvent(EventId.TeamAutoFightSet, arg1: isAuto);
        }

        /// <summary>
        /// 扫荡 ERR
        /// </summary>
        private void OnTeamUpSWEEP_ERR(ByteBuf buf)
        {
            // Sweep errors use TeamUpDungeonSweepEnum codes, not TeamUpMsg.EnumTeamUp.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case (int)TeamUpDungeonSweepEnum.EnumTeamUpDungeonSweep.INVALID_PHASE:
                    TipsUtils.ServerErrorCodeOpenTips("无效的阶段", code);
                    break;
                case (int)TeamUpDungeonSweepEnum.EnumTeamUpDungeonSweep.NOT_CLEARANCE:
                    TipsUtils.ServerErrorCodeOpenTips("无效的阶段", code);
                    break;
                case (int)TeamUpDungeonSweepEnum.EnumTeamUpDungeonSweep.SOLO:
                    TipsUtils.ServerErrorCodeOpenTips("只能单人扫荡", code);
                    break;
                case (int)TeamUpDungeonSweepEnum.EnumTeamUpDungeonSweep.IN_SCENE:
                    TipsUtils.ServerErrorCodeOpenTips("已经在组队场景中了", code);
                    break;
                case (int)TeamUpDungeonSweepEnum.EnumTeamUpDungeonSweep.LACK_GIFT:
                    TipsUtils.ServerErrorCodeOpenTips("没有可领取的奖励", code);
                    break;

                default:
                    TipsUtils.ServerErrorCodeOpenTips("其他报错", code);
                    break;
            }
        }


        /// <summary>
        /// 扫荡 OK
        /// </summary>
        private void OnTeamUpSWEEP_OK(ByteBuf buf)
        {
            // Reply layout: the stage as an int, then one PrizeProto for the whole sweep.
            int stage = SocketByteUtil.ReadInt32(buf);
            PrizeProto prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);

            // Both index 0 and the last entry are read below, so the stage must have at least one
            // layer config.
            var sceneCfgList = ManagedSingleton<TeamData>.Ins.GetLayerListByStage(stage);

            // Without a recorded pass, the start layer defaults to 1.
            int passLayer = 1;
            if(ManagedSingleton<TeamData>.Ins.PassLayer.ContainsKey(stage))
            {
                passLayer = ManagedSingleton<TeamData>.Ins.PassLayer[stage];
            }

            // The title is the first layer's localized StageName, then the stage number, then a
            // localized suffix.
            string stageName = Lang.Ins.DBGet(sceneCfgList[0].StageName) + stage + Lang.Ins.Get("阶段");
            // The label uses the literal 10 as its top. PassLayer 9 makes passLayer + 1 == 10 and
            // gives the single label with 10; PassLayer 4 gives the range 4 to 10; no record gives
            // 1 to 10.
            string layer = passLayer + 1 == 10 ? string.Format(Lang.Ins.Get("第{0}层"), 10) : string.Format(Lang.Ins.Get("第{0}-{1}层"), passLayer, 10);
            // The stage is recorded as fully passed, using its layer count as the pass value; a
            // stage with 10 configs stores 10. The label above was already built from the old
            // value.
            ManagedSingleton<TeamData>.Ins.PassLayer[stage] = sceneCfgList.Count;
            ManagedSingleton<TeamData>.Ins.UpdataData(stage,sceneCfgList.Count);
            // The event carries the id of the stage's last layer config.
            EventModule.Ins.TriggerEvent(EventId.TeamUpSweep,null,sceneCfgList[sceneCfgList.Count - 1].id);            
            // The prize is converted by CommonUtil.GetPrizeItemData before the sweep window shows
            // it under the stage and layer text.
            TipsUtils.OpensDungeonSweepWindow(stageName + " " + layer, prizeProto: CommonUtil.GetPrizeItemData(prizeProto));
        }
    }
}
