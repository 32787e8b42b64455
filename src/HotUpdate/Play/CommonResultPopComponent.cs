/*
 * Binds a result pop-up's mask, background, title, text, scroll list and effect anchor by fixed
 * child paths under mTransform. Every lookup runs once, in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class CommonResultPopComponent : ComponentBase
	{

		public CommonResultPopComponent(Transform transform) : base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			// The viewport is fetched as an S3Button, so the prefab needs that component on
			// ScrollView/Viewport or this call throws on null.
			viewport = mTransform.Find("ListDi/ScrollView/Viewport").GetComponent<S3Button>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			dI = mTransform.Find("Bg/DI").GetComponent<Image>();
			listDi = mTransform.Find("ListDi").GetComponent<Image>();
			title_Txt = mTransform.Find("Title_Txt").GetComponent<Text>();
			txt = mTransform.Find("txt").GetComponent<Text>();
			scrollView = mTransform.Find("ListDi/ScrollView").gameObject;
			// Content is the object that holds the result rows inside the scroll viewport.
			content = mTransform.Find("ListDi/ScrollView/Viewport/Content").gameObject;
			effectPoint = mTransform.Find("EffectPoint").gameObject;
		}

		[HideInInspector] public S3Button mask;
		[HideInInspector] public S3Button viewport;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image dI;
		[HideInInspector] public Image listDi;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text txt;
		[HideInInspector] public GameObject scrollView;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject effectPoint;

	}
}
