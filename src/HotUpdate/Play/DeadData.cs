/*
 * Pooled death data carrying the caster. It cannot be replaced, and Release clears the caster
 * before returning the object to BehaviorFactory.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 死亡行为数据
    /// </summary>
    public class DeadData : IBehaviorData
    { 
        /// <summary>
        /// (技能释放)发起者
        /// </summary>
        public UnitData caster;

        public int Type => BehaviorType.DEAD;

        public int State => StateType.Dead;

        /// <summary>
        /// Because this is false, a pending death in LeaderBehavior can only be displaced by other
        /// non-replaceable data.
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
            caster = null;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
