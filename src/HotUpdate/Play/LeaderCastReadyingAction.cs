/*
 * Restarts clipStartTime at entry, after the base readying logic has run; exit only defers to the
 * base.
 */
using UnityEngine;
namespace HotUpdate.Play
{
    public class LeaderCastReadyingAction : CastReadyingAction
    {
        protected override void DoEnter(IBehaviorData value)
        {
            base.DoEnter(value);
            clipStartTime = Time.time;
        }
        protected override void DoExit()
        {
            base.DoExit();
        }
    }
}
