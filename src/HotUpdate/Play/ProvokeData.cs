/*
 * Payload-free pooled provoke data, always replaceable, with State 0. Release marks it released
 * and hands it back to BehaviorFactory.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 嘲讽行为数据
    /// </summary>
    public class ProvokeData : IBehaviorData
    {
        public int Type => BehaviorType.PROVOKE;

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
            // A second Release returns early, so the object is pushed only once per use.
            if (Released) return;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}
