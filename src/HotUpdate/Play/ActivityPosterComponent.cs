/*
 * Finds by path the buttons, images, texts and reward-list containers of an activity poster
 * prefab, all under Bg except MarkBg, so a window can fill them without searching the hierarchy
 * again. Each lookup runs once, in the constructor, and every path must exist in the prefab or the
 * constructor throws.
 */
namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
	using HotUpdate.UIExtern;
	public class ActivityPosterComponent : ComponentBase
	{
		[HideInInspector]
		public UIExtern.S3Button go_Btn;
		[HideInInspector]
		public UIExtern.S3Button close_Btn;
		[HideInInspector]
		public Image markBg;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image earningsViewport;
		[HideInInspector]
		public Image BgBgI;
		[HideInInspector]
		public Text go_Txt;
		[HideInInspector]
		public Text aquireTxt;
		[HideInInspector]
		public Text title_txt;
		[HideInInspector]
		public Text title_txt1;
		[HideInInspector]
		public Text title_txt2;
		[HideInInspector]
		public Text timeTxt;
		[HideInInspector]
		public Text leftTimeTxt;
		[HideInInspector]
		public GameObject earningsPack;
		[HideInInspector]
		public GameObject earningsContent;

		public ActivityPosterComponent(Transform transform) : base(transform)
		{
			go_Btn = mTransform.Find("Bg/Go_Btn").GetComponent<UIExtern.S3Button>();
			close_Btn = mTransform.Find("Bg/Close_Btn").GetComponent<UIExtern.S3Button>();
			markBg = mTransform.Find("MarkBg").GetComponent<Image>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			earningsViewport = mTransform.Find("Bg/EarningsPack/EarningsViewport").GetComponent<Image>();
			// BgBgI is the lower-case "bg" child inside Bg, distinct from the bg field, which is
			// the Bg node itself.
			BgBgI = mTransform.Find("Bg/bg").GetComponent<Image>();
			go_Txt = mTransform.Find("Bg/Go_Btn/Go_Txt").GetComponent<Text>();
			aquireTxt = mTransform.Find("Bg/AquireTxt").GetComponent<Text>();
			title_txt = mTransform.Find("Bg/Title_txt").GetComponent<Text>();
			title_txt1 = mTransform.Find("Bg/Title_txt1").GetComponent<Text>();
			title_txt2 = mTransform.Find("Bg/Title_txt2").GetComponent<Text>();
			timeTxt = mTransform.Find("Bg/TimeTxt").GetComponent<Text>();
			leftTimeTxt = mTransform.Find("Bg/LeftTimeTxt").GetComponent<Text>();
			// EarningsPack and EarningsContent are kept as GameObjects rather than components so a
			// caller can fetch whatever component it needs, such as a scroll list.
			earningsPack = mTransform.Find("Bg/EarningsPack").gameObject;
			earningsContent = mTransform.Find("Bg/EarningsPack/EarningsViewport/EarningsContent").gameObject;
		}
	}
}
