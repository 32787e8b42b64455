/*
 * Pools the data for one hit: target, caster, skill data, damage amounts and knockback. Take pops
 * a spare instance from a static stack or creates one, and clears the Released flag. Release
 * resets most fields, ends the target's REPELLING state if this hit carried knockback, and pushes
 * the instance back while fewer than 60 are stored. The Released flag makes a second Release a
 * no-op. Ser hands out a new id on every read.
 */
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 受击数据
    /// </summary>
    public class HurtInfo
    {
        /// <summary>
        /// It starts true, so only instances handed out by Take are reset and pooled by Release.
        /// </summary>
        public bool Released { get; private set; } = true;
        
        public int ser;
        public int type;
        public long hurterId;
        public LivingData hurter; //承受伤害的目标
        public int comboCount;//此次伤害第几次连击；从0开始
        public int[] passiveEffect;
        public long casterId;
        public UnitData caster;

        public SpellBaseDB spell;
        public SkillAniNodeDB aniNode;
        public ShakeInfo shake;

        //属性
        public BigInt hurt = new BigInt(0);
        public BigInt fiveHurt = new BigInt(0);
        public BigInt comboHurt = new BigInt(0);
        public Point repel = new Point(0, 0);//击退
        public int repelType;//击退类型
        public long imprisonmentEndTime = 0;//俘虏结束时间

        private static int mSer = 0;
        /// <summary>
        /// Pre-increment shared across all instances: the first read gives 1, the next 2, and so
        /// on.
        /// </summary>
        public static int Ser => ++mSer;

        private static readonly Stack<HurtInfo> pools = new Stack<HurtInfo>();

        public static HurtInfo Take()
        {
            HurtInfo info;
            if (pools.Count > 0)
            {
                info = pools.Pop();
            }
            else
            {
                info = new HurtInfo();
            }
            info.Released = false;
            return info;
        }

        public static void Clear()
        {
            pools.Clear();
        }

        public void Release()
        {
            if (!Released)
            {
                Released = true;
                // A non-zero repel marks that this hit pushed the target, so the pushed state is
                // ended here when the data is discarded.
                if (repel != Point.zero)
                {
                    repel = Point.zero;
                    // The state is ended only while the target data still carries the Guid
                    // recorded for this hit.
                    if (hurter != null && hurter.Guid == hurterId)
                    {
                        hurter.Unit.State.Ineffective(StateType.REPELLING);//结束被击退
                    }
                }
                hurt = new BigInt(0);
                fiveHurt = new BigInt(0);
                comboHurt = new BigInt(0);
                comboCount = 0;
                hurter = null;
                caster = null;
                aniNode = null;
                spell = null;
                shake = null;
                imprisonmentEndTime = 0;
                passiveEffect = null;
                // Beyond 60 stored instances the object is simply dropped. ser, type, hurterId,
                // casterId and repelType are not reset, so a reused instance keeps its old values
                // until the caller sets them.
                if (pools.Count < 60)
                {
                    pools.Push(this);
                }
            }
        }
    }
}
