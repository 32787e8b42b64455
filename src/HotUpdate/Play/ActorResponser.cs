/*
 * Receives server replies for module 46 and hands each one, by reply number, to a handler that
 * decodes the ByteBuf. Error handlers read an int code, show a tip for it, and in most cases fire
 * an error event. Ok handlers read fields in the order the server wrote them, update ActorData,
 * Escrower or the scene, and fire EventModule events for the UI. OnGetActorAllOk loads every card,
 * then initializes ActorModule. Add and remove member replies for the main team and main actor set
 * Escrower's switching flag. Both actor change replies clear it.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
public class ActorResponser : BaseResponser
{
    /// <summary>
    /// Must equal ActorRequester's ModId so that replies to its requests land here.
    /// </summary>
    public override int ModId => 46;

    /// <summary>
    /// Keys are reply numbers, not request numbers. For example, request 3 (add member) is answered
    /// by 6 on error or 7 on success.
    /// </summary>
    protected override void OnInit() {
        handlers.Add(0, OnGetActorAllOk);
        handlers.Add(1, OnActorActiveBroadcast);
        handlers.Add(2, OnActorStarUpgradeErr);
        handlers.Add(3, OnActorStarUpgradeOk);
        handlers.Add(4, OnActorStarUpgradeQuickErr);
        handlers.Add(5, OnActorStarUpgradeQuickOk);
        handlers.Add(6, OnAddMemberErr);
        handlers.Add(7, OnAddMemberOk);
        handlers.Add(8, OnRemoveMemberErr);
        handlers.Add(9, OnRemoveMemberOk);
        handlers.Add(10, OnActorTeamChangeErr);
        handlers.Add(11, OnActorTeamChangeOk);
        handlers.Add(12, OnActorChangeErr);
        handlers.Add(13, OnActorChangeOk);
        handlers.Add(14, OnActorChangeBroadcast);
        handlers.Add(15, OnActorLeaderSetErr);
        handlers.Add(16, OnActorLeaderSetOk);
        handlers.Add(17, OnAddAssistErr);
        handlers.Add(18, OnAddAssistOk);
        handlers.Add(19, OnRemoveAssistErr);
        handlers.Add(20, OnRemoveAssistOk);
        handlers.Add(21, OnActorFullHp);
    }

    /// <summary>
    /// Only these five success replies get a queue priority here. Actor change ok (13) is queued as
    /// an immediate event, and the other four as UI updates.
    /// </summary>
    protected override void OnInitPriority() {
        RegisterProtoPriority(3, EventQueuePriority.UIUpdate);
        RegisterProtoPriority(7, EventQueuePriority.UIUpdate);
        RegisterProtoPriority(9, EventQueuePriority.UIUpdate);
        RegisterProtoPriority(11, EventQueuePriority.UIUpdate);        
        RegisterProtoPriority(13, EventQueuePriority.ImmediateEvent);        
    }

    // 帐号登录验证成功，所有演员返回
    private void OnGetActorAllOk(ByteBuf buf) {
        // The header proto is read and thrown away. This moves the buffer past it to the list of
        // cards.
        MessageUtils.DeSerialize<ActorsProto>(buf);

        // Cards are read until the buffer is empty. An empty list stores nothing, but both steps
        // below still run.
        while (buf.ReadableCount > 0) {
            var Proto = MessageUtils.DeSerialize<ActorCardProto>(buf);
            ActorData.Ins.SetActor(Proto, true);
        }

        // The event fires before ActorModule.OnInitialize, so its listeners see the loaded cards
        // while ActorModule is still uninitialized.
        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_GetAll_OK);
        ManagedSingleton<ActorModule>.Ins.OnInitialize();
    }

    // 演员激活
    private void OnActorActiveBroadcast(ByteBuf buf) {
        var Proto = MessageUtils.DeSerialize<ActorCardProto>(buf);
        // A single activated card is stored with false, where the bulk load passes true.
        ActorData.Ins.SetActor(Proto, false);

        // Two events fire: a general one that carries the id, and a dynamic one keyed by this
        // actor's id, for listeners that watch one actor only.
        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Active_Broadcast, null, Proto.Id);
        Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorActiveBroadcastKey, 
            Proto.Id));
    }

    // 演员升星
    private void OnActorStarUpgradeErr(ByteBuf buf) {
        // Codes 1 to 4 get specific tips, and any other code gets the generic one. The error event
        // fires in every case.
        var errCode = SocketByteUtil.ReadInt32(buf);

        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("道具不足", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("已经是最大星级了", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("没有激活", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("演员升星失败：未定义的错误类型", errCode);
                break;
        }

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_StarUpgrade_Err);
    }

    private void OnActorStarUpgradeOk(ByteBuf buf) {
        var actorId = SocketByteUtil.ReadInt32(buf);
        var star = SocketByteUtil.ReadInt32(buf);
        var actorInfo = ActorData.Ins.GetActorByActorId(actorId);
        // If the actor is not held locally, the new star is dropped, but both success events still
        // fire with the id.
        if (actorInfo != null) actorInfo.proto.Star = star;

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_StarUpgrade_OK, null, actorId);
        Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorStarUpgradeEventKey, 
            actorId));
    }

    // 演员升星(一键)
    private void OnActorStarUpgradeQuickErr(ByteBuf buf) {
        // Code 4 here has its own tip. The failure fires the same Actor_StarUpgrade_Err event as a
        // single upgrade, so listeners cannot tell the two apart.
        var errCode = SocketByteUtil.ReadInt32(buf);

        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("道具不足", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("已经是最大星级了", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("道具不够", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("演员一键升星失败：未定义的错误类型", errCode);
                break;
        }

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_StarUpgrade_Err);
    }

    private void OnActorStarUpgradeQuickOk(ByteBuf buf) {
        var actorId = SocketByteUtil.ReadInt32(buf);
        var actorStar = SocketByteUtil.ReadInt32(buf);
        var actorInfo = ActorData.Ins.GetActorByActorId(actorId);
        if (actorInfo != null) actorInfo.proto.Star = actorStar;

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_StarUpgrade_OK, null, actorId);
        Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorStarUpgradeEventKey, 
            actorId));
    }

    // 队伍操作
    private void OnAddMemberErr(ByteBuf buf) {
        // Codes 1 to 6 get specific tips and others the generic one. The error event always fires.
        var errCode = SocketByteUtil.ReadInt32(buf);

        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("队伍的槽位非法", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("位置非法", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("已经在目标队伍中了", errCode);
                break;
            case 5:
                TipsUtils.ServerErrorCodeOpenTips("本槽位不允许放该职业的演员", errCode);
                break;
            case 6:
                TipsUtils.ServerErrorCodeOpenTips("槽位未达到开启条件", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("添加队伍成员失败：未定义的错误类型", errCode);
                break;
        }

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_AddMember_Err);
    }

    private void OnAddMemberOk(ByteBuf buf) {
        int teamID = SocketByteUtil.ReadInt32(buf);
        int cell = SocketByteUtil.ReadInt32(buf);
        int id = SocketByteUtil.ReadInt32(buf);

        // Checked before TeamAddMember changes the team. The switching flag set here is cleared by
        // OnActorChangeOk or OnActorChangeErr.
        if (ActorData.Ins.IsMainTeamAndMainActor(teamID, cell)) Escrower.Ins.SetActorSwitching(true);

        ActorData.Ins.TeamAddMember(teamID, cell, id);
        // Restarts the join and leave cooldown timer after each successful add.
        ActorData.Ins.SetActorUpOrDownCDStartTime(false);

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_AddMember_OK, null, cell);
    }

    private void OnRemoveMemberErr(ByteBuf buf) {
        var errCode = SocketByteUtil.ReadInt32(buf);

        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("队伍的槽位非法", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("不在目标队伍中了", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("至少保留一个古神上阵", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("移除队伍成员失败：未定义的错误类型", errCode);
                break;
        }

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_RemoveMember_Err);
    }

    private void OnRemoveMemberOk(ByteBuf buf) {
        int teamID = SocketByteUtil.ReadInt32(buf);
        int cell = SocketByteUtil.ReadInt32(buf);
        var actorId = SocketByteUtil.ReadInt32(buf);

        // Same order as adding: test the main team and main actor first, then change the team,
        // then restart the cooldown.
        if (ActorData.Ins.IsMainTeamAndMainActor(teamID, cell)) Escrower.Ins.SetActorSwitching(true);

        ActorData.Ins.TeamRemoveMember(teamID, cell);
        ActorData.Ins.SetActorUpOrDownCDStartTime(false);

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_RemoveMember_OK, null, cell);
    }

    private void OnActorTeamChangeErr(ByteBuf buf) {
        var errCode = SocketByteUtil.ReadInt32(buf);

        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("出战中", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("副本中不能切换队伍", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("队伍中没有成员", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("切换队伍失败：未定义的错误类型", errCode);
                break;
        }

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_TramChange_Err);
    }

    private void OnActorTeamChangeOk(ByteBuf buf) {
        int teamID = SocketByteUtil.ReadInt32(buf);

        // Only the new main team is stored. No cooldown or switching flag is touched on a team
        // change.
        ActorData.Ins.SetMainTeam(teamID);

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_TramChange_Ok);
    }

    private void OnActorChangeErr(ByteBuf buf) {
        var errCode = SocketByteUtil.ReadInt32(buf);

        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("出战中", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("该槽位没有演员", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("切换古神CD中", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("切换演员失败：未定义的错误类型", errCode);
                break;
        }

        // Clears the switching flag only when set, ending a switch started by an add or remove
        // reply.
        if (Escrower.Ins.ActorSwitching) Escrower.Ins.SetActorSwitching(false);
    }

    private void OnActorChangeOk(ByteBuf buf) {
        int cell = SocketByteUtil.ReadInt32(buf);

        // The main actor must be set first, because SetSkills and the asset update below both read
        // ActorData.Ins.MainActor.
        ActorData.Ins.SetMainActor(cell);
        ActorData.Ins.SetActorSwitchCDEndTime(false);
        ManagedSingleton<SkillModule>.Ins.SetSkills();
        LeaderUtils.Idle();

        // With the map ready, the asset callback ends a pending scene transition. It hides the
        // head info, puts the body on the tile given by x and y, and refreshes the view. Otherwise
        // the callback marks the extra loading as done and fires Self_EnterScene. It does so only
        // when loading is on, the loader has finished, and scene entry is not waiting.
        if (SceneController.Ins.MapInited) {
            GlobalModule.SelfData.UpdateAsset(ActorData.Ins.MainActor.db.asset, 
                () => { 
                    if (LeaderUtils.SceneTransiting) {
                        LeaderUtils.Leader.HeadInfo.SetActive(false);
                        SelfData unitData = GlobalModule.SelfData;
                        unitData.Unit.Body.SetPostion(MapTools.CoordToPosition3D(new Point(unitData.x, unitData.y)));
                        SceneController.Ins.ValidateView(true, MoveState.NONE, Vector3.zero);
                        LeaderUtils.SceneTransitionComplete();
                    }
                });
        } else {
            GlobalModule.SelfData.UpdateAsset(ActorData.Ins.MainActor.db.asset, 
                () => {
                    if (LoaderModule.Ins.Loading && LoaderModule.Ins.LoaderLoaded &&
                        !SceneModule.Ins.IsEnterSceneWait) {
                        LoaderModule.Ins.SetExtraLoaded(true);
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Self_EnterScene);
                    }
                });
        }

        // Cleared at once, not inside the asset callbacks, so the flag is off before the new asset
        // has loaded.
        Escrower.Ins.SetActorSwitching(false);

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Change_Ok, null, cell);
    }

    private void OnActorChangeBroadcast(ByteBuf buf) {
        // The HeroId comes first in the buffer and the actor id follows, so the decode order is
        // fixed.
        var heroKey = new HeroId();
        heroKey.Decode(buf);
        var guid = heroKey.ToLong();
        int actorId = SocketByteUtil.ReadInt32(buf);
        // The broadcast is about another player's hero. If no unit has that guid, an error is
        // logged and the broadcast event still fires.
        var hero = Singleton<UnitManager>.Ins.GetUnit(guid, UnitType.Hero) as HeroData;
        if (hero != null) {
            hero.actorId = actorId;
            // An actor missing from the local data skips the asset update, as in the star upgrade
            // handlers.
            var actorInfo = ActorData.Ins.GetActorByActorId(actorId);
            if (actorInfo != null) hero.UpdateAsset(actorInfo.db.asset);
        } else
            LogUtil.LogError($"找不到guid={guid}的玩家");


        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Change_Broadcast);
    }

    private void OnActorLeaderSetErr(ByteBuf buf) {
        var errCode = SocketByteUtil.ReadInt32(buf);

        // Code 3 has no case here, so it shows the generic tip. Leader set failures show a tip but
        // fire no event.
        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("队伍槽位非法", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("该槽位没有成员", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("首发阵营设置失败：未定义的错误类型", errCode);
                break;
        }
    }

    private void OnActorLeaderSetOk(ByteBuf buf) {
        var teamID = SocketByteUtil.ReadInt32(buf);
        var cell = SocketByteUtil.ReadInt32(buf);
        // The team id is passed with the success event so listeners can refresh just that team.
        ActorData.Ins.SetLeaderCell(teamID, cell);

        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Leader_Set_Ok, null, teamID);
    }

    // 添加援护
    private void OnAddAssistErr(ByteBuf buf) {
        var errCode = SocketByteUtil.ReadInt32(buf);
        // Code 6 means the actor is already in the main team. Like the other assist error, this
        // handler shows only a tip and fires no event.
        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("队伍槽位非法", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("演员id非法", errCode);
                break;
            case 4:
                TipsUtils.ServerErrorCodeOpenTips("已经在队伍中了", errCode);
                break;
            case 5:
                TipsUtils.ServerErrorCodeOpenTips("槽位未达到开启条件", errCode);
                break;
            case 6:
                TipsUtils.ServerErrorCodeOpenTips("已经在主队伍中了", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型", errCode);
                break;
        }
    }

    private void OnAddAssistOk(ByteBuf buf) {
        int teamID = SocketByteUtil.ReadInt32(buf);
        int cell = SocketByteUtil.ReadInt32(buf);
        int id = SocketByteUtil.ReadInt32(buf);
        
        // Success updates only the assist slots through AssistTeamAddMember. The cooldown and
        // switching flag are left alone, unlike main team adds.
        ActorData.Ins.AssistTeamAddMember(teamID, cell, id);
        
        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Assist_Up_Ok);
    }

    // 移除援护
    private void OnRemoveAssistErr(ByteBuf buf) {
        var errCode = SocketByteUtil.ReadInt32(buf);
    
        switch (errCode) {
            case 1:
                TipsUtils.ServerErrorCodeOpenTips("队伍id非法", errCode);
                break;
            case 2:
                TipsUtils.ServerErrorCodeOpenTips("队伍槽位非法", errCode);
                break;
            case 3:
                TipsUtils.ServerErrorCodeOpenTips("不在目标队伍中了", errCode);
                break;
            default:
                TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型", errCode);
                break;
        }
    
    }

    private void OnRemoveAssistOk(ByteBuf buf) {
        int teamID = SocketByteUtil.ReadInt32(buf);
        int cell = SocketByteUtil.ReadInt32(buf);
        var actorId = SocketByteUtil.ReadInt32(buf);

        // The removed actor's id is read from the buffer, but only the team and cell are used to
        // clear the assist slot.
        ActorData.Ins.AssistTeamRemoveMember(teamID, cell);
        
        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Assist_Up_Down);
    }

    private void OnActorFullHp(ByteBuf buf)
    {
        // Resets every entry of MainActorIsDead to false. The buffer is not read.
        Array.Clear(ActorData.Ins.MainActorIsDead,0,ActorData.Ins.MainActorIsDead.Length);
        Singleton<EventModule>.Ins.TriggerEvent(EventId.Actor_Full_Hp);
    }
}
}
