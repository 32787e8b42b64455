/*
 * Payload-free pooled spirit data with State SPIRITING. It is non-replaceable and returns to
 * BehaviorFactory on its first Release only.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 招魂行为数据
    /// </summary>
    public class SpiritData : IBehaviorData
    {
        public int Type => BehaviorType.SPIRIT;

        public int State => StateType.SPIRITING;

        /// <summary>
        /// Because this is false, LeaderBehavior will not let replaceable data displace it while
        /// pending.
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
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
