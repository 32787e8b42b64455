/*
 * Pet unit built from a plain body, an animator, an aggressive state machine and a pet behavior.
 * IsOurSelf follows its data and is false while Data is null.
 */
namespace HotUpdate.Play
{
    public class UnitPet : UnitBase
    {
        public override bool IsOurSelf => Data != null && Data.IsOurSelf;

        public override int DefaultLayer => 23;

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
                var bv = new PetBehavior();
                bv.SetUnit(this);
                bv.Initialize();
                behavior = bv;
            }
        }
    }
}
