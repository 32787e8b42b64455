/*
 * Colours damage numbers for hits our own hero causes. Flags are checked in a fixed priority and
 * the first match wins, so type CRITICAL | CRIT_HIGHEST (2056) gets criticalColor. Healing
 * overrides every flag, and with no listed flag the colour is attackColor. The colour goes to the
 * common or normal text depending on isCommonHurt; components other than NormalHurtComponent are
 * left alone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SelfCasterHitEffect : HurtEffect
    {
        protected override void SetValuePreShow(GameObject obj, int type, bool addHp, MonoBehaviour component)
        {
            if (component is NormalHurtComponent tmpComponent)
            {
                Color color;
                if (addHp)
                {
                    color = tmpComponent.cureColor;
                }
                else if ((type & HurtType.DODGE) > 0)
                {
                    color = tmpComponent.dodgeColor;
                }
                else if ((type & HurtType.BLOCKING) > 0)
                {
                    color = tmpComponent.blockColor;
                }
                else if ((type & HurtType.CRITICAL) > 0)
                {
                    color = tmpComponent.criticalColor;
                }
                else if ((type & HurtType.CRIT_HIGHEST) > 0)
                {
                    color = tmpComponent.critHighestColor;
                }
                else if ((type & HurtType.CRIT_HIGH) > 0)
                {
                    color = tmpComponent.critHighColor;
                }
                else if ((type & HurtType.CRIT) > 0)
                {
                    color = tmpComponent.critColor;
                }
                else if ((type & HurtType.BUFF) > 0)
                {
                    // BUFF is checked last, so a buff tick that also carries a critical flag takes
                    // the critical colour.
                    color = tmpComponent.hurtColor;
                }
                else
                {
                    color = tmpComponent.attackColor;
                }

                if (isCommonHurt)
                {
                    tmpComponent.commonHurt.color = color;
                }
                else
                {
                    tmpComponent.hurt.color = color;
                }
            }
        }
    }
}
