/*
 * Provides the pooled base for per-tick skill cast records read from the network, and the pool
 * that recycles them. CastInfoFactory.Take reuses a released instance from a stack keyed by the
 * spell's cast info type, or asks the spell to create one. Release on an instance clears its
 * shared fields and returns it to the pool through Restore. Subclasses supply Read,
 * ProcessOnOther, DoInitOnOther and Synchronous, and Clone copies the common fields into a cast
 * data object for the same spell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
	public static class CastInfoFactory
	{
        /// <summary>
        /// One stack per cast info type. A stack is created on the first Take for that type and
        /// stays until Clear empties it.
        /// </summary>
        private static readonly Dictionary<int, Stack<CastInfo>> pools = new Dictionary<int, Stack<CastInfo>>();

        public static CastInfo Take(SpellBaseDB spell)
        {
            CastInfo spellInfo;
            Stack<CastInfo> pool;
            if (pools.TryGetValue(spell.CastInfoType, out pool))
            {
                if (pool.Count > 0)
                {
                    spellInfo = pool.Pop();
                    // A pooled instance still has Released set to true, so Awake must clear it
                    // before reuse.
                    spellInfo.Awake();
                }
                else
                {
                    spellInfo = spell.CreateCastInfo();
                }
            }
            else
            {
                pool = new Stack<CastInfo>();
                pools.Add(spell.CastInfoType, pool);
                spellInfo = spell.CreateCastInfo();
            }
            return spellInfo;
        }

        public static void Restore(CastInfo info)
        {
            if (!info.Released)
            {
                LogUtil.LogError("CastInfo尚未销毁，无法存入对象池中！");
                return;
            }
            Stack<CastInfo> pool;
            // Lookup uses the instance's Type, so an instance is pooled only when that matches the
            // CastInfoType used in Take. With no matching pool the instance is simply not kept.
            if (pools.TryGetValue(info.Type, out pool))
            {
                pool.Push(info);
            }
        }

        public static void Clear()
        {
            // Clear empties each stack but keeps the keys, so later Restore calls still find their
            // pools.
            foreach (var item in pools)
            {
                item.Value.Clear();
            }
        }
    }

	public abstract class CastInfo
	{
        protected SkillModule module;
        public long casterGuid;
        public UnitData caster;
        public SpellBaseDB spell;
        public SkillAniDB aniDB;
        public Vector2 rush = Vector2.zero;
        public bool playCastAni;
        public int tickTimes;
        public List<HurtInfo> hurts = new List<HurtInfo>();
        public bool debug;

        public abstract int Type { get; }

        /// <summary>
        /// Set by Release and cleared by Awake. It stops a second release and keeps a live instance
        /// out of the pool.
        /// </summary>
        public bool Released { get; private set; }

        public CastInfo()
        {
            this.module = ManagedSingleton<SkillModule>.Ins;
        }

        public virtual void Awake()
        {
            Released = false;
        }

        public virtual void Release(bool checkHurt)
        {
            if (Released) return;
            // The flag is set first so that the Restore call at the end accepts the instance, and
            // a repeated call returns above.
            this.Released = true;
            if (this.hurts.Count > 0)
            {
                // Remaining hurts are released from last to first and the list is cleared.
                // checkHurt only adds an error log when some were still unshown.
                for (int index = this.hurts.Count - 1; index >= 0; --index)
                {
                    this.hurts[index].Release();
                }
                this.hurts.Clear();
                if (checkHurt)
                {
                    LogUtil.LogError("还有伤害值未显示");
                }
            }
            this.spell = null;
            this.aniDB = null;
            this.caster = null;
            this.rush = Vector2.zero;
            this.debug = false;
            // Returning to the pool is the last step, after all references are cleared.
            CastInfoFactory.Restore(this);
        }

        public virtual BaseCastData Clone()
        {
            // The cast data comes from the factory for the same spell. The caster is passed as its
            // Unit, or as null when there is no caster.
            BaseCastData castData = CastDataFactory.Take(this.spell);
            castData.caster = this.caster?.Unit;
            castData.spell = this.spell;
            castData.aniDB = this.aniDB;
            castData.tickTimes = this.tickTimes;
            castData.rush = this.rush;
            castData.debug = debug;
            return castData;
        }

        public abstract void Read(ByteBuf buf);

        public abstract void ProcessOnOther();

        public abstract void DoInitOnOther(SkillAniWrapper wrapper);

        public abstract void Synchronous(SkillAniWrapper wrapper, CastInfo previous);

        public virtual bool DealwithHitareaAni(SkillAniWrapper wrapper)
        {
            // The base versions log an error with the subclass name and return false, for cast
            // types that do not provide that animation.
            LogUtil.LogError("此类型技能尚未实现受击区域动画逻辑：" + GetType().Name);
            return false;
        }

        public virtual bool DealwithFlyAni(SkillAniWrapper wrapper)
        {
            LogUtil.LogError("此类型技能尚未实现飞行动画逻辑：" + GetType().Name);
            return false;
        }
    }
}
