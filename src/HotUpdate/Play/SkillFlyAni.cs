/*
 * Moves one projectile effect under the effect root in a straight line from start to end at a
 * fixed speed, carrying a list of hurts. On the first frame it moves, ValidateHurts shows every
 * carried hurt, except that a hurt whose hurter Guid no longer matches its recorded id is released
 * unseen; hurts still held at Release are shown then. On arrival the effect releases itself,
 * unless a wait timer runs and releaseWaitTimeout is set, in which case it stops at end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillFlyAni : SkillAnimation
    {
        #region static
        private static ObjectPool<SkillFlyAni> pool = new ObjectPool<SkillFlyAni>(() =>
        {
            return new SkillFlyAni();
        }, 0, 30);

        public static SkillFlyAni Take()
        {
            var item = pool.Take();
            item.Awaken();
            return item;
        }

        public static void Clear()
        {
            pool.Clear(null);
        }
        #endregion

        private float flySpeed;
        private Vector3 end;
        private Vector3 forward;
        private List<HurtInfo> hurts;
        public bool Play(SkillAniWrapper wrapper, SkillAniNodeDB node, UnitBase caster, Vector3 start, Vector3 end, float speed, List<HurtInfo> hurts, bool trigger = true)
        {
            this.wrapper = wrapper;
            this.node = node;
            // An empty list is stored as null, so null means no hurts left to deliver.
            this.hurts = hurts != null && hurts.Count > 0 ? hurts : null;
            this.trigger = trigger;
            Type = node.type;
            doingPlay = true;
            var effectDB = DB.Get<EffectDB>(node.effect);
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
            this.flySpeed = speed;
            this.end = end;
            // If start equals end, forward is zero and the first OnMove finds distance below 0.01
            // and ends the flight.
            this.forward = (end - start).normalized;
            this.mPosition = start;
            mParent = Container.EffectRoot;
            Duration = effectDB.duration;
            if (effectDB.scale > 0)
            {
                SetScale(effectDB.scale);
            }
            SetLayer(GameLayer.DEFAULT);
            Load(effectDB.asset);
            return !Released;
        }

        /// <summary>
        /// 设置无需验证的伤害效果
        /// </summary>
        public void SetHurts(List<HurtInfo> values)
        {
            // If the object is already loaded the hurts are checked at once; otherwise the first
            // OnMove checks them.
            if (values != null && values.Count > 0)
            {
                this.hurts = values;
                if (this.transform != null)
                {
                    ValidateHurts();
                }
            }
            else
            {
                this.hurts = null;
            }
        }

        public override void Release(bool triggered)
        {
            if (!Released)
            {
                // Hurts not yet shown are shown before the effect ends, so none are dropped, then
                // the list is cleared.
                if (this.hurts != null && this.hurts.Count > 0)
                {
                    for (int i = this.hurts.Count - 1; i >= 0; i--)
                    {
                        ManagedSingleton<SkillModule>.Ins.ShowHurt(this.hurts[i]);
                    }
                    this.hurts.Clear();
                }
                this.hurts = null;
                base.Release(triggered);
                pool.Restore(this);
            }
        }

        protected override void InitObject(GameObject asset)
        {
            base.InitObject(asset);
            if (Playing)
            {
                transform.forward = forward;
                Timer.FrameLoop(1, OnMove);
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            Timer.Clear(OnMove);
        }

        private void OnMove()
        {
            var times = Time.deltaTime;
            Vector3 move = forward * flySpeed * times;
            float distance = (end - transform.position).magnitude;
            if (distance < move.magnitude || distance < 0.01f)
            {
                // Under a wait timer with releaseWaitTimeout, the projectile stops at end and the
                // timer decides when it ends.
                if (this.isTimer && node.releaseWaitTimeout)
                {
                    Timer.Clear(OnMove);
                    transform.position = end;
                    return;
                }
                Release(true);
                return;
            }
            transform.position += move;
            ValidateHurts();
        }

        private void ValidateHurts()
        {
            if (hurts == null || hurts.Count == 0) return;
            HurtInfo hurt;
            for (int i = hurts.Count - 1; i >= 0; i--)
            {
                hurt = hurts[i];
                // A mismatch means the hurter's Guid has changed since the hurt was recorded, so
                // the hurt is released without being shown.
                if (hurt.hurterId != hurt.hurter.Guid)
                {
                    hurt.Release();
                    hurts.RemoveAt(i);
                    continue;
                }
                ManagedSingleton<SkillModule>.Ins.ShowHurt(hurt);
                hurts.RemoveAt(i);
            }
            // With destroyOnHitTarget the projectile ends once every hurt is handled.
            if (hurts.Count == 0 && this.wrapper != null && this.wrapper.Spell != null && this.wrapper.Spell.destroyOnHitTarget)
            {
                Release(true);
            }
        }
    }
}
