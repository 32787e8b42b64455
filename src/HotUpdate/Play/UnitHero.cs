/*
 * A hero unit assembled from a hero body, pendants, mount and animator, and driven by a hero state
 * machine and behavior. The last two are created only if missing, so a repeat initialisation
 * reuses them.
 */
using AOT;

namespace HotUpdate.Play
{
    public class UnitHero : UnitBase
    {
        public override int DefaultLayer => 26;

        protected override void InitComponent()
        {
            body = this.AddComponent<HeroBody>();
            pendants = this.AddComponent<UnitPendants>();
            mount = this.AddComponent<UnitMount>();
            animator = this.AddComponent<UnitAnimator>();
            body.SetLayer(DefaultLayer);
            if (stateMachine == null)
            {
                stateMachine = new HeroStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                var bh = new HeroBehavior();
                bh.SetUnit(this);
                bh.Initialize();
                behavior = bh;
            }
        }
    }
}
