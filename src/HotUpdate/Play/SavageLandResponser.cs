/*
 * Decodes the server's savage-land messages from their byte buffers and applies them to the
 * SavageLandData singleton, the unit manager and the UI. OnInit maps each message number within
 * module 87 to a handler. Every handler reads its fields in a fixed order, so reads must match
 * what the server writes. The full-state message fills task, revive and per-map campfire and post
 * flags, then starts the module and raises an event. Success messages update the cached chapter or
 * unit state, then trigger an event that carries the index or id. Error messages read a code and
 * show a matching tip.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using System.Collections.Generic;
using Proto;

namespace HotUpdate.Play
{
    public class SavageLandResponser : BaseResponser
    {
        /// <summary>
        /// Module number 87 selects this responser. The keys added in OnInit are the message
        /// numbers within it.
        /// </summary>
        public override int ModId => 87;

        protected override void OnInit()
        {
            // Message numbers 0 to 16 are each registered once. The dictionary Add throws if the
            // same key is registered twice.
            handlers.Add(0, OnSavageLandGetOk);
            handlers.Add(1, OnSavageLandOpenCampfireErr);
            handlers.Add(2, OnSavageLandOpenCampfireOk);
            handlers.Add(3, OnSavageLandOpenPostErr);
            handlers.Add(4, OnSavageLandOpenPostOk);
            handlers.Add(5, OnSavageLandPostPrizeGetErr);
            handlers.Add(6, OnSavageLandPostPrizeGetOk);
            handlers.Add(7, OnSavageLandEnterErr);
            handlers.Add(8, OnSavageLandDieToPostTeleportErr);
            handlers.Add(9, OnSavageLandTaskSubmitErr);
            handlers.Add(10, OnSavageLandTaskSubmitOk);
            handlers.Add(11, OnSavageLandTaskProgress);
            handlers.Add(12, OnSavageLandChestAdd);
            handlers.Add(13, OnSavageLandChestOpenErr);
            handlers.Add(14, OnSavageLandChestOpenOk);
            handlers.Add(15, OnSavageLandMonsterDead);
            handlers.Add(16, OnSavageLandChestFightStatusCheckOk);
        }

        private void OnSavageLandGetOk(ByteBuf buf)
        {
            // The order is fixed: open-box count, task proto, two revive values, then repeated map
            // records until the buffer is empty.
            ManagedSingleton<SavageLandData>.Ins.OpenBoxCount = Socket.SocketByteUtil.ReadInt32(buf);
            SavageLandTasksProto tasksProto = MessageUtils.DeSerialize<SavageLandTasksProto>(buf);
            ManagedSingleton<SavageLandData>.Ins.SetTaskInfo(tasksProto.TaskID, tasksProto.TargetCount);
            int rivire = Socket.SocketByteUtil.ReadInt32(buf);
            int attact = Socket.SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<SavageLandData>.Ins.SetRevire(rivire, attact);
            // Each record holds a map id followed by three byte arrays: campfire open bits, post
            // open bits and post prize-taken bits.
            while (buf.ReadableCount > 0)
            {
                int mapId = Socket.SocketByteUtil.ReadInt32(buf);
                byte[] campfires = Socket.SocketByteUtil.ReadBytes(buf);
                byte[] posts = Socket.SocketByteUtil.ReadBytes(buf);
                byte[] posts_get = Socket.SocketByteUtil.ReadBytes(buf);
                // An unknown map is logged and skipped. Its three arrays were already read, so the
                // records after it still line up.
                SavageLandChapterInfo info = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(mapId);
                if (info != null)
                {
                    // Each loop copies flags up to whichever is shorter, the chapter's list or the
                    // decoded bit array. For example, 5 campfires with only 3 bits updates the
                    // first 3 and leaves the other 2 unchanged.
                    bool[] c_status = BitUtil.GetByteStatus(campfires);
                    bool[] po_status = BitUtil.GetByteStatus(posts);
                    bool[] po_get_status = BitUtil.GetByteStatus(posts_get);
                    for (int i = 0; i < info.campfire.Count; i++)
                    {
                        if (c_status.Length <= i)
                        {
                            break;
                        }
                        info.campfire[i].IsOpen = c_status[i];
                    }
                    for (int i = 0; i < info.posts.Count; i++)
                    {
                        if (po_status.Length <= i)
                        {
                            break;
                        }
                        info.posts[i].IsOpen = po_status[i];
                    }
                    for (int i = 0; i < info.posts.Count; i++)
                    {
                        if (po_get_status.Length <= i)
                        {
                            break;
                        }
                        info.posts[i].isGet = po_get_status[i];
                    }
                }
                else
                {
                    LogUtil.LogError(string.Format(" 获取蛮荒之地信息找不到场景{0}", mapId));
                }
            }
            // Module start-up and the event run only after every map record is applied, so
            // listeners see complete state.
            ManagedSingleton<SavageLandModule>.Ins.OnInitialize();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Get_All_Ok);
        }

        private void OnSavageLandOpenCampfireErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经开启", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不在副本中", code);
                    break;
                case 5:
                    // Code 5 shows a localized tip without the error code. Every other code shows
                    // text together with the code.
                    TipsUtils.OpenLangTips("请先清除周围怪物");
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("篝火解锁失败未知错误", code);
                    break;
            }
        }

        private void OnSavageLandOpenCampfireOk(ByteBuf buf)
        {
            int sceneId = Socket.SocketByteUtil.ReadInt32(buf);
            int index = Socket.SocketByteUtil.ReadInt32(buf);
            // The scene id and index are used directly. A scene with no chapter, or an index
            // outside the list, throws here.
            ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(sceneId).campfire[index].IsOpen = true;
            // The event's argument is the campfire index only, not the scene id.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Campfire_Open, null, index);
            TipsUtils.OpenLangTips("前方迷雾已经被去除");
        }

        private void OnSavageLandOpenPostErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经开启", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不在副本中", code);
                    break;
                case 5:
                    TipsUtils.OpenLangTips("请先清除周围怪物");
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("哨所解锁失败未知错误", code);
                    break;
            }
        }

        private void OnSavageLandOpenPostOk(ByteBuf buf)
        {
            int sceneId = Socket.SocketByteUtil.ReadInt32(buf);
            int index = Socket.SocketByteUtil.ReadInt32(buf);
            // Marks the post open and sends only its index with the event.
            ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(sceneId).posts[index].IsOpen = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Post_Open, null, index);
        }

        private void OnSavageLandPostPrizeGetErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未开启开启", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已经领取了", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("背包满了", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("哨所领奖失败未知错误", code);
                    break;
            }
        }

        private void OnSavageLandPostPrizeGetOk(ByteBuf buf)
        {
            int sceneId = Socket.SocketByteUtil.ReadInt32(buf);
            int postIndex = Socket.SocketByteUtil.ReadInt32(buf);
            SavageLandChapterInfo info = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(sceneId);
            // The post is marked as taken before the prize window opens. The window shows a single
            // item built from the post's prizeId and prizeCount.
            info.posts[postIndex].isGet = true;
            List<CommonItemData> prizeItem = new List<CommonItemData>();
            prizeItem.Add(new CommonItemData(info.posts[postIndex].prizeId, info.posts[postIndex].prizeCount, false));
            TipsUtils.OpenCommonPrizeWindow(Singleton<Lang>.Ins.Get("恭喜获得"), prizeItem);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Post_Prize_Get, null, postIndex);
        }

        private void OnSavageLandEnterErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                // Codes 101 to 103 are specific to this system. Every other code goes to the
                // shared dungeon error tips.
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("场景非法", code);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("没有开启任意哨所", code);
                    break;
                case 103:
                    TipsUtils.ServerErrorCodeOpenTips("不在蛮荒场景中", code);
                    break;
                default:
                    TipsUtils.DungeonErrTips(code);
                    break;
            }
        }

        private void OnSavageLandDieToPostTeleportErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不存在的哨所", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("不在蛮荒场景中", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没有全部死亡", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("哨所领奖失败未知错误", code);
                    break;
            }
        }

        private void OnSavageLandTaskSubmitErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("未完成", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("背包满了放不下物品", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("提交任务失败未知错误", code);
                    break;
            }
        }

        private void OnSavageLandTaskSubmitOk(ByteBuf buf)
        {
            // The first int is read and discarded. Then come the new task id and its target count.
            Socket.SocketByteUtil.ReadInt32(buf);
            int task_id = Socket.SocketByteUtil.ReadInt32(buf);
            int targetCount = Socket.SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<SavageLandData>.Ins.SetTaskInfo(task_id, targetCount);
            // The task is stored before the guide check and the switch event, so both see the new
            // task.
            Singleton<GuideMgr>.Ins.Check(GuideType.SavageLandTaskReceive, task_id);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Task_Switch);
            // A new reach-point task, type 25, is checked straight away without moving the camera.
            // If the player is already in range, arrival is reported.
            if (ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.type == 25)
            {
                ManagedSingleton<SavageLandModule>.Ins.DoReachTargetPoint(false);
            }
        }

        private void OnSavageLandTaskProgress(ByteBuf buf)
        {
            // The first int is discarded. A count larger than the current target is ignored, so
            // the shown progress stays at or below the target.
            Socket.SocketByteUtil.ReadInt32(buf);
            int count = Socket.SocketByteUtil.ReadInt32(buf);
            if (count > ManagedSingleton<SavageLandData>.Ins.TaskInfo.TargetCount)
            {
                return;
            }
            ManagedSingleton<SavageLandData>.Ins.TaskInfo.RefreshCount(count);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Task_Refresh_Count);
        }

        private void OnSavageLandChestAdd(ByteBuf buf)
        {
            // The buffer holds back-to-back chest records until it is empty. Each record is an id,
            // x, y, an int and a long.
            while (buf.ReadableCount > 0)
            {
                int id = Socket.SocketByteUtil.ReadInt32(buf);
                // A chest already present under the same id is removed first, so a repeated id
                // replaces the chest instead of duplicating it.
                if (Singleton<UnitManager>.Ins.GetUnit(id, MapEditType.Chest) != null)
                {
                    Singleton<UnitManager>.Ins.RemoveUnit(id, MapEditType.Chest);
                }
                int x = Socket.SocketByteUtil.ReadInt32(buf);
                int y = Socket.SocketByteUtil.ReadInt32(buf);
                Singleton<UnitManager>.Ins.StaticUnitLogicer.CreateChect(id, x, y);
                // The trailing int and long are read only to keep the next record aligned.
                Socket.SocketByteUtil.ReadInt32(buf);
                Socket.SocketByteUtil.ReadInt64(buf);
            }
        }

        private void OnSavageLandChestOpenErr(ByteBuf buf)
        {
            int code = Socket.SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("未完成", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("无效id", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("太远了", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("已经打开过了", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("未解锁", code);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("次数不足", code);
                    break;
                case 7:
                    TipsUtils.OpenLangTips("请先清除周围怪物");
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("打开宝箱失败未知错误", code);
                    break;
            }
        }

        private void OnSavageLandChestOpenOk(ByteBuf buf)
        {
            // The int64 after the id is skipped. The rest of the buffer is a prize proto that
            // lists the items for the reward window.
            int id = Socket.SocketByteUtil.ReadInt32(buf);
            Socket.SocketByteUtil.ReadInt64(buf);
            // The local open-box count goes up by one for each successful open, matching the value
            // first read in OnSavageLandGetOk.
            ManagedSingleton<SavageLandData>.Ins.OpenBoxCount++;
            Singleton<UnitManager>.Ins.RemoveUnit(id, MapEditType.Chest);
            List<CommonItemData> itemList = CommonUtil.GetPrizeItemData(MessageUtils.DeSerialize<PrizeProto>(buf), false);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, itemList);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Chest_Open, null, id);
        }

        private void OnSavageLandMonsterDead(ByteBuf buf)
        {
            // Each record is a unit id, a monster template id, x, y and an int64 revive time. Each
            // becomes a tombstone unit drawn with the shared tombstone asset.
            while (buf.ReadableCount > 0)
            {
                // Tombstone data comes from UnitDataFactory.Take and is handed to CreateUnit. It
                // is not kept here.
                TombstoneData data = UnitDataFactory.Take<TombstoneData>();
                data.Init(SocketByteUtil.ReadInt32(buf));
                int monsterId = SocketByteUtil.ReadInt32(buf);
                data.db = DB.Get<MonsterTemplateDB>(monsterId);
                data.asset = ManagedSingleton<SavageLandData>.Ins.TombstoneAsset;
                data.x = SocketByteUtil.ReadInt32(buf);
                data.y = SocketByteUtil.ReadInt32(buf);
                data.reviveTime = SocketByteUtil.ReadInt64(buf);
                Singleton<UnitManager>.Ins.CreateUnit(data);
            }
        }

        private void OnSavageLandChestFightStatusCheckOk(ByteBuf buf)
        {
            // Only passes the chest id on through the event. Whatever acts on the check result
            // listens for that event.
            int id = Socket.SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Chest_Fight_Status_Check_Ok, null, id);
        }
    }
}
