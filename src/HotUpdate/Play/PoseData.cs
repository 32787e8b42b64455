/*
 * Pooled data for playing a pose animation and for ending it. The pose carries its clip, sound,
 * delay and an autoOver flag and cannot be replaced. The end marker has no payload and is
 * replaceable.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 姿势行为数据
    /// </summary>
    public class PoseData : IBehaviorData
    {
        public string clip;
        
        /// <summary>
        /// 姿势结束时是否播放休闲动作
        /// </summary>
        public bool autoOver = true;

        public float delay;
        
        public string sound;

        public int Type => BehaviorType.POSE;

        public int State => StateType.Espousing;

        /// <summary>
        /// Because this is false, a pending pose in LeaderBehavior yields only to other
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
            // Released is set before the fields are reset. All four fields return to their
            // defaults, with clip and sound set to string.Empty.
            Released = true;
            clip = string.Empty;
            sound = string.Empty;
            autoOver = true;
            delay = 0;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
    
    /// <summary>
    /// 姿势结束行为数据
    /// </summary>
    public class PoseOverData : IBehaviorData
    {
        public int Type => BehaviorType.POSE_OVER;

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
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
