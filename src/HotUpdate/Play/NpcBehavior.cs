/*
 * NPC behavior with a patrol action and an idle action that keeps one pending data item. Execute
 * drops data when stopped or not executable, and otherwise replaces any older pending item.
 * OnUpdate hands the item to Evaluate and Tick once, and Stop releases it.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// NPC行为
    /// </summary>
    public class NpcBehavior : AbsBehavior
    {
        private IBehaviorData data;
        private IdleAction idle;

        public override bool HasWaitExecuteData => data != null;

        public override string IdleClip => idle.Clip;

        public override void Initialize()
        {
            idle = new IdleAction();
            AddNode(new PatrolAction());
            AddNode(idle);
        }

        public override void Execute(IBehaviorData data)
        {
            if (!running || !unit.State.CanExecute(data))
            {
                data.Release();
                return;
            }
            if (this.data != null) this.data.Release();
            this.data = data;
        }
        protected override void OnUpdate()
        {
            if (data == null)
            {
                Evaluate(null);
                Tick(null);
                return;
            }
            var tmp = data;
            // Cleared first so that Execute calls made during Tick fill the slot for the next
            // update.
            data = null;
            Evaluate(tmp);
            Tick(tmp);
            // The item is released here only when it is still live with State None; otherwise it
            // is left live.
            if (!tmp.Released && tmp.State == StateType.None) tmp.Release();
        }

        protected override void Stop()
        {
            base.Stop();
            if (data!=null) 
            {
                data.Release();
                data = null;
            }
        }
    }
}
