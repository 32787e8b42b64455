/*
 * NPC unit built from a plain body, an animator, a universal state machine and an NPC behavior.
 * The last two are created only when unassigned, and the behavior gets its unit before Initialize.
 */
namespace HotUpdate.Play
{
    public class UnitNpc : UnitBase
    {
        public override int DefaultLayer => 22;

        protected override void InitComponent()
        {
            body = AddComponent<UnitBody>();
            animator = AddComponent<UnitAnimator>();

            body.SetLayer(DefaultLayer);

            if (stateMachine == null)
            {
                stateMachine = new UniversalStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                var bv = new NpcBehavior();
                bv.SetUnit(this);
                bv.Initialize();
                behavior = bv;
            }
        }
    }
}
