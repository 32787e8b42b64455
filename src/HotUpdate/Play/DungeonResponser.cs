/*
 * Decodes ProtoIDDungeon replies: leaving, time limit, finish, dungeon trigger units, main dungeon
 * progress broadcasts, daily and level rewards, and one-click fast kill. Most handlers write into
 * the DungeonData singleton, chiefly MainDungeon and the prizeList, passPrizeList and
 * prizePassInfo members, and then raise an EventModule event so views can refresh. Trigger replies
 * add and remove TRIGGER units in the UnitManager's StaticUnitLogicer. Reward replies depend on
 * order: OnMainDungeonRewardGetData fills both prize lists, and OnMainDungeonRewardGetOk later
 * shows them in one window and clears them. Fast kill either continues the main dungeon at its
 * highest level or moves the climb dungeon to its next layer.
 */
using AOT;
using Proto;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public partial class DungeonResponser : BaseResponser
    {
        /// <summary>
        /// Module id comes from the ProtoIDDungeon enum; the handler keys below are
        /// ProtoTypeDungeon values.
        /// </summary>
        public override int ModId { get { return (int)ProtoIDDungeon.Ptoto_DungeonId; } }
        protected override void OnInit()
        {
            handlers.Add((int)ProtoTypeDungeon.Proto_LeaveDungeonErr, OnLeaveDungeonErr);
            handlers.Add((int)ProtoTypeDungeon.Proto_DungeonTimeLimit, OnDungeonTimeLimit);
            handlers.Add((int)ProtoTypeDungeon.Proto_DungeonFinished, OnDungonFinished);
            handlers.Add((int)ProtoTypeDungeon.Prtoto_DungeonEnterResp, OnDungeonEnterResp);
            handlers.Add((int)ProtoTypeDungeon.Prtoto_DungeonTriggers, OnTriggers);
            handlers.Add((int)ProtoTypeDungeon.Prtoto_DungeonTriggerAdd, OnTriggerAdd);
            handlers.Add((int)ProtoTypeDungeon.Prtoto_DungeonTriggerRemove, OnTriggerRemove);
            handlers.Add((int)ProtoTypeDungeon.Prtoto_DungeonTriggerTouchErr, OnTriggerTouchErr);
            handlers.Add((int)ProtoTypeDungeon.Prtoto_DungeonTriggerTouchOK, OnTriggerTouchOK);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonFailBroadcast, OnMainDungeonFailBroadcast);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonNextErr, OnMainDungeonNextErr);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonContinueErr, OnMainDungeonContinueErr);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonTaskChangeBroadcast, OnMainDungeonTaskChangeBroadcast);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonDailyPrizeGetOK, OnMainDungeonDailyPrizeGetOK);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonDailyPrizeGetErr, OnMainDungeonDailyPrizeGetErr);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonGetData, OnMainDungeonGetData);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonRewardGetData, OnMainDungeonRewardGetData);
            handlers.Add((int)ProtoTypeDungeon.Proto_MainDungeonRewardGetOk, OnMainDungeonRewardGetOk);
            handlers.Add((int)ProtoTypeDungeon.Proto_DungeonSweepListErr, OnFastKillErr);
            handlers.Add((int)ProtoTypeDungeon.Proto_DungeonSweepListOk, OnFastKillOk);
        }

        protected override void OnInitPriority()
        {
            // Gives the task-change broadcast a priority value of 2 through the base class; no
            // other code of this module gets one here.
            RegisterProtoPriority((int)ProtoTypeDungeon.Proto_MainDungeonTaskChangeBroadcast, 2);
        }

        void OnLeaveDungeonErr(ByteBuf buf)
        {
            int errCode = (int)SocketByteUtil.ReadInt32(buf);
            // Only code 1 has specific text; every other code gets the undefined-type text with
            // the code attached.
            if (errCode == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("离开副本失败：没在副本中", errCode);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("离开副本失败：未定义的错误类型", errCode);
            }
        }

        void OnDungeonTimeLimit(ByteBuf buf)
        {
            var limit = SocketByteUtil.ReadInt64(buf);
            // Stored before the event, so a listener reading either the argument or
            // DungeonData.DungeonTimeLimit sees the same 64-bit value.
            ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit = limit;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Time_Limit, null, limit);
        }

        void OnDungonFinished(ByteBuf buf)
        {
            var isSuccess = SocketByteUtil.ReadBool(buf);
            // DungeonModule handles the result before the event fires, so listeners run after the
            // module's own handling.
            ManagedSingleton<DungeonModule>.Ins.DungeonFinished(isSuccess);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Finished, null, isSuccess);
        }

        void OnDungeonEnterResp(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
        }

        void OnTriggers(ByteBuf buf)
        {
            // The payload is a run of four-int records (instance id, config id, x, y) read until
            // the buffer is empty; 32 readable bytes give two triggers.
            while (buf.ReadableCount > 0)
            {
                var instanceId = SocketByteUtil.ReadInt32(buf);
                var Id = SocketByteUtil.ReadInt32(buf);
                var x = SocketByteUtil.ReadInt32(buf);
                var y = SocketByteUtil.ReadInt32(buf);
                var data = DB.Get<TriggerDB>(Id);

                //如果触发器已经存在，不需要添加
                if (Singleton<UnitManager>.Ins.StaticUnitLogicer.GetUnit(instanceId, UnitType.TRIGGER) != null)
                    continue;

                // A config id with no TriggerDB row is dropped without a unit; its record has
                // still been consumed.
                if (data != null)
                {
                    // The data object comes from UnitDataFactory.Take, its position is set before
                    // Init and SetDB, and only then is it added to the static logicer.
                    var unitData = UnitDataFactory.Take<TriggerData>();
                    unitData.x = x;
                    unitData.y = y;
                    unitData.Init(instanceId);
                    unitData.SetDB(data);
                    Singleton<UnitManager>.Ins.StaticUnitLogicer.AddUnit(unitData);
                }
            }
        }

        void OnTriggerAdd(ByteBuf buf)
        {
            // An add broadcast shares the record layout of the full list, so it reuses that
            // decoder, including its skip of instance ids already present.
            OnTriggers(buf);
        }

        void OnTriggerRemove(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                // Each id is four bytes read as a 32-bit int and widened to long for RemoveUnit;
                // ids are read until the buffer is drained.
                var instanceId = (long)SocketByteUtil.ReadInt32(buf);
                Singleton<UnitManager>.Ins.StaticUnitLogicer.RemoveUnit(instanceId, UnitType.TRIGGER);
            }
        }

        void OnTriggerTouchErr(ByteBuf buf)
        {
            int errCode = (int)SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 3 have their own text; any other value gets the undefined-type text.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("触发触发器失败：没在副本中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("触发触发器失败：距离太远", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("触发触发器失败：id非法", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("触发触发器失败：未定义的错误类型", errCode);
                    break;
            }
        }

        void OnTriggerTouchOK(ByteBuf buf)
        {
            var Id = SocketByteUtil.ReadInt32(buf);
        }

        void OnMainDungeonFailBroadcast(ByteBuf buf)
        {
            // The two item ints follow only when the flag is true; when false nothing more is read
            // and the module gets 0 for both item id and count.
            var result = SocketByteUtil.ReadBool(buf);
            if (result)
            {
                int itemId = (int)SocketByteUtil.ReadInt32(buf);
                int itemCount = (int)SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<DungeonModule>.Ins.MainDungeonChallengeFailed(result, itemId, itemCount);
            }
            else
            {
                ManagedSingleton<DungeonModule>.Ins.MainDungeonChallengeFailed(result, 0, 0);
            }
        }

        void OnMainDungeonNextErr(ByteBuf buf)
        {
            int errCode = (int)SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("主线关卡进入下一关：没在主线副本中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("主线关卡进入下一关：未通关", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("主线关卡进入下一关：未定义的错误类型", errCode);
                    break;
            }
        }

        void OnMainDungeonContinueErr(ByteBuf buf)
        {
            int errCode = (int)SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("继续挑战玩家最高的关卡失败：没在主线副本中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("继续挑战玩家最高的关卡失败：当前已经是最高关卡", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("继续挑战玩家最高的关卡失败：未定义的错误类型", errCode);
                    break;
            }
        }

        void OnMainDungeonTaskChangeBroadcast(ByteBuf buf)
        {
            // Five values in wire order: layer and task, then toLayer and toTask, then IsLoop.
            var layer = (int)SocketByteUtil.ReadInt32(buf);
            var task = (int)SocketByteUtil.ReadInt32(buf);
            var toLayer = (int)SocketByteUtil.ReadInt32(buf);
            var toTask = (int)SocketByteUtil.ReadInt32(buf);
            var IsLoop = SocketByteUtil.ReadBool(buf);
            bool UpdateBg = false;
            //取得最高进度
            if (layer != ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer)
            {
                UpdateBg = true;
            }

            if (task != ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxTaskId)
            {
                UpdateBg = true;
                // MaxWave is read before MaxTaskId is assigned and compared afterwards, so a
                // report is sent only when setting the task changes the stored wave.
                var MaxWave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave;
                ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxTaskId = task;
                if (MaxWave != ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave)
                {
                    // The report string uses MaxLayer before this broadcast's layer is stored
                    // below, so with the old MaxLayer 3 and the new MaxWave 7 it reads "3-7".
                    Singleton<BackstageModule>.Ins.InfoReport(
                        GlobalModule.SelfData.HeroId.Id.ToString(),
                        GlobalModule.SelfData.Name,
                        GlobalModule.SelfData.level,
                        GlobalModule.SelfData.headId,
                        $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave}"
                    );
                }
            }

            // MaxLayer and IsLoop are written unconditionally, after the report above has used the
            // old MaxLayer.
            ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer = layer;
            ManagedSingleton<DungeonData>.Ins.MainDungeon.IsLoop = IsLoop;
            // The CopyTaskDB lookup for toTask runs only when Layer is not below toLayer; with
            // Layer 5, Wave 2, toLayer 5 and a toTask wave of 3 the first test fails and the wave
            // test passes.
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer < toLayer
                || ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave < DB.Get<CopyTaskDB>(toTask).wave)
            {
                // The pass effect opens only when a dungeon task exists, its CopyTaskDB is a boss
                // task and at least one full-screen view is open; the view gets Layer and Wave as
                // they were before toLayer and toTask are stored.
                if (ManagedSingleton<TaskData>.Ins.DungeonTask != null &&
                    ((CopyTaskDB)ManagedSingleton<TaskData>.Ins.DungeonTask.Db).boss &&
                    Singleton<UIController>.Ins.FullScreenCount > 0)
                {
                    Singleton<ViewManager>.Ins.Open<PassedEffectTipView>(UIRootType.Tip,
                        new PassedEffectTipView.Data() { layer = ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer, wave = ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave });
                }
            }
            //当前进度
            if (toLayer != ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer)
            {
                ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer = toLayer;
            }
            if (toTask != ManagedSingleton<DungeonData>.Ins.MainDungeon.TaskId)
            {
                ManagedSingleton<DungeonData>.Ins.MainDungeon.TaskId = toTask;
            }
            // Raised only if the max layer or max task differed, while MainDungeon_Update_Info
            // below is raised for every broadcast.
            if (UpdateBg)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MainDungeon_Data_Change);
            }

            // When MainDungeonRewardBtn returns false the prize info is requested again from the
            // server.
            if (!ManagedSingleton<DungeonData>.Ins.MainDungeonRewardBtn())
                BaseRequester<DungeonRequester>.Ins.MainDungeonPrizeInfoData();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainDungeon_Update_Info);
        }

        void OnMainDungeonDailyPrizeGetOK(ByteBuf buf)
        {
            // This reply carries no payload; the flag is set locally before the event.
            ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayPrizeStatus = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainDungeon_Daily_Prize_Get_Ok);
        }

        void OnMainDungeonDailyPrizeGetErr(ByteBuf buf)
        {
            int errorCode = (int)SocketByteUtil.ReadInt32(buf);
            // Codes 1 and 2 show their own tip, and every code, those two included, is followed by
            // the general failure tip.
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已领取奖励", errorCode);
                    break;
            }
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("主线关卡昨日最高奖励领取失败"));
        }

        void OnMainDungeonGetData(ByteBuf buf)
        {
            int layer = (int)SocketByteUtil.ReadInt32(buf);
            // The layer int comes before the status bool; both go to the LastDay fields, and the
            // ranking list is refreshed before Dungeon_MainLayer_Ok is raised.
            bool status = SocketByteUtil.ReadBool(buf);
            ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer = layer;
            ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayPrizeStatus = status;
            ManagedSingleton<RankingData>.Ins.Refreshlist();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_MainLayer_Ok);
        }

        void OnMainDungeonRewardGetData(ByteBuf buf)
        {
            // Two PrizeProto messages are deserialized back to back from the same buffer: the
            // first fills prizeList, the second passPrizeList.
            PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            // The list is cleared first, so each reply replaces the previous contents rather than
            // adding to them.
            ManagedSingleton<DungeonData>.Ins.prizeList.Clear();
            // Item entries become CommonItemData with Id and the count held as a BigInt.
            foreach (var ep in prize.Item)
            {
                var item = new CommonItemData
                {
                    Id = ep.Id,
                    BigNum = new BigInt((long)ep.Count)
                };
                ManagedSingleton<DungeonData>.Ins.prizeList.Add(item);
            }
            int[] type = prize.Type.ToArray();
            long[] values = prize.Value.ToArray();
            // Type and Value are paired by index: Type [5, 9] with Value [100, 20] adds Id 5 with
            // 100 and Id 9 with 20.
            for (var j = 0; j < type.Length; j++)
            {
                var item = new CommonItemData
                {
                    Id = type[j],
                    BigNum = new BigInt(values[j])
                };
                ManagedSingleton<DungeonData>.Ins.prizeList.Add(item);
            }

            #region 是否通关过
            PrizeProto firePrize = MessageUtils.DeSerialize<PrizeProto>(buf);
            ManagedSingleton<DungeonData>.Ins.passPrizeList.Clear();
            foreach (var ep in firePrize.Item)
            {
                var item = new CommonItemData
                {
                    Id = ep.Id,
                    BigNum = new BigInt((long)ep.Count)
                };
                ManagedSingleton<DungeonData>.Ins.passPrizeList.Add(item);
            }
            int[] type2 = firePrize.Type.ToArray();
            long[] values2 = firePrize.Value.ToArray();
            for (var j = 0; j < type2.Length; j++)
            {
                var item = new CommonItemData
                {
                    Id = type2[j],
                    BigNum = new BigInt(values2[j])
                };
                ManagedSingleton<DungeonData>.Ins.passPrizeList.Add(item);
            }

            //长度为0 表示未通关 背包满时 会为14 表示通关了更多
            if (ManagedSingleton<DungeonData>.Ins.prizeList.Count > 0)
            {
                for (int i = 0; i < ManagedSingleton<DungeonData>.Ins.prizePassInfo.Length; i++)
                    ManagedSingleton<DungeonData>.Ins.prizePassInfo[i] = (int)SocketByteUtil.ReadInt32(buf);
            }

            // Both lists are replaced by what BagData.MergeData returns, after prizePassInfo was
            // read using the unmerged prizeList count.
            ManagedSingleton<DungeonData>.Ins.prizeList = ManagedSingleton<BagData>.Ins.MergeData(ManagedSingleton<DungeonData>.Ins.prizeList);
            ManagedSingleton<DungeonData>.Ins.passPrizeList = ManagedSingleton<BagData>.Ins.MergeData(ManagedSingleton<DungeonData>.Ins.passPrizeList);
            #endregion
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainDungeon_Reward_Info_GetOk);
        }

        void OnMainDungeonRewardGetDataErr(ByteBuf buf)
        {
            int errorCode = (int)SocketByteUtil.ReadInt32(buf);
            // Code 2 shows a language tip without the code; other values show nothing.
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没奖励可领取", errorCode);
                    break;
                case 2:
                    TipsUtils.OpenLangTips("您的背包已满，无法领奖");
                    break;
            }
        }

        void OnMainDungeonRewardGetOk(ByteBuf buf)
        {
            // The pass prizes are appended so one window shows both; the window gets a new list
            // copy, which is why clearing both lists right after does not empty it.
            ManagedSingleton<DungeonData>.Ins.prizeList.AddRange(ManagedSingleton<DungeonData>.Ins.passPrizeList);
            TipsUtils.OpenCommonPrizeWindow
             (TipsUtils.TipRewardTitleString, new List<CommonItemData>(ManagedSingleton<DungeonData>.Ins.prizeList));
            ManagedSingleton<DungeonData>.Ins.prizeList.Clear();
            ManagedSingleton<DungeonData>.Ins.passPrizeList.Clear();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainDungeon_Reward_GetOk);
        }

        void OnFastKillOk(ByteBuf buf)
        {
            // The type int precedes the PrizeProto; FruitType.Mainline picks the main dungeon
            // branch and any other value the climb branch.
            var Type = (FruitType)SocketByteUtil.ReadInt32(buf);
            PrizeProto passPrize = MessageUtils.DeSerialize<PrizeProto>(buf);
            string tip = null;
            string des = null;
            if (Type == FruitType.Mainline)
            {
                tip = Singleton<Lang>.Ins.Get("主线关卡一键秒杀");

                // With Layer 4, Wave 3 and CanFatKillMaxLayer 6 the text covers "4-3" to "6-10";
                // when both layers are 4 only "4-10" is shown.
                if (ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLayer != ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer)
                    des = string.Format(Singleton<Lang>.Ins.Get("秒杀第{0}至{1}关"), $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave}", $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLayer}-10");
                else
                    des = string.Format(Singleton<Lang>.Ins.Get("秒杀第{0}关"), $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer}-10");
                // The continue request is sent before the reward window opens; the window waits
                // for the next Scene_Inited event and is skipped while a forced guide is running.
                BaseRequester<DungeonRequester>.Ins.MainDungeonContinue(true);

                Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                {
                    if (GuideMgr.Ins.IsForceGuideing == false)
                        TipsUtils.OpenFastKillPrizeWindow(TipsUtils.TipRewardTitleString, tip, des,
                       CommonUtil.GetPrizeItemData(passPrize));
                }, 1);
            }
            else
            {
                // The climb branch reads the ClimbDungeonInfo stored under key 15 and builds its
                // text from that info's Layer and CanFatKillMaxLevel.
                ClimbDungeonInfo climbInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>(15);
                tip = Singleton<Lang>.Ins.Get("登龙塔一键秒杀");

                if (ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLevel != climbInfo.Layer)
                    des = string.Format(Singleton<Lang>.Ins.Get("秒杀第{0}至{1}关"), climbInfo.Layer, ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLevel);
                else
                    des = string.Format(Singleton<Lang>.Ins.Get("秒杀第{0}关"), climbInfo.Layer);

                // Every element of the actor and equipment arrays returned for the base fight team
                // id is reset to its default value; the arrays keep their length.
                var unit = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(climbInfo.db.BaseFightTeamId);
                Array.Clear(unit, 0, unit.Length);
                var equipInfo = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(climbInfo.db.BaseFightTeamId);
                Array.Clear(equipInfo, 0, equipInfo.Length);

                int countNum = DB.GetAll<ClimbMountainDB>().Count;
                // The next layer is one past CanFatKillMaxLevel, capped at the ClimbMountainDB row
                // count; with 50 rows and a max level of 50 it becomes 51, is capped to 50, marks
                // IsMaxLayer and saves ClimbMax as 1.
                var currentLayer = ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLevel + 1;
                if (currentLayer > countNum)
                {
                    currentLayer = countNum;
                    climbInfo.IsMaxLayer = true;
                    ManagedSingleton<SettingData>.Ins.Set(SettingType.ClimbMax, 1);
                    ManagedSingleton<SettingData>.Ins.OnSaveData();
                }
                // times and challengeTimes are passed back unchanged, so only the layer moves.
                climbInfo.Set(currentLayer, climbInfo.times, climbInfo.challengeTimes);
                // Raised before the window opens, with DungeonType.Climb cast to int as the key;
                // unlike the mainline branch the window opens at once.
                Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, (int)DungeonType.Climb));
                TipsUtils.OpenFastKillPrizeWindow(TipsUtils.TipRewardTitleString, tip, des,
             CommonUtil.GetPrizeItemData(passPrize));
            }
        }

        void OnFastKillErr(ByteBuf buf)
        {
            var errorCode = (int)SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 3 show one tip each, code 4 shows two tips, and other codes show nothing.
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有购买特权", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errorCode);
                    break;
                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("战力不足，暂未能秒杀关卡"));
                    TipsUtils.ServerErrorCodeOpenTips("没有可秒杀层数", errorCode);
                    break;
            }
        }
    }
}
