/*
 * Payload-free pooled relive data with State RELIVE. It is not replaceable, so a pending relive in
 * LeaderBehavior yields only to other non-replaceable data.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 复活行为数据
    /// </summary>
    public class ReliveData :IBehaviorData
    {
        public int Type => BehaviorType.RELIVE;

        public int State => StateType.RELIVE;

        public bool ReplaceAble => false;

        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            // Repeat calls return early and never reach the pool twice.
            if (Released) return;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
