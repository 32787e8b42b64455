/*
 * Caches the head-activity panel's mask, its DiBtn button and the images and label under it, found
 * by relative path when the component is constructed.
 */
namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;
	using HotUpdate.UIExtern;
	public class RoleHeadActComponent: ComponentBase
	{
		[HideInInspector] public HotUpdate.UIExtern.S3Button mask;
		[HideInInspector] public HotUpdate.UIExtern.S3Button diBtn;
		[HideInInspector] public UnityEngine.UI.Image sucBgImg;
		[HideInInspector] public UnityEngine.UI.Image dI;
		[HideInInspector] public UnityEngine.UI.Image headBg;
		[HideInInspector] public UnityEngine.UI.Image sucImg;
		[HideInInspector] public UnityEngine.UI.Image headImg;
		[HideInInspector] public UnityEngine.UI.Text txt;

		public RoleHeadActComponent(UnityEngine.Transform transform):base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
			diBtn = mTransform.Find("DiBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
			// The four images are children of DiBtn, so their paths start with it; a missing or
			// renamed child makes Find return null and the GetComponent call throw.
			sucBgImg = mTransform.Find("DiBtn/SucBgImg").GetComponent<UnityEngine.UI.Image>();
			dI = mTransform.Find("DiBtn/DI").GetComponent<UnityEngine.UI.Image>();
			headBg = mTransform.Find("DiBtn/HeadBg").GetComponent<UnityEngine.UI.Image>();
			sucImg = mTransform.Find("DiBtn/SucImg").GetComponent<UnityEngine.UI.Image>();
			headImg = mTransform.Find("DiBtn/HeadImg").GetComponent<UnityEngine.UI.Image>();
			// txt sits directly under the root, beside DiBtn rather than inside it.
			txt = mTransform.Find("txt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}
