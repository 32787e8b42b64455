/*
 * Pooled idle data naming an animation clip. Release resets the clip to string.Empty before
 * returning the object to BehaviorFactory.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 休闲行为数据
    /// </summary>
    public class IdleData : IBehaviorData
    {
        public string clip;

        public int Type => BehaviorType.IDLE;

        public int State => StateType.Idle;

        /// <summary>
        /// Always replaceable, so in LeaderBehavior any executable incoming data takes its pending
        /// slot.
        /// </summary>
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
            clip = string.Empty;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
