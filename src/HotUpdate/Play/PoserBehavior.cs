/*
 * Runs a posing unit's behavior tree: a pose action, with idle as the fallback. Only the latest
 * incoming data is kept; each update consumes it once, or ticks the tree with null when there is
 * none.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 摆拍表演者行为树
    /// </summary>
    public class PoserBehavior : AbsBehavior
    {
        private IBehaviorData data;
        private IdleAction idle;

        public override bool HasWaitExecuteData
        {
            get { return false; }
        }

        public override string IdleClip
        {
            get { return idle.Clip; }
        }

        public override void Execute(IBehaviorData data)
        {
            // A pending item that has not been processed yet is released when newer data replaces
            // it.
            this.data?.Release();
            this.data = data;
        }

        // 行为树构建完成
        public override void Initialize()
        {
            AddNode(new PoseAction());
            this.idle = new IdleAction();
            AddNode(this.idle);
        }

        
        // 优先级：摆拍 >> Idle
        protected override void OnUpdate()
        {
            if (data == null) {
                Evaluate(null);
                Tick(null);
                return;
            }

            // The field is cleared before ticking, so an Execute call made during Tick stores new
            // data and does not release the item in use.
            IBehaviorData d = data;
            data = null;

            Evaluate(d);
            Tick(d);
            // The data is released only if it succeeded and no node has released it already.
            if (!d.Released && d.State == BehaviorNodeState.Success)
                d.Release();
        }

        protected override void Stop()
        {
            base.Stop();
            if (data != null)
            {
                data.Release();
                data = null;
            }
        }
    }
}
