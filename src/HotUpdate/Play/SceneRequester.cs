/*
 * Builds the scene module's requests, one message number per action: enter-ready, view update,
 * move, stop, portal, map teleport, jump, trigger monster, GM teleport, last scene, task map and
 * PK mode. Portal and the map-level Teleport check state locally first. When a check fails, they
 * show a tip and return false without sending. Other methods write their arguments straight after
 * the header and send.
 */
using HotUpdate.Socket;
using AOT;
using UnityEngine;

#region C2S

namespace HotUpdate.Play
{
    public class SceneRequester : BaseRequester<SceneRequester>
    {
        // 场景；
        private readonly int ModId = (int)ModuleID.Scene;
        
        /// <summary>
        /// 进入场景准备好了；
        /// 自己的数据已经设置好了；
        /// 4.0协议：场景ID结构体+信号量+视口大小；
        /// 只进入场景本身有任务；
        /// </summary>
        public void EnterSceneReady() {
            // The viewport size is sent as half width and half height.
            ByteBuf buf = InitSendBuf(ModId, 0);
            GlobalModule.SelfData.SceneId.Serialize(buf);
            SocketByteUtil.WriteInt32(buf, GlobalModule.SelfData.enterSceneSer);
            SocketByteUtil.WriteInt32(buf, GlobalModule.viewportHalfWidth);
            SocketByteUtil.WriteInt32(buf, GlobalModule.viewportHalfHeight);
            DoSend();
        }
        
        /// <summary>
        /// 获取场景中的View
        /// 4.0协议：场景ID结构体+视口大小；
        /// </summary>
        public void UpdateView() {
            ByteBuf buf = InitSendBuf(ModId, 1);
            GlobalModule.SelfData.SceneId.Serialize(buf);
            SocketByteUtil.WriteInt32(buf, GlobalModule.viewportHalfWidth);
            SocketByteUtil.WriteInt32(buf, GlobalModule.viewportHalfHeight);
            DoSend(false);
        }
        
        /// <summary>
        /// 移动角色
        /// 移动也要发送ping值;
        /// </summary>
        public void SelfMove(int x, int y) {
            ByteBuf buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, x);
            SocketByteUtil.WriteInt32(buf, y);
            // The ping is floored at 20, so a measured 8 is sent as 20 and a measured 45 is sent
            // as 45.
            SocketByteUtil.WriteInt32(buf, Mathf.Max(20, ServerTime.Ins.Ping));
            DoSend(false);
        }
        
        /// <summary>
        /// 停止移动
        /// </summary>
        public void StopSelfMove() {
            ByteBuf buf = InitSendBuf(ModId, 3);
            DoSend(false);
        }
        
        /// <summary>
        /// 传送
        /// </summary>
        public bool Portal(int id) {
            // The checks run in order: camera and death, then portal open, awaken stage, outpost
            // and map level. The first failure returns false without touching the scene or sending
            // anything.
            if (!AOT.Singleton<CameraManager>.Ins.CameraEnabled || GlobalModule.SelfData.IsDead) {
                return false;
            }
            var db = DB.Get<PortalDB>(id);
            if (db != null) {
                // 传送门未开启
                if (db.open == 0) {
                    TipsUtils.OpenTips(Lang.Ins.Get("暂未开启"));
                    return false;
                }
                // 觉醒等级不足
                if (ManagedSingleton<AwakenData>.Ins.Stage < db.awakenLevel) {
                    var awakenDB = DB.Get<AwakenStageDB>(db.awakenLevel);
                    if (awakenDB != null) {
                        TipsUtils.OpenTips(string.Format(Lang.Ins.Get("觉醒需达到[{0}]才可进入"), Lang.Ins.DBGet(awakenDB.titleName)));
                    } else {
                        LogUtil.LogError("传送门配置觉醒等级不存在");
                    }
                    return false;
                }
                // A postIndex of -1 means there is no outpost requirement. Otherwise, the outpost
                // at that index, in the chapter of the portal's source scene, must be open.
                if (db.postIndex != -1) {
                    var chapter = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(db.fromSceneID);
                    SavageLandPost post = chapter.posts[db.postIndex];
                    if (!post.IsOpen) {
                        TipsUtils.OpenTips(string.Format(Lang.Ins.Get("请先解锁{0}哨所"), Lang.Ins.DBGet(post.db.name)));
                        return false;
                    }
                }
                var mapDB = SceneController.Ins.GetMapDB(db.toSceneID);
                // The level check is skipped when the target map has no config.
                if (mapDB != null && mapDB.BaseMinLevel > GlobalModule.SelfData.level) {
                    TipsUtils.OpenTips(string.Format(Lang.Ins.Get("很抱歉，您未达到{0}级，无法传送"), mapDB.BaseMinLevel));
                    return false;
                }
                // Units are cleared only after every check passes, so a rejected portal leaves the
                // scene's units in place.
                UnitManager.Ins.CleanUnits(false);
                SocketByteUtil.WriteInt32(InitSendBuf(ModId, 4), id);
                DoSend();
            }
            return true;
        }
        /// <summary>
        /// The hero must be alive, must meet the map's minimum level, and must not already be on
        /// that map. If so, message 5 is sent with the map id.
        /// </summary>
        public bool Teleport(MapBaseDB db) {
            if (GlobalModule.SelfData.IsDead) {
                TipsUtils.OpenTips(Lang.Ins.Get("您己死亡，不能传送"));
                return false;
            }
            if (GlobalModule.SelfData.level < db.BaseMinLevel) {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("很抱歉，您未达到{0}级，无法传送"), db.BaseMinLevel));
                return false;
            }
            if (SceneController.Ins.MapId == db.BaseID) {
                TipsUtils.OpenTips(Lang.Ins.Get("您已经在当前场景，无需传送"));
                return false;
            }

            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 5), db.BaseID);
            DoSend();
            return true;
        }
        /// <summary>
        /// GM传送
        /// </summary>
        public void Teleport(int x, int y, int angle) {
            // The GM teleport sends x, y and angle as message 8 with no local checks.
            ByteBuf buf = InitSendBuf(ModId, 8);
            SocketByteUtil.WriteInt32(buf, x);
            SocketByteUtil.WriteInt32(buf, y);
            SocketByteUtil.WriteInt32(buf, angle);
            DoSend();
        }
        /// <summary>
        /// 跳转地图
        /// </summary>
        public void Jump(int jumpId) {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 6), jumpId);
            DoSend();
        }
        /// <summary>
        /// 触发传送怪物
        /// </summary>
        public void TriggerMonster() {
            // Nothing is written after the header, so the buffer that InitSendBuf returns is not
            // kept.
            InitSendBuf(ModId, 7);
            DoSend();
        }
        /// <summary>
        /// 传送到上一个场景
        /// </summary>
        public void TeleportLastScene() {
            InitSendBuf(ModId, 9);
            DoSend();
        }

        /// <summary>
        /// 前往任务等级所在的场景
        /// </summary>
        /// <param name="mapId"></param>
        public void EnterTaskDungeon(int mapId)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 10), mapId);
            DoSend();
        }
        
        /// <summary>
        /// 手动切换PK模式
        /// </summary>
        /// <param name="pkMode"></param>
        public void SetPKModeChange(int pkMode)
        {
            // The PK mode is sent as given in message 11, and no local check limits its range.
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 11), pkMode);
            DoSend();
        }
    }
}

#endregion
