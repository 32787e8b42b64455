/*
 * Decodes server messages for the gods-war activity and turns them into client state and feedback.
 * OnInit maps each message code to a handler. Each handler reads fields from the ByteBuf in wire
 * order, writes the results into the shared GodsFightData singleton, and then either raises an
 * EventModule event so views can refresh or posts a broadcast line through ChatData. Error codes
 * become localized tips. Reads must follow the exact field order and widths the server sends,
 * because the buffer is consumed in sequence.
 */
using System;
using Proto;
using AOT;
using HotUpdate.Socket;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class GodsWarResponser : BaseResponser
	{
		private Action<ByteBuf> action;
		private int messageId;
		public override int ModId => Mods.GodsWar;

		protected override void OnInit()
		{
			base.OnInit();
			// Handlers are keyed by the hash code of each message enum value. Codes from
			// GodsWarToC, GodsWarScoreChange, GodsWarFinish and ChickenWarFinish all share this
			// one table under the GodsWar module.
			handlers.Add(GodsWarToC.Enter.GetHashCode(), OnSceneEnterErr);
			handlers.Add(GodsWarToC.SceneGetGodsFightInfoErr.GetHashCode(), OnSceneInfoGetErr);
			handlers.Add(GodsWarToC.SceneGetGodsFightInfoOK.GetHashCode(), OnSceneInfoGetOK);
			handlers.Add(GodsWarScoreChange.ScoreChange.GetHashCode(), OnScoreChange);
			handlers.Add(GodsWarScoreChange.HeroChange.GetHashCode(), OnHeroChange);
			handlers.Add(GodsWarScoreChange.SurvivalAwardChange.GetHashCode(), OnSurvivalAwardChange);
			handlers.Add(GodsWarFinish.Finish.GetHashCode(), OnFinish);
			handlers.Add(ChickenWarFinish.SurvivalFinished.GetHashCode(), OnChickenWarSurvivalFinished);
			handlers.Add(ChickenWarFinish.NewPlayerEntra.GetHashCode(), OnNewPlayerEntra);
		}

		private void OnSceneEnterErr(ByteBuf buf)
		{
			int err = buf.ReadInt32();
			// Only error codes 1 to 4 produce a tip; any other value is read and ignored without
			// feedback.
			switch (err)
			{
				case 1:
					TipsUtils.OpenTips(Lang.Ins.Get("活动未开启"));
					break;
				case 2:
					TipsUtils.OpenTips(Lang.Ins.Get("已经过了进入的时间"));
					break;
				case 3:
					TipsUtils.OpenTips(Lang.Ins.Get("活动已结束"));
					break;
				case 4:
					TipsUtils.OpenTips(Lang.Ins.Get("不能重复进入"));
					break;
			}
		}
		private void OnSceneInfoGetErr(ByteBuf buf)
		{
			int err = buf.ReadInt32();
			if (err == 1)
			{
				TipsUtils.OpenTips(Lang.Ins.Get("不在吃鸡副本场景"));
			}
		}

		private void OnSceneInfoGetOK(ByteBuf buf)
		{
			// The message starts with a fixed header of four int32 values and one int64 end time,
			// followed by zero or more player records.
			var heroCount = buf.ReadInt32();
            var nextGivePrizeHeroCount = buf.ReadInt32();
			var score = buf.ReadInt32();
			var reviveCount = buf.ReadInt32();
            long endTime = buf.ReadInt64();

            var data = new System.Collections.Generic.List<GodsWarScoreData>();
			// Records repeat until the buffer is empty, so a message with no tail yields an empty
			// list. Each record is heroId, frame, head, guild name, title id, name, score and kill
			// count, the same layout OnNewPlayerEntra reads.
			while (buf.ReadableCount > 0)
			{
                var scoreData = new GodsWarScoreData();
                scoreData.heroId = new();
                scoreData.heroId.Decode(buf);
				scoreData.Frame = buf.ReadInt32();
				scoreData.Head = buf.ReadInt32();
				scoreData.GuildName = buf.ReadString();
				scoreData.TitleId = buf.ReadInt32();
				scoreData.name = buf.ReadString();
                scoreData.score = buf.ReadInt32();
				scoreData.killCount = buf.ReadInt32();
                data.Add(scoreData);
			}
			// 本地临时数据
			ManagedSingleton<GodsFightData>.Ins.heroCount = heroCount;
			ManagedSingleton<GodsFightData>.Ins.nextGivePrizeHeroCount = nextGivePrizeHeroCount;
			ManagedSingleton<GodsFightData>.Ins.score = score;
			ManagedSingleton<GodsFightData>.Ins.reviveCount = reviveCount;
			ManagedSingleton<GodsFightData>.Ins.endTime = endTime;

			ManagedSingleton<GodsFightData>.Ins.GetPlayerData(data);

			// The event is raised only after all header values and the player list are stored, so
			// listeners see the complete update.
			Singleton<EventModule>.Ins.TriggerEvent(EventId.GodsFight_GetData);
		}

		//积分改变
		private void OnScoreChange(ByteBuf buf)
		{
			// One GodsWarScoreData instance is refilled for every record. Records here carry only
			// heroId, name, score and kill count, and ScoreChange is called for each record before
			// the next one overwrites the instance.
			var scoreData = new GodsWarScoreData();
			scoreData.heroId = new();
			// 本地临时数据
			while (buf.ReadableCount > 0)
			{
				scoreData.heroId.Decode(buf);
				scoreData.name = buf.ReadString();
                scoreData.score = buf.ReadInt32();
				scoreData.killCount = buf.ReadInt32();

				ManagedSingleton<GodsFightData>.Ins.ScoreChange(scoreData);
			}

			// A single HeroChange event follows the whole batch; head-count updates raise the same
			// event.
			Singleton<EventModule>.Ins.TriggerEvent(EventId.GodsFight_HeroChange);

		}

		//人数改变
		private void OnHeroChange(ByteBuf buf)
		{
			var heroCount = buf.ReadInt32();
			// 本地临时数据
			ManagedSingleton<GodsFightData>.Ins.heroCount = heroCount;

			Singleton<EventModule>.Ins.TriggerEvent(EventId.GodsFight_HeroChange);
		}

		//生存奖励改变
		private void OnSurvivalAwardChange(ByteBuf buf)
		{
			var heroCount = buf.ReadInt32();
			var nextGivePrizeHeroCount = buf.ReadInt32();
			// 本地临时数据
			ManagedSingleton<GodsFightData>.Ins.heroCount = heroCount;
			ManagedSingleton<GodsFightData>.Ins.nextGivePrizeHeroCount = nextGivePrizeHeroCount;
			// For example, heroCount 30 and nextGivePrizeHeroCount 20 fill the two placeholders in
			// that order. The line goes out as a chat broadcast, and no GodsFight event is raised
			// for this change.
			string info = string.Format(Lang.Ins.Get("当前生存人数：{0}，下次发放生存奖励人数：{1}"), heroCount, nextGivePrizeHeroCount);
			ManagedSingleton<ChatData>.Ins.OnGMBroadcast(info);
			Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
		}

		private void OnFinish(ByteBuf buf)
		{
			// A hero profile follows the flag only when the flag is true, so the false branch
			// reads nothing further.
			var isWin = buf.ReadBool();
			if (isWin)
			{
				var heroData = MessageUtils.DeSerialize<Proto.HeroProfileProto>(buf);
				var str = string.Format(Lang.Ins.Get("恭喜【{0}】获得【众神之战】活动第一名，胜者为王"), heroData.Name.ToStringUtf8());
				ManagedSingleton<ChatData>.Ins.OnGMBroadcast(str);
				Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
			}
			else
			{
				var str = Lang.Ins.Get("很遗憾，本次【众神之战】活动未产生第一名，敬请期待下次活动");
				ManagedSingleton<ChatData>.Ins.OnGMBroadcast(str);
				Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
			}
		}

		private void OnChickenWarSurvivalFinished(ByteBuf buf)
		{
			// These four int32 values are read only to move the buffer forward to the hero id that
			// follows them.
			buf.ReadInt32();
			buf.ReadInt32();
			buf.ReadInt32();
			buf.ReadInt32();

			//活动结束发积分最高生存人数给客户端显示
			var heroId = new HeroId();
            heroId.Decode(buf);
			ManagedSingleton<GodsFightData>.Ins.first = heroId;
			Singleton<EventModule>.Ins.TriggerEvent(EventId.GodsFight_End);
		}

		private void OnNewPlayerEntra(ByteBuf buf)
		{
			var scoreData = new GodsWarScoreData();
			scoreData.heroId = new();
			scoreData.heroId.Decode(buf);
			scoreData.Frame = buf.ReadInt32();
			scoreData.Head = buf.ReadInt32();
			scoreData.GuildName = buf.ReadString();
			scoreData.TitleId = buf.ReadInt32();
			scoreData.name = buf.ReadString();
			scoreData.score = buf.ReadInt32();
			scoreData.killCount = buf.ReadInt32();

			// 本地临时数据
			ManagedSingleton<GodsFightData>.Ins.NewPlayerAdd(scoreData);
		}
	}
}
