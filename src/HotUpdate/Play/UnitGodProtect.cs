/*
 * A god-protect unit with body, animator, an aggressive state machine and a god-protect behavior.
 * The last two are made only when absent.
 */
using AOT;

namespace HotUpdate.Play
{
    public class UnitGodProtect : UnitBase
    {
        /// <summary>
        /// Without data it is never treated as our own.
        /// </summary>
        public override bool IsOurSelf => Data != null && Data.IsOurSelf;

        public override int DefaultLayer => 21;

        protected override void InitComponent()
        {
            body = this.AddComponent<UnitBody>();
            animator = this.AddComponent<UnitAnimator>();
            body.SetLayer(DefaultLayer);
            if (stateMachine == null)
            {
                stateMachine = new AggressiveStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                var bh = new GodProtectBehavior();
                bh.SetUnit(this);
                bh.Initialize();
                behavior = bh;
            }
        }
    }
}
