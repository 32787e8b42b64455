/*
 * Caches the parts of a tip view so other code can drive them without searching again. The
 * constructor finds each child by a fixed path under mTransform and stores the close button, mask,
 * images, tip text and group objects in public fields. A renamed or moved child makes Find return
 * null, and the constructor then throws.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class CommonItemLackTipComponent : ComponentBase
	{

		public CommonItemLackTipComponent(Transform transform) : base(transform)
		{
			closeBtn = mTransform.Find("CloseBtn").GetComponent<S3Button>();
			mask = mTransform.Find("Mask").GetComponent<Image>();
			bg = mTransform.Find("TopContainer/Bg").GetComponent<Image>();
			cloud = mTransform.Find("TopContainer/Cloud").GetComponent<Image>();
			itemIcon = mTransform.Find("TopContainer/ItemIcon").GetComponent<Image>();
			tipTxt = mTransform.Find("TopContainer/TipTxt").GetComponent<Text>();
			// Each path is resolved from mTransform itself, so the order of these lookups does not
			// matter.
			topContainer = mTransform.Find("TopContainer").gameObject;
			scrollView = mTransform.Find("ScrollView").gameObject;
			viewport = mTransform.Find("ScrollView/Viewport").gameObject;
			container = mTransform.Find("ScrollView/Viewport/Container").gameObject;
		}

		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public Image mask;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image cloud;
		[HideInInspector] public Image itemIcon;
		[HideInInspector] public Text tipTxt;
		[HideInInspector] public GameObject topContainer;
		[HideInInspector] public GameObject scrollView;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject container;

	}
}
