/*
 * Automatically picks up drop items near the local player and finds drops worth walking to. The
 * constructor takes the drop-item list from UnitManager, the local player's data and the scene
 * controller, and Initialize sets the pickup radius from the map's pick range. PickUp runs at most
 * once per 300 units of server time and sends pick requests for drops inside the radius.
 * HasWalkToPickDropItem and GetWalkToPickDropItem search twice that radius. Every path is gated by
 * the map's auto-pick flag and by IsPickEnable's ownership rules, and PickUp writes checkTime,
 * which IsPickEnable reads.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using UnityEngine;
using Debug = AOT.LogUtil;

namespace HotUpdate
{
    /// <summary>
    /// 自动捡道具
    /// </summary>
    public class DropItemPicker : Singleton<DropItemPicker>
    {
        /// <summary>
        /// Age, in server-time units, after which a drop owned by another player outside the local
        /// team becomes pickable.
        /// </summary>
        private const int OTHERS_TIME = 50000;
        /// <summary>
        /// Drops older than this are not offered for walking to; drops with no drop time (dropTime
        /// &lt;= 0) are always offered.
        /// </summary>
        private const int WALK_TO_PICK_TIME = 115000;

        private readonly List<UnitData> drops;
        /// <summary>
        /// Server time of the last PickUp scan, used for the 300-unit throttle. IsPickEnable also
        /// uses it as "now", so the walk-to queries judge ownership age by the last scan rather
        /// than the current time.
        /// </summary>
        private long checkTime;
        private SelfData selfData;
        private SceneController controller;

        public bool HasWalkToPickDropItem
        {
            get
            {
                if (!controller.MapDB.BaseAutoPickDrops)
                {
                    return false;
                }

                if (drops.Count == 0)
                {
                    return false;
                }

                var now = Singleton<ServerTime>.Ins.Time;
                Vector3 v3 = selfData.Unit.Body.Position3D;
                for (int i = 0, max = drops.Count; i < max; i++)
                {
                    var data = drops[i] as DropItemData;
                    // A drop qualifies when it has no drop time or is still within
                    // WALK_TO_PICK_TIME, is pickable, and lies within twice the pickup radius in
                    // 3D.
                    if (data.dropTime <= 0 || now - data.dropTime <= WALK_TO_PICK_TIME)
                    {
                        if (IsPickEnable(data) && Vector3.Distance(data.Unit.Body.Position3D, v3) <= range * 2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Pickup radius; it stays 100 until Initialize replaces it.
        /// </summary>
        private float range = 100f;

        public DropItemPicker()
        {
            drops = Singleton<UnitManager>.Ins.GetUnitsByList(UnitType.DROP_ITEM);
            selfData = GlobalModule.SelfData;
            controller = Singleton<SceneController>.Ins;
        }

        public override void Initialize()
        {
            var v = controller.MapDB.BasePickRange;
            if (v <= 0)
            {
                // A missing or non-positive map value falls back to 5000.
                v = 5000;
            }

            // Example: a pick range of 5000 gives 5000 / 50 * 0.8 = 80.
            range = v / 50f * 0.8f;
        }

        public void PickUp()
        {
            if (!controller.MapDB.BaseAutoPickDrops)
            {
                return;
            }

            // Also skips while the game runs paused or sped up (timeScale not 1), and when fewer
            // than 300 server-time units have passed since the last scan.
            if (selfData.IsDead || drops.Count == 0 || Time.timeScale != 1 ||
                Singleton<ServerTime>.Ins.Time - checkTime < 300)
            {
                return;
            }

            checkTime = Singleton<ServerTime>.Ins.Time;
            var roleV2 = selfData.Unit.Body.Position2D;
            {
                for (int i = 0, max = drops.Count; i < max; i++)
                {
                    var data = drops[i] as DropItemData;
                    // Drops without a unit are skipped, and so are drops picked within the last
                    // 2000 units, so a pending pick request is not resent every scan.
                    if (data.Unit != null && checkTime - data.pickTime >= 2000)
                    {
                        var dis = (roleV2 - data.Unit.Body.Position2D).magnitude;
                        if (dis > range)
                        {
                            continue;
                        }

                        // Fires the time-over event once per drop, only for drops in range, when
                        // fewer than 3500 units of existTime remain. Example: with existTime 60000
                        // it fires once the drop is at least 56500 old.
                        if (data.triggerEvent && !data.triggerTimeOverEvent &&
                            checkTime - data.dropTime >= data.existTime - 3500)
                        {
                            data.triggerTimeOverEvent = true;
                            Singleton<EventModule>.Ins.TriggerEvent(Events.DropItem_TimeOver, null, data, false);
                        }

                        if (IsPickEnable(data))
                        {
                            // Stamping pickTime starts the 2000-unit resend delay checked above.
                            data.pickTime = checkTime;
                            BaseRequester<DropRequester>.Ins.Pick((int) data.Guid);
                        }
                    }
                }
            }
        }

        public DropItemData GetWalkToPickDropItem()
        {
            if (!controller.MapDB.BaseAutoPickDrops)
            {
                return null;
            }

            if (drops.Count == 0)
            {
                return null;
            }

            var roleV2 = selfData.Unit.Body.Position2D;
            var minDis = float.MaxValue;
            float dis;
            DropItemData target = null;
            {
                DropItemData data;
                var now = Singleton<ServerTime>.Ins.Time;
                for (int i = 0, max = drops.Count; i < max; i++)
                {
                    data = drops[i] as DropItemData;
                    if (data.dropTime <= 0 || now - data.dropTime <= WALK_TO_PICK_TIME)
                    {
                        if (IsPickEnable(data))
                        {
                            // Position3D converts implicitly to Vector2, which drops z, so this is
                            // a 2D distance, unlike the 3D check in HasWalkToPickDropItem.
                            dis = Vector2.Distance(roleV2, data.Unit.Body.Position3D);
                            if (dis > range * 2)
                            {
                                continue;
                            }

                            // The strict comparison keeps the first of equally near drops.
                            if (dis < minDis)
                            {
                                minDis = dis;
                                target = data;
                            }
                        }
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Drops owned by nobody (ownerId &lt;= 0) or by the local player are pickable, and so are
        /// another player's drops when both sides share a positive teamId. Any other owned drop is
        /// pickable only once it has a drop time and checkTime is more than OTHERS_TIME past it.
        /// </summary>
        private bool IsPickEnable(DropItemData drop)
        {
            //公共配置，掉落物不开放别当成已拾取
            if (!drop.PickEnabled)
            {
                return false;
            }

            if (drop.ownerId > 0 && drop.ownerId != selfData.Guid)
            {
                if (drop.teamId <= 0 || selfData.teamId != drop.teamId)
                {
                    return drop.dropTime > 0 && checkTime - drop.dropTime > OTHERS_TIME;
                }
            }

            return true;
        }
    }
}
