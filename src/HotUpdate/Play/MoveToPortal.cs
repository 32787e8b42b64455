/*
 * Walks the player's unit to a portal in the current map and sends a portal request with the
 * portal's id on arrival. Within SPACING the request goes out immediately. Otherwise portal and
 * position are stored and a move starts. Its callback forwards to OnMoveEnd only while portal
 * still equals the target captured for that move.
 */
using AOT;
using UnityEngine;
namespace HotUpdate.Play
{
    public class MoveToPortal
    {
        /// <summary>
        /// 移动间距
        /// </summary>
        const float SPACING = 1;
        /// <summary>
        /// 数据
        /// </summary>
        PortalDB portal;
        /// <summary>
        /// 坐标
        /// </summary>
        Vector2 position;
        /// <summary>
        /// 移动到指定传送门
        /// </summary>
        /// <param name="data">传送门数据</param>
        public void MoveTo(PortalData data)
        {
            if (data.Db != null)
            {
                MoveTo(data.Db, data.Position);
            }
        }
        /// <summary>
        /// 移动到指定传送门
        /// </summary>
        /// <param name="db">传送门数据</param>
        /// <param name="position">坐标</param>
        private void MoveTo(PortalDB db, Vector2 position)
        {
            if (!Singleton<SceneController>.Ins.MapInited) return;
            // Only portals leading out of the current map are handled.
            if (db.fromSceneID != Singleton<SceneController>.Ins.MapId)
            {
                return;
            }
            if (db == portal)
            {
                return;
            }
            // Cleared before the distance check so an immediate request leaves nothing pending.
            portal = null;
            if ((GlobalModule.SelfData.Unit.Body.Position2D - position).magnitude <= SPACING)
            {
                BaseRequester<SceneRequester>.Ins.Portal(db.id);
            }
            else
            {
                portal = db;
                this.position = position;
                PortalDB target = db;
                LeaderUtils.Move(position, 0, 0, true, true, (interrupt, param) =>
                {
                    if (portal == target) OnMoveEnd(interrupt, param);
                });
            }
        }
        /// <summary>
        /// 移动到触发传送门
        /// </summary>
        /// <param name="interrupt">是否因触发其他移动被打断</param>
        /// <param name="param">附加参数</param>
        private void OnMoveEnd(bool interrupt, object param)
        {
            // The request is sent only with the camera enabled, an uninterrupted move and a
            // pending portal.
            if (Singleton<CameraManager>.Ins.CameraEnabled && !interrupt && portal != null)
            {
                if ((GlobalModule.SelfData.Unit.Body.Position2D - position).magnitude <= SPACING)
                {
                    BaseRequester<SceneRequester>.Ins.Portal(portal.id);
                }
            }
            // Cleared in every case, so the same portal can be requested again.
            portal = null;
        }
    }
}
