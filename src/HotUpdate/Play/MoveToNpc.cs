/*
 * Walks the leader to an NPC and raises Scene_FindedNPC once the leader is there. The id overload
 * reads the NPC's grid coordinate from its point string and converts it for the NPC's scene. Both
 * public overloads end in the private MoveTo. While a move is under way, the target NpcDB is kept
 * in npc with its finding flag set. It is also passed as the move parameter, so OnMoveEnd can
 * reject callbacks belonging to another target.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;
namespace HotUpdate.Play
{
    /// <summary>
    /// 移动到NPC处
    /// </summary>
    public class MoveToNpc
    {
        /// <summary>
        /// 移动间距
        /// </summary>
        const float SPACING = 1;
        /// <summary>
        /// NPC数据
        /// </summary>
        NpcDB npc;
        /// <summary>
        /// 坐标
        /// </summary>
        Vector2 position;
        /// <summary>
        /// 移动到NPC
        /// </summary>
        /// <param name="guid">NPC数据ID</param>
        public void MoveTo(int guid)
        {
            NpcDB db = DB.Get<NpcDB>(guid);
            if (db == null) return;
            // point is split on '=': "12=34" gives grid coordinate (12,34); with fewer than two
            // parts nothing happens.
            string[] tmp = db.point.Split('=');
            if (tmp.Length >= 2)
            {
                MoveTo(db, MapTools.CoordToPosition(new Point(tmp[0].ToInt(), tmp[1].ToInt()), db.sceneID));
            }
        }
        /// <summary>
        /// 移动到NPC
        /// </summary>
        /// <param name="data">NPC数据</param>
        public void MoveTo(NpcData data)
        {
            MoveTo(data.Db, data.Position);
        }
        /// <summary>
        /// 移动到NPC
        /// </summary>
        /// <param name="db">NPC数据</param>
        /// <param name="position">坐标</param>
        private void MoveTo(NpcDB db, Vector2 position)
        {
            if (!Singleton<SceneController>.Ins.MapInited)
            { return; }
            if (db == npc)
            { return; }
            // Switching targets first clears the previous NPC's finding flag.
            if (npc != null)
            {
                npc.finding = false;
                npc = null;
            }
            // Instant arrival applies only in the current map; an NPC in another scene always
            // starts a move with its sceneID.
            if (db.sceneID == Singleton<SceneController>.Ins.MapId)
            {
                if ((GlobalModule.SelfData.Unit.Body.Position2D - position).magnitude <= SPACING)
                {
                    // Turns the leader to face the NPC; the event fires only while the camera is
                    // enabled.
                    GlobalModule.SelfData.Unit.Body.SetForward((position - GlobalModule.SelfData.Unit.Body.Position2D).normalized);
                    if (Singleton<CameraManager>.Ins.CameraEnabled)
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_FindedNPC, null, db.id);
                    }
                    return;
                }
            }
            npc = db;
            npc.finding = true;
            this.position = position;
            LeaderUtils.Move(position, db.sceneID, SPACING, true, true, OnMoveEnd, npc);
        }
        /// <summary>
        /// 寻找NPC结束
        /// </summary>
        /// <param name="interrupt">是否因触发其他移动被打断</param>
        /// <param name="param">附加参数</param>
        void OnMoveEnd(bool interrupt, object param)
        {
            // param is the npc handed to LeaderUtils.Move, so a callback for a replaced target
            // returns without touching the current one.
            if (npc == null || param != npc)
            { return; }
            if (Singleton<CameraManager>.Ins.CameraEnabled && !interrupt)
            {
                // Arrival tolerance is 2.5 units, wider than the 1 unit needed to skip moving.
                if ((GlobalModule.SelfData.Unit.Body.Position2D - position).magnitude <= SPACING + 1.5f)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_FindedNPC, null, npc.id);
                }
            }
            // Reset even when interrupted or too far, so the flag never stays set after the move
            // ends.
            npc.finding = false;
            npc = null;
        }
    }
}
