/*
 * Colours a damage number caused by a pet or summon. Healing uses cureColor, BUFF damage uses
 * hurtColor and anything else uses petCasterColor. Components other than NormalHurtComponent are
 * left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class PetCasterHitEffect : HurtEffect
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
				else if ((type & HurtType.BUFF) > 0)
				{
					color = tmpComponent.hurtColor;
				}
				else
				{
					color = tmpComponent.petCasterColor;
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
