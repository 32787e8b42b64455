/*
 * Handles the server's liveness-module messages for the season pass, storing their contents in
 * SeasonPermitData and raising events and reward or error tips. OnInit maps each message type to a
 * handler. The level-config and buy-config readers are not mapped; they run only at the end of
 * OnLivenessInfoGetOk, whose single buffer holds player state, a season flag, permit flags, times,
 * level config and buy config, in that order. Every handler must read fields in exactly the order
 * they were written, because each read advances the shared ByteBuf.
 */
using System;
using System.Collections.Generic;
using HotUpdate;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
	public class SeasonPermitResponser : BaseResponser
	{
		public override int ModId => (int) SocketModuleId.LivenessModule;

		protected override void OnInit()
		{
			base.OnInit();
			handlers.Add((int) LivenessProtoType.LivenessActivitySeasonEnd, OnLivenessSeasonEnd);
			handlers.Add((int) LivenessProtoType.LivenessInfoGetOk, OnLivenessInfoGetOk);
			handlers.Add((int) LivenessProtoType.LivenessTaskProgressUpgrade, OnLivenessTaskProgressUpgrade);
			handlers.Add((int) LivenessProtoType.LivenessLevelUp, OnLivenessLevelUp);
			handlers.Add((int) LivenessProtoType.LivenessTaskPrizeGetOk, OnLivenessTaskPrizeGetOk);
			handlers.Add((int) LivenessProtoType.LivenessTaskPrizeGetErr, OnLivenessTaskPrizeGetErr);
			handlers.Add((int) LivenessProtoType.LivenessLevelPrizeGetOk, OnLivenessLevelPrizeGetOk);
			handlers.Add((int) LivenessProtoType.LivenessLevelPrizeGetErr, OnLivenessLevelPrizeGetErr);
			handlers.Add((int) LivenessProtoType.LivenessBuySuccess, OnLivenessBuySuccess);
		}

		/// <summary>
		/// Closes the window, clears all stored data and initializes the requester again, without
		/// reading buf.
		/// </summary>
		private void OnLivenessSeasonEnd(ByteBuf buf)
		{
			Singleton<WindowManager>.Ins.Close<SeasonPermitWindow>();
			ManagedSingleton<SeasonPermitData>.Ins.Clear();
			BaseRequester<SeasonPermitRequester>.Ins.Initialize();
		}

		/// <summary>
		/// Reads count entries of level, type, sex flag, free prize and buy prize. Each type-0
		/// entry overwrites MaxLevel, so the last one wins. For example, entries (1,0), (2,1),
		/// (30,0) leave MaxLevel at 30. The update event fires once, after all entries.
		/// </summary>
		private void OnLivenessLevelCfgGetOk(ByteBuf buf)
		{
			int count = SocketByteUtil.ReadInt32(buf);
			for (int i = 0; i < count; i++)
			{
				int level = SocketByteUtil.ReadInt32(buf);
				int type = SocketByteUtil.ReadInt32(buf);
				bool sex = SocketByteUtil.ReadBool(buf);
				PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
				PrizeProto buyPrize = MessageUtils.DeSerialize<PrizeProto>(buf);
				if (type == 0)
				{
					ManagedSingleton<SeasonPermitData>.Ins.MaxLevel = level;
				}

				ManagedSingleton<SeasonPermitData>.Ins.SetLevelInfo(level, type, sex, prize, buyPrize);
			}
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Level_Cfg_Update);
		}

		private void OnLivenessInfoGetOk(ByteBuf buf)
		{
			var protoData = MessageUtils.DeSerialize<LivenessDatasProto>(buf);
			ManagedSingleton<SeasonPermitData>.Ins.UpdateLevel(protoData.Level);
			ManagedSingleton<SeasonPermitData>.Ins.UpdateExp(protoData.Exp);
			ManagedSingleton<SeasonPermitData>.Ins.Season = protoData.Season;
			for (int i = 0; i < protoData.Task.Count; i++)
			{
				// The list position doubles as the task type, so Task[0] maps to
				// SeasonPermitTaskType value 0, and so on.
				var type = (SeasonPermitTaskType)i;
				var prizeBoolStatus = BitUtil.GetByteStatus(protoData.Task[i].PrizeStatus.ToByteArray());
				for (int j = 0; j < protoData.Task[i].Progresses.Count; j++)
				{
					var data = protoData.Task[i].Progresses[j];
					// PrizeStatus is a bitset indexed by task id. An id at or beyond
					// prizeBoolStatus.Length counts as not prized instead of throwing.
					bool isPrized = data.Id < prizeBoolStatus.Length && prizeBoolStatus[data.Id];
					ManagedSingleton<SeasonPermitData>.Ins.SetTasklnfo(type, data.Id, data.Progress, isPrized);
				}
				// Fires once per task type, right after that type's progress entries are stored.
				Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Task_Update);
			}
			// Free and paid level prize flags are passed on by bit position, one call per flag.
			bool[] freePrized = BitUtil.GetByteStatus(protoData.FreeLevelPrizeStatus.ToByteArray());
			for (int i = 0; i < freePrized.Length; i++)
			{
				ManagedSingleton<SeasonPermitData>.Ins.SetFreeLevelPrizeStatus(i, freePrized[i]);
			}
			bool[] prizedStatus = BitUtil.GetByteStatus(protoData.LevelPrizeStatus.ToByteArray());
			for (int i = 0; i < prizedStatus.Length; i++)
			{
				ManagedSingleton<SeasonPermitData>.Ins.SetPayLevelPrizeStatus(i, prizedStatus[i]);
			}

			// This raw flag follows the proto data. With no season, the start and end times become
			// 0, the entrance is hidden and OnInitialize runs, and none of the permit, time or
			// config data is read.
			bool hasSeason = SocketByteUtil.ReadBool(buf);
			if (!hasSeason)
			{
				ManagedSingleton<SeasonPermitData>.Ins.StartTime = 0;
				ManagedSingleton<SeasonPermitData>.Ins.EndTime = 0;
				Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_Entrance_Hide, null, SystemId.SEASON_PASS);
				ManagedSingleton<SeasonPermitModule>.Ins.OnInitialize();
				return;
			}

			int permitLength = SocketByteUtil.ReadInt32(buf);
			for (int i = 0; i < permitLength; i++)
			{
				bool isBuyPermit = SocketByteUtil.ReadBool(buf);
				// The permit index i is the same index that OnLivenessBuySuccess later sets
				// through buyInfo.Type.
				ManagedSingleton<SeasonPermitData>.Ins.SetPermitIsBuy(i, isBuyPermit);
			}

			ManagedSingleton<SeasonPermitData>.Ins.StartTime = SocketByteUtil.ReadInt64(buf);
			ManagedSingleton<SeasonPermitData>.Ins.EndTime = SocketByteUtil.ReadInt64(buf);
			// Level config is read before buy config because that is their order in the buffer.
			// OnInitialize runs inside OnLivenessBuyCfgGetOk and then once more on the next line.
			OnLivenessLevelCfgGetOk(buf);
			OnLivenessBuyCfgGetOk(buf);
			ManagedSingleton<SeasonPermitModule>.Ins.OnInitialize();
		}

		private void OnLivenessBuyCfgGetOk(ByteBuf buf)
		{
			// Keeps reading count-prefixed groups until no bytes remain, so it consumes the rest
			// of the buffer. Every field is read, stored or not, to keep the position aligned for
			// the next entry.
			while (buf.ReadableCount > 0)
			{
				int count = SocketByteUtil.ReadInt32(buf);
				for (int i = 0; i < count; i++)
				{
					int id = SocketByteUtil.ReadInt32(buf);
					int type = SocketByteUtil.ReadInt32(buf);
					int convertItemId = SocketByteUtil.ReadInt32(buf);
					int convertItemNum = SocketByteUtil.ReadInt32(buf);
					string buymessage = SocketByteUtil.ReadString(buf);
					int permitType = SocketByteUtil.ReadInt32(buf);
					int level = SocketByteUtil.ReadInt32(buf);
					PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
					List<string> param = new List<string>();
					int paramLength = SocketByteUtil.ReadInt32(buf);
					for (int j = 0; j < paramLength; j++)
					{
						string str = SocketByteUtil.ReadString(buf);
						param.Add(str);
					}
					ManagedSingleton<SeasonPermitData>.Ins.SetBuyInfo(id, type, buymessage, permitType, param);
				}
			}
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Buy_Cfg_Update);
			// After the buy config is stored, the module is initialized again and the SEASON_PASS
			// module-initialized dynamic event is raised.
			ManagedSingleton<SeasonPermitModule>.Ins.OnInitialize();
			Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, SystemId.SEASON_PASS));
		}

		private void OnLivenessTaskProgressUpgrade(ByteBuf buf)
		{
			int taskType = SocketByteUtil.ReadInt32(buf);
			int progress = SocketByteUtil.ReadInt32(buf);
			// Stores one progress value keyed by the raw task type; no event is raised here.
			ManagedSingleton<SeasonPermitData>.Ins.SetTaskProgress(taskType, progress);
		}

		private void OnLivenessLevelUp(ByteBuf buf)
		{
			int level = SocketByteUtil.ReadInt32(buf);
			int exp = SocketByteUtil.ReadInt32(buf); //通行证升级后剩余的经验
			// Exp is applied before level here, while OnLivenessInfoGetOk applies level first.
			ManagedSingleton<SeasonPermitData>.Ins.UpdateExp(exp);
			ManagedSingleton<SeasonPermitData>.Ins.UpdateLevel(level);

		}

		private void OnLivenessTaskPrizeGetOk(ByteBuf buf)
		{
			// The prize proto is present only when hasPrize is true. The task id list and the exp
			// value follow in both cases.
			bool hasPrize = SocketByteUtil.ReadBool(buf);
			PrizeProto prizeProto = null;
			if (hasPrize)
			{
				prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
			}
			int taskCount = SocketByteUtil.ReadInt32(buf);
			for (int i = 0; i < taskCount; i++)
			{
				int taskId = SocketByteUtil.ReadInt32(buf);
				ManagedSingleton<SeasonPermitData>.Ins.SetTaskPrizeStatus(taskId, true);
			}
			// Exp comes after the task ids and is applied before any reward tip opens.
			int exp = SocketByteUtil.ReadInt32(buf);
			ManagedSingleton<SeasonPermitData>.Ins.UpdateExp(exp);
			if (hasPrize)
			{
				Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Get_Reward, null, prizeProto);
				TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeProto);
			}
		}

		private void OnLivenessTaskPrizeGetErr(ByteBuf buf)
		{
			int ret = SocketByteUtil.ReadInt32(buf);
			// Codes 1 to 4 each open a server-error tip with a fixed message, and any other code
			// shows nothing.
			switch (ret)
			{
				case 1:
					TipsUtils.ServerErrorCodeOpenTips("id错误", ret);
					break;
				case 2:
					TipsUtils.ServerErrorCodeOpenTips("任务未完成", ret);
					break;
				case 3:
					TipsUtils.ServerErrorCodeOpenTips("奖励已领取", ret);
					break;
				case 4:
					TipsUtils.ServerErrorCodeOpenTips("背包满", ret);
					break;
			}
		}

		private void OnLivenessLevelPrizeGetOk(ByteBuf buf)
		{
			// A positive level marks that level's prize, passing the isBuyPass flag read next. A
			// level of 0 marks every level prize. A negative level marks nothing. In all cases the
			// prize proto is then read and shown.
			int level = SocketByteUtil.ReadInt32(buf);
			if (level > 0)
			{
				bool isBuyPass = SocketByteUtil.ReadBool(buf);
				ManagedSingleton<SeasonPermitData>.Ins.SetLevelPrizeStatus(level,isBuyPass, true);
			}
			else if (level == 0)
			{
				ManagedSingleton<SeasonPermitData>.Ins.SetAllLevelPrizeStatusToTrue();
			}
			PrizeProto prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Get_Reward, null, prizeProto);
			TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeProto);

		}

		private void OnLivenessLevelPrizeGetErr(ByteBuf buf)
		{
			int ret = SocketByteUtil.ReadInt32(buf);
			// The same code-to-tip pattern as task errors, but the meanings differ: here 2 means a
			// full bag, while there it means an unfinished task.
			switch (ret)
			{
				case 1:
					TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", ret);
					break;
				case 2:
					TipsUtils.ServerErrorCodeOpenTips("背包满", ret);
					break;
				case 3:
					TipsUtils.ServerErrorCodeOpenTips("等级非法", ret);
					break;
				case 4:
					TipsUtils.ServerErrorCodeOpenTips("奖励已领取", ret);
					break;
			}
		}

		private void OnLivenessBuySuccess(ByteBuf buf)
		{
			int id = SocketByteUtil.ReadInt32(buf);//convertId
			int level = SocketByteUtil.ReadInt32(buf);
			int exp = SocketByteUtil.ReadInt32(buf);
			// Exp is applied before level, matching OnLivenessLevelUp.
			ManagedSingleton<SeasonPermitData>.Ins.UpdateExp(exp);
			ManagedSingleton<SeasonPermitData>.Ins.UpdateLevel(level);
			bool hasPrize = SocketByteUtil.ReadBool(buf);
			if (hasPrize)
			{
				// The pay flag has to be read to reach the prize proto, even though only the prize
				// is used.
				bool isPayBlackCrystal = SocketByteUtil.ReadBool(buf);
				var prize = MessageUtils.DeSerialize<PrizeProto>(buf);
				TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prize);
			}
			// The Type, Name and Rmb of buyInfo are read directly, so this relies on id matching
			// an entry stored by OnLivenessBuyCfgGetOk.
			var buyInfo = ManagedSingleton<SeasonPermitData>.Ins.GetBuyInfoById(id);
			ManagedSingleton<SeasonPermitData>.Ins.SetPermitIsBuy(buyInfo.Type,true);
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Buy_Success, null, id);
			// Logs the purchase with PrizeSource.Track as the source, along with the entry's Name
			// and Rmb.
			Singleton<BackstageModule>.Ins.Goodslog((int)PrizeSource.Track, id, buyInfo.Name, buyInfo.Rmb, 3);
		}
	}
}
