/*
 * Binds the widgets of a single wine entry. The paths are relative to the entry's own root, so
 * each entry transform gets its own instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GuildWineItemComponent: ComponentBase
    {
		[HideInInspector] public S3Button pantaoBtn;
		[HideInInspector] public Image bgOn;
		[HideInInspector] public Image iconBgOn;
		[HideInInspector] public Image unknown;
		[HideInInspector] public Image lockIma;
		[HideInInspector] public Image unLockIma;
		[HideInInspector] public Text quality;
		[HideInInspector] public Text desTxt;

        public GuildWineItemComponent(Transform transform) : base(transform)
        {
			pantaoBtn = mTransform.Find("PantaoBtn").GetComponent<S3Button>();
			bgOn = mTransform.Find("BgOn").GetComponent<Image>();
			iconBgOn = mTransform.Find("IconBgOn").GetComponent<Image>();
			unknown = mTransform.Find("Unknown").GetComponent<Image>();
			// lockIma and unLockIma are both children of PantaoBtn, so both move with the button
			// and hide with it.
			lockIma = mTransform.Find("PantaoBtn/LockIma").GetComponent<Image>();
			unLockIma = mTransform.Find("PantaoBtn/UnLockIma").GetComponent<Image>();
			quality = mTransform.Find("Quality").GetComponent<Text>();
			desTxt = mTransform.Find("DesTxt").GetComponent<Text>();
        }

    }
}
