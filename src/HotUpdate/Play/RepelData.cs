using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 击退行为数据
    /// </summary>
    public class RepelData : IBehaviorData
    {
        /// <summary>
        /// The spell table keeps speeds scaled by this factor (pullSpeed 1200 is 12 units a
        /// second).
        /// </summary>
        public const float Speed_Parameter = 100f;

        public int ser;
        public int repelType;
        public long imprisonmentEndTime;
        public SpellBaseDB spell;
        public Vector2 position;

        public int Type => BehaviorType.REPEL;

        public int State => StateType.REPELLING;

        /// <summary>
        /// Not replaceable, so a waiting repel is never displaced by a move or an idle request.
        /// </summary>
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
            if (Released) return;
            // Only spell is cleared; the plain fields must be set again by whoever takes the
            // object.
            spell = null;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
