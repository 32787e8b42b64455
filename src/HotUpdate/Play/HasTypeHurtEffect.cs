/*
 * Floater effect for special hits that keeps the base behaviour but replaces the inherited scale
 * keyframes and rise height in DoInit.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HasTypeHurtEffect : SelfCasterHitEffect
    {
	    protected override void DoInit()
	    {
            base.DoInit();
		    maxScale = new Vector3(1.4f, 1.4f, 1.4f);
		    middleScale = new Vector3(0.8f, 0.8f, 0.8f);
		    minScale = new Vector3(0.5f, 0.5f, 0.5f);
		    endScale = new Vector3(0.5f, 0f, 0.5f);
		    upHight = 85;
	    }

    }
}
