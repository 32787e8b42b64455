/*
 * Defines pooled behavior data for casting a skill, interrupting a cast, and turning off cast
 * readiness. Each object starts released and is marked live by Awake when BehaviorFactory hands it
 * out. On Release it marks itself released and returns to the pool. Only CastData carries a
 * payload and a replaceable flag that can change per use.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 释放技能数据
    /// </summary>
    public class CastData :IBehaviorData
    {
        /// <summary>
        /// 具体技能基础数据
        /// </summary>
        public BaseCastData data;

        public int Type => BehaviorType.CAST;
        
        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        /// <summary>
        /// 是否可被其他释放覆盖
        /// </summary>
        public bool replaceAble = true;

        public bool ReplaceAble => replaceAble;

        public int State => StateType.CASTING;
        public void Awake()
        {
            Released = false;
        }
        

        public void Release()
        {
            if (Released)
            {
                // Unlike the other two types here, a second Release logs an error instead of
                // returning silently.
                LogUtil.LogError("CastData repeat release");
                return;
            }
            Released = true;
            // The nested skill data is released together with this object and the reference
            // dropped, so a pooled CastData never holds it.
            if (data != null)
            {
                data.Release();
                data = null;
            }
            // Reset so that a reused instance starts replaceable whatever its last use set.
            replaceAble = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }

    /// <summary>
    /// 技能中断数据
    /// </summary>
    public class CastInterruptData : IBehaviorData
    {
        public int Type => BehaviorType.CAST_INTERRUPT;
        
        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        /// <summary>
        /// Returns 0 rather than a named StateType value; CastReadyingOffData does the same.
        /// </summary>
        public int State => 0;
        public bool ReplaceAble => true;
        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            if (Released) return;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }

    /// <summary>
    /// 技能释放就绪响应中断数据
    /// </summary>
    public class CastReadyingOffData : IBehaviorData
    {
        public int Type => BehaviorType.CAST_READYING_OFF;
        
        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;
        public int State => 0;
        public bool ReplaceAble => true;
        public void Awake()
        {
            Released = false;
        }
        public void Release()
        {
            if (Released) return;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
