/*
 * Shows an arrow effect around the player's own unit for each hostile monster that is out of
 * camera view, inside instance zones. Monster add, dead and remove events are watched from
 * construction on. They keep a dictionary of pooled WarningInfo entries keyed by the monster guid
 * cast to int. Start subscribes to camera, facing and LateUpdate events only in instance zones,
 * and Stop returns every entry to the pool and unsubscribes. Position events flag single entries,
 * camera or facing changes flag all of them, and LateUpdate places the flagged arrows.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{

    public class WarningManager
    {
        /// <summary>
        /// Effect id played for each arrow.
        /// </summary>
        private const int ComeNearAreaId = 1000103;

        /// <summary>
        /// One entry per monster guid, so repeated add events for the same monster are ignored.
        /// </summary>
        private readonly Dictionary<int, WarningInfo> warningDic = new();

        private UnitBase leader;
        private readonly ObjectPool<WarningInfo> infoPool;

        /// <summary>
        /// Set by camera or facing changes. When true, the next LateUpdate refreshes every entry
        /// regardless of its own flag.
        /// </summary>
        private bool needUpdateAll;
        private bool running;

        public WarningManager()
        {
            // RestoreWarningInfo is the pool's restore callback, so returning an entry releases
            // its effect and drops its monster reference.
            infoPool = new ObjectPool<WarningInfo>(() => new WarningInfo(), 0, 15, onRestore: RestoreWarningInfo);

            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_UpdatePosition, OnUpdatePosition);
            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Add, OnMonsterAdd);
            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Remove, OnMonsterRemove);
            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Dead, OnMonsterDead);
        }

        public void Start()
        {
            if (running)
            {
                return;
            }
            // Running is set only inside instance zones. Elsewhere Start subscribes nothing, and a
            // later Start tries again.
            running = Singleton<SceneController>.Ins.IsInstanceZones;
            if(running)
            {
                leader = GlobalModule.SelfData.Unit;
                Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Camera_Update, OnCameraUpdate);
                Singleton<EventModule>.Ins.WatchEvent(Events.Self_UpdateForward, OnCameraUpdate);
                Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
            }
        }

        public void Stop()
        {
            leader = null;
            needUpdateAll = false;

            // Entries go back through the pool first so their effects are released; then the pool
            // itself is cleared.
            if (warningDic.Count > 0)
            {
                foreach (KeyValuePair<int, WarningInfo> pair in warningDic)
                {
                    infoPool.Restore(pair.Value);
                }
                warningDic.Clear();
            }
            infoPool.Clear(null);
            // Removes only what Start subscribed. The monster events watched in the constructor
            // stay watched, so entries keep being tracked while stopped.
            if (running)
            {
                Singleton<EventModule>.Ins.RemoveEvent(CoreEventCode.Camera_Update, OnCameraUpdate);
                Singleton<EventModule>.Ins.RemoveEvent(Events.Self_UpdateForward, OnCameraUpdate);
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);
            }
            running = false;
        }

        void OnUpdatePosition(object obj)
        {
            // While a full refresh is pending, per-entry flags add nothing.
            if(needUpdateAll)
            {
                return;
            }
            if (obj is MonsterData data && warningDic.TryGetValue((int)data.Guid, out WarningInfo info))
            {
                info.NeedUpdate = true;
            }
        }

        void OnCameraUpdate()
        {
            needUpdateAll = true;
        }

        void OnMonsterAdd(object obj)
        {
            if(obj is not MonsterData data)
            {
                return;
            }
            // Monsters that are dead, released, marked unSelected in their Db, or friendly under
            // the current PK mode get no arrow.
            if (data.IsDead || data.Released || data.Db.unSelected || Singleton<SceneController>.Ins.PkMode.IsFriendly(data))
            {
                return;
            }
            int key = (int)data.Guid;
            if (!warningDic.ContainsKey(key))
            {
                WarningInfo info = infoPool.Take();
                info.NeedUpdate = true;
                info.MonsterData = data;
                warningDic[key] = info;
            }
        }

        void OnMonsterDead(object obj)
        {
            if (obj is not MonsterData data)
            {
                return;
            }
            int key = (int)data.Guid;
            if (warningDic.TryGetValue(key, out WarningInfo info))
            {
                infoPool.Restore(info);
                warningDic.Remove(key);
            }
        }

        void OnMonsterRemove(object obj)
        {
            // This event carries the guid as a boxed long rather than MonsterData. Unboxing needs
            // the exact long type before narrowing to int.
            int key = (int)(long)obj;
            if (warningDic.TryGetValue(key, out WarningInfo info))
            {
                infoPool.Restore(info);
                warningDic.Remove(key);
            }
        }

        void OnLateUpdate()
        {
            // Arrows are positioned relative to the leader's body and parented to its transform,
            // so nothing is done without them.
            if (leader == null || leader.Body == null || !leader.Body.Trans)
            {
                return;
            }
            foreach (KeyValuePair<int, WarningInfo> pair in warningDic)
            {
                if (needUpdateAll || pair.Value.NeedUpdate)
                {
                    UpdateRotation(pair.Value);
                }
            }
            // Cleared after the pass so the next frame refreshes only entries that are flagged
            // again.
            needUpdateAll = false;
        }

        void UpdateRotation(WarningInfo info)
        {
            info.NeedUpdate = false;
            // An arrow is shown only while its monster is off camera. When the monster becomes
            // visible or is released, the effect is freed and later recreated on demand.
            if (info.MonsterData.Released || info.Visable)
            {
                if (info.Effect != null)
                {
                    info.Effect.Release();
                    info.Effect = null;
                }
                return;
            }
            if (info.Effect == null)
            {
                info.Effect = CreateEffect();
                if (info.Effect == null)
                {
                    return;
                }
            }

            Vector3 pos = leader.Body.Position3D;
            // Worked case: an offset of (3, 0, 4) normalizes to (0.6, 0, 0.8) and scales to (0.84,
            // 0, 1.12). Setting y to 1 places the arrow at leader + (0.84, 1, 1.12).
            Vector3 dir = (info.MonsterData.Unit.Body.Position3D - pos).normalized * 1.4f;
            dir.y = 1;
            info.Effect.Position = leader.Body.Position3D + dir;

            if (info.Effect.EffTrans)
            {
                // The look target is the leader at the arrow's own height, so the arrow turns only
                // horizontally and its forward axis faces the leader.
                pos.y = info.Effect.EffTrans.position.y;
                info.Effect.EffTrans.LookAt(pos);
            }
        }

        Effect CreateEffect()
        {
            Effect effect = Singleton<EffectModule>.Ins.Take();
            effect.Reuse = 10;
            // Parented to the leader's body and put on its layer, so the arrow moves and renders
            // with the player.
            effect.Parent = leader.Body.Trans;
            effect.SetLayer(leader.Body.Layer);
            effect.Play(ComeNearAreaId);
            return effect;
        }

        void RestoreWarningInfo(WarningInfo info)
        {
            if (info.Effect != null)
            {
                info.Effect.Release();
                info.Effect = null;
            }
            info.MonsterData = null;
        }
    }

    internal class WarningInfo
    {
        public Effect Effect { get; set; }
        public MonsterData MonsterData { get; set; }
        public bool NeedUpdate { get; set; }
        /// <summary>
        /// True while the monster is on camera; UpdateRotation hides the arrow in that case.
        /// </summary>
        public bool Visable => MonsterData.InCamera;
    }
}
