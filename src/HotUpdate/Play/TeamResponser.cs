/*
 * Receives the team module's server replies and turns each one into client state changes, UI
 * windows, tips and events. OnInit fills the inherited handlers table once, keyed by the int value
 * of each RespCmd member. Each handler reads its payload from a ByteBuf, either field by field or
 * as a protobuf team message through MessageUtils. It writes into the shared TeamData singleton
 * and then fires EventModule events so listeners see the updated state. Full team snapshots from
 * the enter, query and info replies all pass through OnTeamDataResp, which rebuilds the member
 * list and picks the target scene. The heroId field is one decode buffer reused by many handlers,
 * so its contents only hold for the handler that just decoded into it.
 */
using UnityEngine;
using AOT;
using Google.Protobuf;
using Proto;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
	public class TeamResponser : BaseResponser
	{
		/// <summary>
		/// Ties this responder to the team module by returning the Mods.ModId.Team value as an int.
		/// </summary>
		override public int ModId { get { return (int)Mods.ModId.Team; } }
		/// <summary>
		/// Guards OnInit so the command-to-handler table is filled at most once per instance, even
		/// if initialisation runs again.
		/// </summary>
		bool inited = false;
		/// <summary>
		/// Shared scratch id that handlers overwrite with Decode before reading it; its contents
		/// are only meaningful until the next decode.
		/// </summary>
		HeroId heroId;
		ChatData chatData;
		/// <summary>
		/// Maps each reply command, cast from RespCmd to int, to the method that parses it; each
		/// command appears once, so every reply has exactly one handler.
		/// </summary>
		override protected void OnInit()
		{
			if (inited) return;
			inited = true;
			heroId = new HeroId();

			handlers.Add((int)RespCmd.TeamErr, OnTeamErr);
			handlers.Add((int)RespCmd.Enter, OnEnterTeam);
			handlers.Add((int)RespCmd.TeamLeave, OnLeaveTeam);
			handlers.Add((int)RespCmd.TeamChange, OnTeamChanged);
			handlers.Add((int)RespCmd.TeamMemberAdd, TeamMemberAdd);
			handlers.Add((int)RespCmd.TeamMemberLeave, TeamMemberLeave);
			handlers.Add((int)RespCmd.TeamLeaderChange, TeamLeaderChange);
			handlers.Add((int)RespCmd.TeamMemberOffline, MemberOffline);
			handlers.Add((int)RespCmd.TeamMemberOnline, MemberOnline);
			handlers.Add((int)RespCmd.TeamResApply, ApplyJoinTeam);
			handlers.Add((int)RespCmd.resTeamMatchOK, resTeamMatchOK);
			handlers.Add((int)RespCmd.TeamTargetChange, targetChange);
			handlers.Add((int)RespCmd.reqGetLeader, reqGetLeader);
			handlers.Add((int)RespCmd.TeamResList, GetAppliList);
			handlers.Add((int)RespCmd.TeamResTeamNum, getTargetsTeamNumber);
			handlers.Add((int)RespCmd.TeamGetSet, getTeamSet);
			handlers.Add((int)RespCmd.resTeamInviteErr, TeamInviteErr);
			handlers.Add((int)RespCmd.TeamResInviteOk, TeamInviteOk);
			handlers.Add((int)RespCmd.resTeamInvite, TeamInvite);
			handlers.Add((int)RespCmd.respTeamInviteReplyErr, OnInviteReplyErr);
			handlers.Add((int)RespCmd.respTeamApplyReplyErr, OnApplyReplyErr);
			handlers.Add((int)RespCmd.TeamCreateErr, OnTeamCreateErr);
			handlers.Add((int)RespCmd.TeamApplyErr, OnTeamApplyErr);
			handlers.Add((int)RespCmd.TeamMatchSetErr, OnTeamMatchErr);
			handlers.Add((int)RespCmd.TeamReadyErr, TeamReadyErr);
			handlers.Add((int)RespCmd.TeamReadyOk, TeamReadyOk);
			handlers.Add((int)RespCmd.TeamReadyCanceled, TeamReadyCanceled);
			handlers.Add((int)RespCmd.TeamRecruitErr, TeamRecruitErr);
			handlers.Add((int)RespCmd.TeamRecruit, TeamRecruit);
			handlers.Add((int)RespCmd.TeamQueryErr, TeamQueryErr);
			handlers.Add((int)RespCmd.TeamQueryOk, TeamQueryOk);
			handlers.Add((int)RespCmd.GetMemberSceneOk, OnGetMemberSceneOk);
			handlers.Add((int)RespCmd.GetLeaderPositionOk, OnGetLeaderPositionOk);
			handlers.Add((int)RespCmd.GetLeaderPositionErr, OnGetLeaderPositionErr);
			handlers.Add((int)RespCmd.TeleportToLeaderErr, OnTeleportToLeaderErr);
			handlers.Add((int)RespCmd.TeleportToLeaderOk, OnTeleportToLeaderOk);
			handlers.Add((int)RespCmd.TeamCallBroadcast, OnTeamCallBroadcast);
			
			handlers.Add((int)RespCmd.TeamMemberSkinChange, OnTeamMemberSkinChange);
			
			handlers.Add((int)RespCmd.TeamFollowLeaderErr, OnTeamFollowLeaderErr);
			handlers.Add((int)RespCmd.TeamFollowLeaderBroadcast, OnTeamFollowLeaderBroadcast);

			handlers.Add((int)RespCmd.TeamLeaderSceneEnter, OnTeamLeaderSceneEnter);
			
			handlers.Add((int)RespCmd.TeamMatchQuickErr, OnTeamMatchQuickErr);
			handlers.Add((int)RespCmd.TeamMatchQuickOk, OnTeamMatchQuickOk);
			handlers.Add((int)RespCmd.TeamMatchQuickSuccess, OnTeamMatchQuickSuccess);
			handlers.Add((int)RespCmd.TeamMatchQuickCancelBroadcast, OnTeamMatchQuickCancelBroadcast);
			
			handlers.Add((int)RespCmd.TeamFreeHelpSetErr, OnTeamFreeHelpSetErr);
			handlers.Add((int)RespCmd.TeamFreeHelpSetOK, OnTeamFreeHelpSetOK);

			handlers.Add((int)RespCmd.TeamPrivateSetErr, OnTeamPrivateSetErr);
			handlers.Add((int)RespCmd.TeamPrivateSetOk, OnTeamPrivateSetOk);

			handlers.Add((int)RespCmd.TeamInfoGetOk, OnTeamInfoGetOk);
		}

		//无偿帮助
		void OnTeamFreeHelpSetErr(ByteBuf buf) {
			// Only codes 1 to 3 raise a tip; any other code is read and dropped silently.
			int error = buf.ReadInt();
			if (error == 1) {
				TipsUtils.ServerErrorCodeOpenTips("没在队伍中", error);
			} else if (error == 2) {
				TipsUtils.ServerErrorCodeOpenTips("队伍中只有自己", error);
			} else if (error == 3) {
				TipsUtils.ServerErrorCodeOpenTips("目标场景不能无偿帮助", error);	
			}
		}
		void OnTeamFreeHelpSetOK(ByteBuf buf) {
			
			var isFreeHelp = buf.ReadBool();
		}
		
		//快速匹配
		void OnTeamMatchQuickErr(ByteBuf buf) {
			// Codes 102 and 103 share the same tip, and other codes show nothing.
			int error = buf.ReadInt();
			if (error == 101) {
				TipsUtils.ServerErrorCodeOpenTips("非法场景id", error);
			} else if (error == 102 || error == 103) {
				TipsUtils.ServerErrorCodeOpenTips("正在匹配中", error);
			}
		}
		void OnTeamMatchQuickSuccess(ByteBuf buf) {
			
		}
		
		void OnTeamMatchQuickCancelBroadcast(ByteBuf buf) {
			
		}
		
		void OnTeamMatchQuickOk(ByteBuf buf) {
			
		}
		
		void OnTeamLeaderSceneEnter(ByteBuf buf) {
			// The payload holds the leader's hero id followed by a scene id, and the reads must
			// keep that order to stay aligned with the bytes.
			heroId.Decode(buf);
			var sceneId = buf.ReadInt();
		}
		
		void OnTeamFollowLeaderBroadcast(ByteBuf buf) {
			heroId.Decode(buf);
			var m = ManagedSingleton<TeamData>.Ins.GetMember(heroId);
		}
		
		void OnTeamFollowLeaderErr(ByteBuf buf) {
			int error = buf.ReadInt();
		}
		
		void OnTeamMemberSkinChange(ByteBuf buf)
		{
			heroId.Decode(buf);
			var m = ManagedSingleton<TeamData>.Ins.GetMember(heroId);
		}
		
		void OnTeamCallBroadcast(ByteBuf buf) {
			// A self team id of zero or less means the player is not in a team, so the call is
			// ignored; OnLeaveTeam resets it to 0.
			if (GlobalModule.SelfData.teamId <= 0) return;
			var leader = ManagedSingleton<TeamData>.Ins.leader;
		}
		
		void OnTeleportToLeaderOk(ByteBuf buf) {
			heroId.Decode(buf);
		}

		void OnTeleportToLeaderErr(ByteBuf buf) {
			int error = buf.ReadInt();
			// Only code 101 shows a tip here.
			if (error == 101)
			{
				TipsUtils.ServerErrorCodeOpenTips("队长在副本中", error);
			}
		}
		
		void OnGetLeaderPositionOk(ByteBuf buf) {
			heroId.Decode(buf);
			var sceneId = buf.ReadInt();
			// Coordinates arrive as integers in thousandths, x first and then z, with y fixed at
			// 0; for example, a raw 12500 and -3000 become (12.5, 0, -3).
			var position = new UnityEngine.Vector3(buf.ReadInt() * .001f, 0, buf.ReadInt() * .001f);
		}
		
		void OnGetLeaderPositionErr(ByteBuf buf) {
			int error = buf.ReadInt();
		}
		
		void OnGetMemberSceneOk(ByteBuf buf) {
			heroId.Decode(buf);
			var sceneId = buf.ReadInt();
			// The member's x and z arrive as raw ints in that order, after the hero id and scene
			// id.
			var posx = buf.ReadInt();
			var posz = buf.ReadInt();
		}
		
		//总错误
		public void OnTeamErr(ByteBuf buf)
		{
			// General team error: each known code shows the server error tip with its code. Codes
			// 4, 6, 13 and 23 first open an extra localized tip through Lang. Code 7 opens a
			// language tip as well, code 36 opens only a language tip, and unknown codes show a
			// generic prefix with the code.
			int error = buf.ReadInt();
			switch (error)
			{
				case 1: TipsUtils.ServerErrorCodeOpenTips("场景id非法",error); break;
				case 2: TipsUtils.ServerErrorCodeOpenTips("不满足进入场景的条件",error); break;
				case 3: TipsUtils.ServerErrorCodeOpenTips("您处于别的组队中",error); break;
				case 4: TipsUtils.OpenTips(Lang.Ins.Get("对方已经在队伍中")); TipsUtils.ServerErrorCodeOpenTips("没在队伍中", error); break;
				case 5: TipsUtils.ServerErrorCodeOpenTips("您不是队长",error); break;
				case 6: TipsUtils.OpenTips(Lang.Ins.Get("该队伍已解散")); TipsUtils.ServerErrorCodeOpenTips("该队伍已解散",error); break;
				case 7: TipsUtils.OpenLangTips("当前队伍已满人"); TipsUtils.ServerErrorCodeOpenTips("队伍已经满员",error); break;
				case 8: TipsUtils.ServerErrorCodeOpenTips("正在匹配中",error); break;
				case 9: TipsUtils.ServerErrorCodeOpenTips("目标不存在",error); break;
				case 10: TipsUtils.ServerErrorCodeOpenTips("不符合进入条件",error); break;
				case 11: TipsUtils.ServerErrorCodeOpenTips("不能移除自己",error); break;
				case 12: TipsUtils.ServerErrorCodeOpenTips("你已经是队长了",error); break;
				case 13: TipsUtils.OpenTips(Lang.Ins.Get("对方已经在队伍中")); TipsUtils.ServerErrorCodeOpenTips("对方已经在队伍中",error); break;
				case 14: TipsUtils.ServerErrorCodeOpenTips("已经取消了准备",error); break;
				case 15: TipsUtils.ServerErrorCodeOpenTips("已经准备了",error); break;
				case 16: TipsUtils.ServerErrorCodeOpenTips("请先准备",error); break;
				case 17: TipsUtils.ServerErrorCodeOpenTips("正在护送中", error); break;
				case 18: TipsUtils.ServerErrorCodeOpenTips("该玩家目前无法进入队伍，请稍后重试", error); break;
				case 19: TipsUtils.ServerErrorCodeOpenTips("正在竞技场匹配中", error); break;
				case 20: TipsUtils.ServerErrorCodeOpenTips("对方正在竞技场匹配中", error); break;
				case 21: TipsUtils.ServerErrorCodeOpenTips("等级不足", error); break;
				case 22: TipsUtils.ServerErrorCodeOpenTips("评分不足", error); break;
				case 23: TipsUtils.OpenTips(Lang.Ins.Get("邀请失败，对方不在线"));  TipsUtils.ServerErrorCodeOpenTips("对方已离线", error); break;
				case 24: TipsUtils.ServerErrorCodeOpenTips("等级不足", error); break;
				case 25: TipsUtils.ServerErrorCodeOpenTips("评分不足", error); break;
				case 26: TipsUtils.ServerErrorCodeOpenTips("竞技场3v3匹配中", error); break;
				case 27: TipsUtils.ServerErrorCodeOpenTips("对方竞技场3v3匹配中", error); break;
				case 28: TipsUtils.ServerErrorCodeOpenTips("人数过多", error); break;
				case 29: TipsUtils.ServerErrorCodeOpenTips("存在队员段位差距过大，将无法进行该活动", error); break;
				case 30: TipsUtils.ServerErrorCodeOpenTips("不在3V3活动时间内", error); break;
				case 31: TipsUtils.ServerErrorCodeOpenTips("快速匹配组队副本中", error); break;
				case 32: TipsUtils.ServerErrorCodeOpenTips("对方快速匹配组队副本中", error); break;
				case 33: TipsUtils.ServerErrorCodeOpenTips("该队伍正在匹配中，暂时无法加入", error); break;
				case 34: TipsUtils.ServerErrorCodeOpenTips("当前正在匹配中，无法退出队伍", error); break;
				case 35: TipsUtils.ServerErrorCodeOpenTips("目标所在场景不能加入队伍", error); break;
				case 36: TipsUtils.OpenLangTips("该队伍在副本中，无法加入队伍", null); break;
				default: TipsUtils.ServerErrorCodeOpenTips("组队错误未匹配错误码：", error); break;
			}
		}
		//广播进入组队
		public void OnEnterTeam(ByteBuf buf)
		{
			// The snapshot is applied to TeamData before any UI opens, so the stage window and
			// MainTeam read the new team id, members and scene.
			TeamClientProto proto = MessageUtils.DeSerialize<TeamClientProto>(buf);

			var teamid = ManagedSingleton<TeamData>.Ins.TeamID;
			var newTeamID = proto.TeamID;
			OnTeamDataResp(proto);
			// CurMatchType was just set inside OnTeamDataResp when the scene's map record was
			// found; arena 3v3 teams skip the stage window, and it is not reopened while already
			// visible.
			if (ManagedSingleton<TeamData>.Ins.CurMatchType != MatchType.Arena3V3) {
				if (!Singleton<WindowManager>.Ins.IsShowActiveSelf<TeamStageWindow>()) {
					Singleton<WindowManager>.Ins.Open<TeamStageWindow>(UIRootType.UI, ManagedSingleton<TeamData>.Ins.SceneCfgID);
				}
			}
			
			Singleton<ViewManager>.Ins.Open<MainTeam>(UIRootType.MainUI, data: null, playOpenAnim: true);
			
			// The TeamEnter event fires last, after data and views are updated.
			Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamEnter);
		}
		
		/// <summary>
		/// Applies a full team snapshot. It copies the id, privacy flag and match scene, and
		/// classifies the match type from the map record: Arena3V3MapDB means Arena3V3, and any
		/// other map means FastMatch. If no map record exists, the previous CurMatchType is kept.
		/// It then rebuilds the members and picks SceneCfgID.
		/// </summary>
		private void OnTeamDataResp(TeamClientProto msg)
		{
			ManagedSingleton<TeamData>.Ins.TeamID      = msg.TeamID;
			ManagedSingleton<TeamData>.Ins.IsPrivate   = msg.IsPrivate;
			ManagedSingleton<TeamData>.Ins.CurMatchSceneId  = msg.SceneCfgID;

			var mapDB = DB.Get<MapBaseDB>(msg.SceneCfgID);
			if (mapDB != null) {
				if (mapDB is Arena3V3MapDB) ManagedSingleton<TeamData>.Ins.CurMatchType = MatchType.Arena3V3;
				else ManagedSingleton<TeamData>.Ins.CurMatchType = MatchType.FastMatch;
			}

			// Clearing before re-adding drops members missing from the snapshot and keeps repeated
			// snapshots from duplicating entries; members are added in proto order.
			ManagedSingleton<TeamData>.Ins.ClearAllMembers();
			for(var i = 0; i < msg.Member.Count; i++) {
				ManagedSingleton<TeamData>.Ins.AddMember(msg.Member[i]);
			}

			//同场景的切换需要自己来通知
			if (ManagedSingleton<TeamData>.Ins.IsLeader)
			{
				// A leader takes the snapshot's scene as is. IsLeader is checked only after the
				// member list has been rebuilt from this snapshot.
				ManagedSingleton<TeamData>.Ins.SceneCfgID = msg.SceneCfgID;
				return;
			}
			
			// When the map is unknown or its BaseDungeonType is 3, the scene is used directly
			// without a layer lookup; TeamInvite uses the same type-3 check for its arena case.
			if (mapDB == null || mapDB.BaseDungeonType == 3) {
				ManagedSingleton<TeamData>.Ins.SceneCfgID = msg.SceneCfgID;
				return;
			}
			
			// Non-leaders map the scene to its layer record and take the stage entry at the
			// leader's layer. This path expects GetLayerDBBySceneId and GetStage to return records
			// for any scene reaching it.
			var layerDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(msg.SceneCfgID);
			// The leader layer is clamped to at least 1; for example, Layer 0 becomes 1, while
			// Layer 4 stays 4.
			var leaderLayer = Mathf.Max(1, msg.Layer);
			ManagedSingleton<TeamData>.Ins.SceneCfgID = ManagedSingleton<TeamData>.Ins.GetStage(layerDB.stage, leaderLayer).id;
		}
		
		//离开
		private void OnLeaveTeam(ByteBuf buf)
		{
			// A leave reply carries only the kicked flag. Self team id and TeamData are cleared
			// before the tip, view close and TeamLeave event.
			var isKicked = buf.ReadBool();
			GlobalModule.SelfData.teamId = 0;
			ManagedSingleton<TeamData>.Ins.TeamClear();
			if(isKicked)
				TipsUtils.OpenLangTips("你已被请离队伍");
			
			Singleton<ViewManager>.Ins.Close<MainTeam>();

			AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamLeave);
			// The Arena3V3 matching flag is reset after TeamLeave fires, so TeamLeave listeners
			// still see its previous value.
			ManagedSingleton<Arena3V3Data>.Ins.isMatch = false;
		}

		// 改变 场景
		private void OnTeamChanged(ByteBuf buf)
		{
			// The hero id is read as a long and the team id follows it; the team id is read only
			// when that hero exists locally as a HeroData unit, otherwise the rest of the payload
			// is left unread.
			var hero = Singleton<UnitManager>.Ins.GetUnit(HeroId.ToLong(buf), UnitType.HERO) as HeroData;
			if (hero != null) {
				hero.teamId = SocketByteUtil.ReadInt32(buf);
			}
		}
		
		private void TeamMemberAdd(ByteBuf buf)
		{
			// Adds the new member, then lets the leader of a non-arena team re-pick the stage
			// layer. The team is moved to the lowest layer that every member can challenge. If
			// that differs from the current layer, a layer change is requested and the auto-enter
			// check waits for TeamLeaderChooseLayer. Otherwise the check runs at once. The
			// TeamMemberAdd event fires in all cases.
			var proto = MessageUtils.DeSerialize<TeamMemberClientProto>(buf);
			ManagedSingleton<TeamData>.Ins.AddMember(proto);
			
			//只有队长需要选择阶段
			if (ManagedSingleton<TeamData>.Ins.IsLeader && ManagedSingleton<TeamData>.Ins.CurMatchType != MatchType.Arena3V3)
			{
				//当前组队中的最低层数
				var layerDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(ManagedSingleton<TeamData>.Ins.SceneCfgID);
				// The highest layer of the current stage; a member who already passed it stays on
				// it instead of moving past it.
				var maxStage = ManagedSingleton<TeamData>.Ins.GetMaxLayer(layerDB.stage);
				var minLayer = -1;
				// Example with maxStage 5 and passed layers 3 and 5: challengeable layers are 4
				// and 5, so minLayer becomes 4. A member with no entry for the stage forces layer
				// 1 and ends the scan. If every slot is null, minLayer stays -1.
				foreach (var i in ManagedSingleton<TeamData>.Ins.MemberList) {
					if (i == null) continue;

					//根据层数处理
					if (!i.passLayer.ContainsKey(layerDB.stage)) {
						minLayer = 1;
						break;
					}
					
					//可以挑战的层数
					var ncanLayer = i.passLayer[layerDB.stage] == maxStage ? maxStage : i.passLayer[layerDB.stage] + 1; 
					if (minLayer == -1 || minLayer > ncanLayer) minLayer = ncanLayer;
				}

				if (minLayer != layerDB.layer)
				{
					// The request goes out only when GetStage returns a config for the stage and
					// minLayer.
					var cfg = ManagedSingleton<TeamData>.Ins.GetStage(layerDB.stage, minLayer);
					if (cfg != null)
					{
						BaseRequester<TeamUpRequester>.Ins.OnTeamUpLeaderChooseLayer(cfg.id);

						//直接准备了 选层返回才跳转
						Singleton<EventModule>.Ins.WatchEvent(EventId.TeamLeaderChooseLayer, () => {
							ManagedSingleton<TeamModule>.Ins.CheckFullAndAutoEnter();
						});
					}
				} else {
					ManagedSingleton<TeamModule>.Ins.CheckFullAndAutoEnter();
				}
			}
			Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamMemberAdd);
			
		}
		
		private void TeamMemberLeave(ByteBuf buf)
		{
			// The leaving hero is removed both from the team list and from UnitManager's hero
			// units, then the full-team auto-enter check is re-run before listeners are told.
			heroId.Decode(buf);
			ManagedSingleton<TeamData>.Ins.RemoveMember(heroId);
			Singleton<UnitManager>.Ins.RemoveUnit(heroId.ToLong(), UnitType.HERO);
			ManagedSingleton<TeamModule>.Ins.CheckFullAndAutoEnter();
			Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamMemberLeave);
		}
		
		private void TeamLeaderChange(ByteBuf buf)
		{
			// After the leader changes, a player who has just become leader requests the pending
			// apply list.
			heroId.Decode(buf);
			ManagedSingleton<TeamData>.Ins.SetLeader(heroId);
			if (ManagedSingleton<TeamData>.Ins.IsLeader)
				BaseRequester<TeamRequester>.Ins.LeaderGetApplyList();
		}

		private void ApplyJoinTeam(ByteBuf buf)
		{
			var proto = MessageUtils.DeSerialize<TeamMemberClientProto>(buf);
		}
		
		private void resTeamMatchOK(ByteBuf buf)
		{
		}

		private void targetChange(ByteBuf buf)
		{
			// The new target scene replaces SceneCfgID directly, without the layer mapping
			// OnTeamDataResp applies, and TeamChangeScene notifies listeners.
			int targetId = SocketByteUtil.ReadInt32(buf);
			ManagedSingleton<TeamData>.Ins.SceneCfgID = targetId;
			AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamChangeScene);
		}

		private void reqGetLeader(ByteBuf buf)
		{
		}

		private void GetAppliList(ByteBuf buf)
		{
		}
		
		private void getTargetsTeamNumber(ByteBuf buf)
		{
		}
		
		private void getTeamSet(ByteBuf buf)
		{
			// The minimum level and minzhanli ints follow only when the setting is enabled. When
			// disabled, nothing more is read and the two stored values keep what they held before;
			// only enableMatch becomes false.
			var enabled = buf.ReadBool();
			if (enabled) {
				ManagedSingleton<TeamData>.Ins.teamset.minlevel = buf.ReadInt();
				ManagedSingleton<TeamData>.Ins.teamset.minzhanli = buf.ReadInt();
			}
			ManagedSingleton<TeamData>.Ins.teamset.enableMatch = enabled;
		}

		private void MemberOffline(ByteBuf buf)
		{
			// Names arrive as UTF-8 bytes in the member proto. If the offline member is the
			// current leader, found by reference comparison, and the player is following,
			// following stops.
			heroId.Decode(buf);
			var m = ManagedSingleton<TeamData>.Ins.GetMember(heroId);
			if (m != null)
			{
				TipsUtils.OpenTips(string.Format("队友[{0}]暂时下线了", m.proto.Name.ToStringUtf8()));
				if(ManagedSingleton<TeamData>.Ins.leader == m && Singleton<FollowLogicer>.Ins.following)
					Singleton<FollowLogicer>.Ins.Stop();
			}
		}
		
		private void MemberOnline(ByteBuf buf)
		{
			// The online tip appears only for heroes already in the local member list.
			heroId.Decode(buf);
			var m = ManagedSingleton<TeamData>.Ins.GetMember(heroId);
			if (m != null) TipsUtils.OpenTips(string.Format("队友[{0}]上线了", m.proto.Name.ToStringUtf8()));
		}

		private void TeamInvite(ByteBuf buf)
		{
			// When invites are ignored, the payload is not read at all.
			if (ManagedSingleton<TeamData>.Ins.IgnoreInvite) return;
			string name = SocketByteUtil.ReadString(buf);
			int status = SocketByteUtil.ReadInt32(buf);
			int teamID = SocketByteUtil.ReadInt32(buf);
			// Field order is name, status, team id, then the scene config id, which is used to
			// look up the map record.
			int index = SocketByteUtil.ReadInt32(buf);

			var mapDB = DB.Get<MapBaseDB>(index);
			// The map record is used without a null check, so the scene id must resolve. Type 3
			// shows a fixed arena name; other scenes show the layer record's stage name and stage
			// number through the "{0}-{1}" format.
			if (mapDB.BaseDungeonType == 3) {
				//邀请到组队
				Singleton<WindowManager>.Ins.Open<TeamInvitePopWindow>(UIRootType.PopUI, new TeamInvitePopWindow.Data() {
					name = name,
					sceneName = Lang.Ins.Get("高阶竞技场"),
					teamId = teamID
				});
				return;
			}

			var layerDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(index);
			//阶段
			Singleton<WindowManager>.Ins.Open<TeamInvitePopWindow>(UIRootType.PopUI, new TeamInvitePopWindow.Data() {
				name = name,
				sceneName = string.Format(Lang.Ins.Get("{0}-{1}阶段"), layerDB.StageName, layerDB.stage),
				teamId = teamID
			});
		}
		private void TeamInviteOk(ByteBuf buf)
		{
			// The invited hero is stored in TeamData as its long form.
			heroId.Decode(buf);
			ManagedSingleton<TeamData>.Ins.AddInviteMember(heroId.ToLong());
		}

		private void TeamInviteErr(ByteBuf buf)
		{
			// Invite error codes 1 to 20 use the same messages as TeamReadyErr; codes 2 and 12
			// open an extra localized tip before the coded one.
			int error = buf.ReadInt();
			switch (error)
			{
				case 1: TipsUtils.ServerErrorCodeOpenTips("等级不满足",error); break;
				case 2: TipsUtils.OpenLangTips("玩家正在副本中，请稍后再试"); TipsUtils.ServerErrorCodeOpenTips("在副本中",error); break;
				case 3: TipsUtils.ServerErrorCodeOpenTips("任务未完成",error); break;
				case 4: TipsUtils.ServerErrorCodeOpenTips("体力不满足", error); break;
				case 5: TipsUtils.ServerErrorCodeOpenTips("剧情副本前置场景条件不满足（包括进入高难度场景要求低难度场景3星）",error); break;
				case 6: TipsUtils.ServerErrorCodeOpenTips("禁地副本要求的剧情副本条件不满足", error); break;
				case 7: TipsUtils.ServerErrorCodeOpenTips("禁地副本上一级还没过关",error); break;
				case 8: TipsUtils.ServerErrorCodeOpenTips("禁地副本没有进入次数了",error); break;
				case 9: TipsUtils.ServerErrorCodeOpenTips("护送中",error); break;
                case 10: TipsUtils.ServerErrorCodeOpenTips("没有设置目标场景",error); break;
                case 11: TipsUtils.ServerErrorCodeOpenTips("竞技场匹配中",error); break;
				case 12: TipsUtils.OpenTips(Lang.Ins.Get("对方已经在队伍中")); TipsUtils.ServerErrorCodeOpenTips("在队伍中",error); break;
				case 13: TipsUtils.ServerErrorCodeOpenTips("道具不足",error); break;
				case 14: TipsUtils.ServerErrorCodeOpenTips("竞技场3v3匹配中",error); break;
				case 15: TipsUtils.ServerErrorCodeOpenTips("不是组队副本场景",error); break;
				case 16: TipsUtils.ServerErrorCodeOpenTips("达到次数上限",error); break;
				case 17: TipsUtils.ServerErrorCodeOpenTips("快速匹配组队副本中",error); break;
				case 18: TipsUtils.ServerErrorCodeOpenTips("切换场景中",error); break;
				case 19: TipsUtils.ServerErrorCodeOpenTips("不在队伍中",error); break;
				case 20: TipsUtils.ServerErrorCodeOpenTips("不是队长",error); break;
                default: TipsUtils.ServerErrorCodeOpenTips("准备失败未定义的错误类型",error); break;
			}
		}

		private void OnInviteReplyErr(ByteBuf buf)
		{
			// Only codes 1 to 3 show a tip.
			int error = buf.ReadInt();
			if (error == 1) {
				TipsUtils.ServerErrorCodeOpenTips("邀请已过期", error);
			}
			else if (error == 2)
			{
				TipsUtils.ServerErrorCodeOpenTips("对方队伍处于准备状态，无法加入", error);
			}
			else if (error == 3)
			{
				TipsUtils.ServerErrorCodeOpenTips("所在场景不能组队", error);
			}
		}
		
		private void OnApplyReplyErr(ByteBuf buf) {
			int error = buf.ReadInt();
			// Every code gets the same expired tip.
			TipsUtils.ServerErrorCodeOpenTips("申请已过期", error);
		}

		private void OnTeamCreateErr(ByteBuf buf) {
			// Only code 1 shows a tip.
			int error = buf.ReadInt();
			if (error == 1) {
				TipsUtils.ServerErrorCodeOpenTips("所在场景不能组队", error);
			}
		}
		
		private void OnTeamApplyErr(ByteBuf buf) {
			int error = buf.ReadInt();
			switch (error) {
				case 1: TipsUtils.ServerErrorCodeOpenTips("所在场景不能组队", error); break;
				// Code 2 shows a language tip without the error code; unknown codes fall to a
				// generic message.
				case 2: TipsUtils.OpenLangTips("私人队伍不允许组队"); break;
				case 3: TipsUtils.ServerErrorCodeOpenTips("条件不足", error); break;
				case 4: TipsUtils.ServerErrorCodeOpenTips("队伍阶段已改变", error); break;
                default: TipsUtils.ServerErrorCodeOpenTips("申请加入队伍失败未定义的错误类型", error); break;
			}
		}

		private void OnTeamMatchErr(ByteBuf buf)
		{
			int error = buf.ReadInt();
			// Only code 3 shows a tip.
			if (error == 3) {
				TipsUtils.ServerErrorCodeOpenTips("所在场景不能组队", error);
			}
		}

		private void TeamReadyErr(ByteBuf buf)
		{
			// Same code table as TeamInviteErr, so a change to one table likely belongs in both.
			int error = buf.ReadInt();
			switch (error)
			{
				case  1: TipsUtils.ServerErrorCodeOpenTips("等级不满足",error);  break;
				case  2: TipsUtils.OpenLangTips("玩家正在副本中，请稍后再试"); TipsUtils.ServerErrorCodeOpenTips("在副本中",error); break;
				case  3: TipsUtils.ServerErrorCodeOpenTips("任务未完成",error); break;
				case  4: TipsUtils.ServerErrorCodeOpenTips("体力不满足",error); break;
				case  5: TipsUtils.ServerErrorCodeOpenTips("剧情副本前置场景条件不满足（包括进入高难度场景要求低难度场景3星）",error); break;
				case  6: TipsUtils.ServerErrorCodeOpenTips("禁地副本要求的剧情副本条件不满足",error); break;
				case  7: TipsUtils.ServerErrorCodeOpenTips("禁地副本上一级还没过关",error); break;
				case  8: TipsUtils.ServerErrorCodeOpenTips("禁地副本没有进入次数了",error); break;
				case  9: TipsUtils.ServerErrorCodeOpenTips("护送中",error); break;
				case 10: TipsUtils.ServerErrorCodeOpenTips("没有设置目标场景",error); break;
				case 11: TipsUtils.ServerErrorCodeOpenTips("竞技场匹配中",error); break;
				case 12: TipsUtils.OpenTips(Lang.Ins.Get("对方已经在队伍中")); TipsUtils.ServerErrorCodeOpenTips("在队伍中",error); break;
				case 13: TipsUtils.ServerErrorCodeOpenTips("道具不足",error); break;
				case 14: TipsUtils.ServerErrorCodeOpenTips("竞技场3v3匹配中",error); break;
				case 15: TipsUtils.ServerErrorCodeOpenTips("不是组队副本场景",error); break;
				case 16: TipsUtils.ServerErrorCodeOpenTips("达到次数上限",error); break;
				case 17: TipsUtils.ServerErrorCodeOpenTips("快速匹配组队副本中",error); break;
				case 18: TipsUtils.ServerErrorCodeOpenTips("切换场景中",error); break;
				case 19: TipsUtils.ServerErrorCodeOpenTips("不在队伍中",error); break;
				case 20: TipsUtils.ServerErrorCodeOpenTips("不是队长",error); break;
                default: TipsUtils.ServerErrorCodeOpenTips("准备失败未定义的错误类型",error); break;
			}
		}

		private void TeamReadyOk(ByteBuf buf)
		{
			// Marks the decoded hero as ready in the member list.
			heroId.Decode(buf);
			SetMemberReady(heroId, true);
		}

		private void TeamReadyCanceled(ByteBuf buf)
		{
			heroId.Decode(buf);
			// Payload order is hero id, scene config id, then a reason code. Any cancel closes the
			// ready state, and if a 3v3 match is running it is also cancelled, with a tip and a
			// HighArena_Matching event.
			var scenenCfgId = buf.ReadInt();
			var reason = buf.ReadInt();

			var mapDB = DB.Get<MapBaseDB>(scenenCfgId);
			
			ManagedSingleton<TeamData>.Ins.IsOpenReady = false;
			
			var m = ManagedSingleton<TeamData>.Ins.GetMember(heroId);
			if (ManagedSingleton<Arena3V3Data>.Ins.isMatch) {
				ManagedSingleton<Arena3V3Data>.Ins.isMatch = false;
				TipsUtils.OpenTips(Lang.Ins.Get("取消3V3匹配"));
				Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_Matching);
			}
		}

		/// <summary>
		/// Walks the fixed-size member array and skips empty slots. When the given hero sits in
		/// slot 0, TeamData.readyTime is set to the server time divided by 1000.
		/// </summary>
		private void SetMemberReady(HeroId h, bool isReady)
		{
			int teamCount = 0, readyCount = 0;
			var curTime = ServerTime.Ins.Time / 1000;

			var members = ManagedSingleton<TeamData>.Ins.MemberList;
			for (int i = 0, max = members.Length; i < max; i++)
			{
				if (members[i] == null) continue;
				teamCount++;

				// Matches by Extensions.IsSame against each member's proto id, not by reference.
				if (Extensions.IsSame(h, members[i].proto.Id))
				{
					if (i == 0) ManagedSingleton<TeamData>.Ins.readyTime = curTime;
					if (isReady) readyCount++;
				}
			}
		}

		private void TeamRecruitErr(ByteBuf buf) {
			int error = buf.ReadInt();
			if (error == 1) {
				TipsUtils.ServerErrorCodeOpenTips("不能频繁发送", error);
			}
		}
		
		private void TeamRecruit(ByteBuf buf) {
			var it = new ChatItemData();
			// A local id is used here, so the shared heroId field is not overwritten; the decoded
			// id is attached to a new chat item.
			var heroId = new HeroId();
			heroId.Decode(buf);
			it.heroid = heroId;
		}
		string GetZhaomuTip(string text, int scenencfgId, int memberCount, ChatOtherData.ChatColorStruct colorStruct)
		{
			string ret = string.Empty;
			var mapDB = DB.Get<MapBaseDB>(scenencfgId);
			return ret;
		}

		private void TeamQueryErr(ByteBuf buf) {
			int error = buf.ReadInt();
			if (error == 1) {
				TipsUtils.ServerErrorCodeOpenTips("该队伍已解散", error);
			}
		}

		private void TeamQueryOk(ByteBuf buf) {
			// The snapshot is applied only when the player is in a team and the queried team is
			// that same team, so querying another team leaves local data alone; zhaomuType is
			// reset to None either way.
			TeamClientProto proto = MessageUtils.DeSerialize<TeamClientProto>(buf);
			if (ManagedSingleton<TeamData>.Ins.TeamID > 0 && proto.TeamID == ManagedSingleton<TeamData>.Ins.TeamID) {
				OnTeamDataResp(proto);
			}
			ManagedSingleton<TeamData>.Ins.zhaomuType = TeamRecruitJoinType.None;
		}
		
		private void OnTeamPrivateSetErr(ByteBuf buf)
		{
			int error = buf.ReadInt();
			// Code 1 has its own tip, and any other code shows the generic failure message with
			// its code.
			if (error == 1) {
				TipsUtils.ServerErrorCodeOpenTips("没有队伍", error);
			}
			else {
				TipsUtils.ServerErrorCodeOpenTips("设置或取消私人队伍失败未定义的错误类型",error);
			}
		}
		
		private void OnTeamPrivateSetOk(ByteBuf buf)
		{
			// The server's privacy flag replaces the local one before TeamPrivateChange fires.
			ManagedSingleton<TeamData>.Ins.IsPrivate = buf.ReadBool();
			Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamPrivateChange);
		}
		
		private void OnTeamInfoGetOk(ByteBuf buf)
		{
			// A full info reply goes through the same snapshot path as entering, then raises
			// TeamInfoGetOk.
			var proto = MessageUtils.DeSerialize<TeamClientProto>(buf);
			OnTeamDataResp(proto);
			Singleton<EventModule>.Ins.TriggerEvent(EventId.TeamInfoGetOk);
		}
		/// <summary>
		/// 队伍模块的回复号，取自 TeamCMD
		/// </summary>
		private enum RespCmd
		{
			/// <summary>
			/// Each value is taken from TeamCMD, so the ints used as handler keys in OnInit match
			/// the server's reply command codes.
			/// </summary>
			TeamErr = TeamCMD.S2C_TEAM_ERR,
			Enter = TeamCMD.S2C_TEAM_ENTERED,
			TeamLeave = TeamCMD.S2C_TEAM_LEFT,
			TeamChange = TeamCMD.S2C_TEAM_CHANGED,
			TeamMemberAdd = TeamCMD.S2C_TEAM_MEMBER_ADDED,
			TeamMemberLeave = TeamCMD.S2C_TEAM_MEMBER_REMOVED,
			TeamMemberOnline = TeamCMD.S2C_TEAM_MEMBER_ONLINE,
			TeamMemberOffline = TeamCMD.S2C_TEAM_MEMBER_OFFLINE,
			TeamLeaderChange = TeamCMD.S2C_TEAM_LEADER_CHANGED,
			TeamTargetChange = TeamCMD.S2C_TEAM_SCENE_CHANGED,
			TeamCreateErr = TeamCMD.S2C_TEAM_CREATE_ERR,
			TeamApplyErr = TeamCMD.S2C_TEAM_APPLY_ERR,
			TeamResApply = TeamCMD.S2C_TEAM_APPLY,
			respTeamApplyReplyErr = TeamCMD.S2C_TEAM_APPLY_REPLY_ERR,
			resTeamInviteErr = TeamCMD.S2C_TEAM_INVITE_ERR,
			TeamResInviteOk = TeamCMD.S2C_TEAM_INVITE_OK,
			resTeamInvite = TeamCMD.S2C_TEAM_INVITE,
			respTeamInviteReplyErr = TeamCMD.S2C_TEAM_INVITE_REPLY_ERR,
			TeamMatchSetErr = TeamCMD.S2C_TEAM_MATCH_ERR,
			resTeamMatchOK = TeamCMD.S2C_TEAM_MATCH_OK,
			reqGetLeader = TeamCMD.S2C_TEAM_LEADER_APPLY_FOR,
			TeamReadyErr = TeamCMD.S2C_TEAM_READY_ERR,
			TeamReadyOk = TeamCMD.S2C_TEAM_READY_OK,
			TeamReadyCanceled = TeamCMD.S2C_TEAM_READY_CANCELED,
			TeamResList = TeamCMD.S2C_TEAM_GET_ALL_APPLICANTS_OK,
			TeamResTeamNum = TeamCMD.S2C_TEAM_GET_SCENE_STATS_OK,
			TeamGetSet = TeamCMD.S2C_TEAM_SETTING_GET_OK,
			TeamRecruitErr = TeamCMD.S2C_TEAM_RECRUIT_ERR,
			TeamRecruit = TeamCMD.S2C_TEAM_RECRUIT,
			TeamQueryErr = TeamCMD.S2C_TEAM_QUERY_ERR,
			TeamQueryOk = TeamCMD.S2C_TEAM_QUERY_OK,
			GetMemberSceneOk = TeamCMD.S2C_TEAM_MEMBER_SCENE_GET_OK,
			GetLeaderPositionErr = TeamCMD.S2C_TEAM_LEADER_POSITION_GET_ERR,
			GetLeaderPositionOk = TeamCMD.S2C_TEAM__LEADER_POSITION_GET_OK,
			TeleportToLeaderErr = TeamCMD.S2C_TEAM_TELEPORT_TO_LEADER_POSITION_ERR,
			TeleportToLeaderOk = TeamCMD.S2C_TEAM_TELEPORT_TO_LEADER_POSITION_OK,
			TeamCallBroadcast = TeamCMD.S2C_TEAM_LEADER_CALL_BROADCAST,
			TeamMemberSkinChange = TeamCMD.S2C_TEAM_MEMBER_SKIN_CHANGED,
			TeamFollowLeaderErr = TeamCMD.S2C_TEAM_FOLLOW_LEADER_ERR,
			TeamFollowLeaderBroadcast = TeamCMD.S2C_TEAM_FOLLOW_LEADER_BROADCAST,
			TeamLeaderSceneEnter = TeamCMD.S2C_TEAM_LEADER_SCENE_ENTER,
			TeamMatchQuickErr = TeamCMD.S2C_TEAM_MATCH_QUICK_ERR,
			TeamMatchQuickOk = TeamCMD.S2C_TEAM_MATCH_QUICK_OK,
			TeamMatchQuickSuccess = TeamCMD.S2C_TEAM_MATCH_QUICK_SUC,
			TeamMatchQuickCancelBroadcast = TeamCMD.S2C_TEAM_MATCH_QUICK_CANCEL_BROADCAST,
			TeamFreeHelpSetErr = TeamCMD.S2C_TEAM_FREE_HELP_SET_ERR,
			TeamFreeHelpSetOK = TeamCMD.S2C_TEAM_FREE_HELP_SET_OK,
			TeamPrivateSetErr = TeamCMD.S2C_TEAM_PRIVATE_SET_ERR,
			TeamPrivateSetOk = TeamCMD.S2C_TEAM_PRIVATE_SET_OK,
			TeamInfoGetOk = TeamCMD.S2C_TEAM_INFO_OK,
		}
	}
}
