
/*
 * Pooled data for a map collect action and for syncing a collect status. Both start released,
 * Awake marks them live, and Release hands them back to BehaviorFactory.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 地图采集行为数据
    /// </summary>
    public class CollectData : IBehaviorData
    {
        public int guid;
        
        public CollectionDB collection;

        public int Type => BehaviorType.COLLECT;

        public int State => StateType.COLLECTTING;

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
            // Only the collection reference is cleared; guid keeps its previous value on the
            // pooled object.
            collection = null;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
    
    /// <summary>
    /// 采集状态同步行为数据
    /// </summary>
    public class CollectSyncData : IBehaviorData
    {
        public CollectStatus status;
        /// <summary>
        /// -1 is both the initial value and the value Release restores, so new and reused instances
        /// start alike. status is not reset.
        /// </summary>
        public int guid = -1;

        public int Type => BehaviorType.COLLECT_SYNC;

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
            guid = -1;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
