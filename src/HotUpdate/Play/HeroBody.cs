/*
 * Places a hero's body under the mount's rider point while a loaded mount exists, and moves by the
 * mount's transform; otherwise it uses the unit root and its own transform.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HeroBody : UnitBody
    {
        public Transform MoveTrans => EffectiveMoveTrans;
        public override Transform EffectiveMoveTrans => Unit.Mount != null && Unit.Mount.Inited ? Unit.Mount.Trans : transform;

        protected override Transform Parent => Unit.Mount != null && Unit.Mount.Inited ? Unit.Mount.MannedTrans : Container.UnitRoot;
    }
}
