/*
 * Pooled hit data wrapping one HurtInfo. It is always replaceable and its State is 0.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 受击行为数据
    /// </summary>
    public class HitData : IBehaviorData
    {
        public HurtInfo hurt;

        public int Type => BehaviorType.HIT;

        public int State => 0;
        public bool ReplaceAble => true;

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
            // Expects hurt to be set, since it is dereferenced without a null check. It is
            // released along with this object.
            hurt.Release();//释放伤害信息
            hurt = null;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
