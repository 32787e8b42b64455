/*
 * Shows one area effect at a set position under the effect root and can follow a unit by listening
 * to position events for that unit's kind. Play takes the duration from the effect config, falling
 * back to the duration argument or 30 seconds. Follow picks the event for self, Type 2 or Type 3
 * units and records the unit's Guid, and the handler moves the effect only for that Guid. Watching
 * starts once the object exists, from whichever of InitObject or Follow runs later, and OnStop
 * removes it.
 */
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillHitAreaAni : SkillAnimation
    {
        private static ObjectPool<SkillHitAreaAni> pool = new ObjectPool<SkillHitAreaAni>(() =>
        {
            return new SkillHitAreaAni();
        }, 0, 30);

        public static SkillHitAreaAni Take()
        {
            var item = pool.Take();
            item.Awaken();
            return item;
        }

        public static void Clear()
        {
            pool.Clear(null);
        }
        /// <summary>
        /// Guid of the followed unit; -1 when nothing is followed.
        /// </summary>
        private long guid;
        private UnitData followTarget;
        private EventCode eventCode;
        public bool Play(SkillAniWrapper wrapper, SkillAniNodeDB node, UnitBase caster,
            Vector3 position, bool trigger = true, float duration = -1)
        {
            this.wrapper = wrapper;
            this.node = node;
            this.trigger = trigger;
            Type = node.type;
            doingPlay = true;
            EffectDB effectDB = DB.Get<EffectDB>(node.effect);
            if (effectDB == null)
            {
                OnError();
                return false;
            }
            if (string.IsNullOrEmpty(effectDB.asset))
            {
                OnError();
                return false;
            }
            this.caster = caster;
            this.mPosition = position;
            mParent = Container.EffectRoot;
            if (effectDB.duration <= 0)
            {
                // With no config duration and no argument the effect lasts 30 s, a value that
                // ReleaseAni(HIT_AREA) in SkillAniWrapper ends early.
                Duration = duration > 0 ? duration : 30f;
            }
            else
            {
                Duration = effectDB.duration;
            }
            if (effectDB.scale > 0)
            {
                SetScale(effectDB.scale);
            }
            SetLayer(GameLayer.DEFAULT);
            Load(effectDB.asset);
            return !Released;
        }

        public override void Release(bool triggered)
        {
            if (!Released)
            {
                base.Release(triggered);
                pool.Restore(this);
            }
        }

        protected override void InitObject(GameObject asset)
        {
            base.InitObject(asset);
            // Follow may have been called before the asset loaded; the position is applied now and
            // watching starts.
            if (Playing && this.eventCode != null)
            {
                OnUpdatePosition(this.followTarget);
                events.WatchEvent(this.eventCode, OnUpdatePosition);
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            ClearFollow();
        }

        public void Follow(UnitData follow)
        {
            // Following the same target again, including null again, changes nothing.
            if (follow == this.followTarget)
            {
                return;
            }
            this.followTarget = follow;
            // A null or released unit stops any following.
            if (follow == null || follow.Released)
            {
                ClearFollow();
                return;
            }
            // The old subscription is removed before switching, so at most one handler is watched.
            if (this.eventCode != null)
            {
                events.RemoveEvent(this.eventCode, OnUpdatePosition);
                this.eventCode = null;
            }
            guid = follow.Guid;
            // Units that are not self and not of Type 2 or 3 leave eventCode null and are not
            // followed.
            if (follow.IsSelf)
            {
                eventCode = Events.Self_UpdatePosition;
            }
            else if (follow.Type == 2)
            {
                eventCode = Events.Hero_UpdatePosition;
            }
            else if (follow.Type == 3)
            {
                eventCode = Events.Monster_UpdatePosition;
            }
            // Before the object loads, subscribing waits for InitObject.
            if (this.eventCode != null && this.transform)
            {
                OnUpdatePosition(this.followTarget);
                events.WatchEvent(this.eventCode, OnUpdatePosition);
            }
        }

        private void ClearFollow()
        {
            guid = -1;
            followTarget = null;
            if (this.eventCode != null)
            {
                events.RemoveEvent(this.eventCode, OnUpdatePosition);
                this.eventCode = null;
            }
        }

        private void OnUpdatePosition(object data)
        {
            if (!this.transform)
            {
                return;
            }
            UnitData ud = null;
            // Position events may carry no data; for the self event this falls back to the local
            // player's data.
            if (data != null)
            {
                ud = data as UnitData;
            }
            else if (this.eventCode == Events.Self_UpdatePosition)
            {
                ud = GlobalModule.SelfData;
            }
            // The Guid check ignores events for other units of the same kind.
            if (ud != null && ud.Guid == guid)
            {
                transform.position = MapTools.ToPosition3D(ud.Unit.Body.Position2D);
            }
        }
    }
}
