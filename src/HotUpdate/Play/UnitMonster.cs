/*
 * Monster unit built from a plain body, an animator, an aggressive state machine and a monster
 * behavior. The last two are created only when unassigned, and the behavior gets its unit before
 * Initialize.
 */
namespace HotUpdate.Play
{
    public class UnitMonster : UnitBase
    {
        public override int DefaultLayer => 25;

        protected override void InitComponent()
        {
            body = AddComponent<UnitBody>();
            animator = AddComponent<UnitAnimator>();

            body.SetLayer(DefaultLayer);

            if (stateMachine == null)
            {
                stateMachine = new AggressiveStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                var bv = new MonsterBehavior();
                bv.SetUnit(this);
                bv.Initialize();
                behavior = bv;
            }
        }
    }
}
