/*
 * An escort unit made of body, animator, universal state machine and escort behavior. The state
 * machine and behavior are created only when missing.
 */
using AOT;

namespace HotUpdate.Play
{
    public class UnitEscort : UnitBase
    {
        /// <summary>
        /// Counts as our own only while its data exists and is our own.
        /// </summary>
        public override bool IsOurSelf => Data != null && Data.IsOurSelf;

        public override int DefaultLayer => 25;

        protected override void InitComponent()
        {
            body = this.AddComponent<UnitBody>();
            animator = this.AddComponent<UnitAnimator>();
            body.SetLayer(DefaultLayer);
            if (stateMachine == null)
            {
                stateMachine = new UniversalStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                var bh = new EscortBehavior();
                bh.SetUnit(this);
                bh.Initialize();
                behavior = bh;
            }
        }
    }
}
