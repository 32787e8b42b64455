/*
 * Binds one result row. It has an item group (background, icon, quality text and a nested effect
 * chain), a count text, and an upgrade group with an arrow button and old and new level texts. The
 * constructor finds each child by a fixed path under mTransform once and exposes them as public
 * fields, and a missing child throws here.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class ResultItemComponent : ComponentBase
	{

		public ResultItemComponent(Transform transform) : base(transform)
		{
			// The arrow is an S3Button inside UpGrp, so hiding upGrp also hides the arrow and its
			// clicks.
			arrow = mTransform.Find("UpGrp/Arrow").GetComponent<S3Button>();
			itemBg_Ima = mTransform.Find("ItemGrp/ItemBg_Ima").GetComponent<Image>();
			itemIcon_ima = mTransform.Find("ItemGrp/ItemIcon_ima").GetComponent<Image>();
			qua_Txt = mTransform.Find("ItemGrp/Qua_Txt").GetComponent<Text>();
			num_Txt = mTransform.Find("Num_Txt").GetComponent<Text>();
			oldLv = mTransform.Find("UpGrp/OldLv").GetComponent<Text>();
			newLv = mTransform.Find("UpGrp/NewLv").GetComponent<Text>();
			itemGrp = mTransform.Find("ItemGrp").gameObject;
			effect_ui_zhuangbeiliuguang = mTransform.Find("ItemGrp/effect_ui_zhuangbeiliuguang").gameObject;
			// p, glow and saoguang follow the nesting of the effect object, so each path includes
			// every parent above it.
			p = mTransform.Find("ItemGrp/effect_ui_zhuangbeiliuguang/p").gameObject;
			glow = mTransform.Find("ItemGrp/effect_ui_zhuangbeiliuguang/p/glow").gameObject;
			saoguang = mTransform.Find("ItemGrp/effect_ui_zhuangbeiliuguang/p/glow/saoguang").gameObject;
			// upGrp is cached as a GameObject so the whole level-change group can be toggled
			// together.
			upGrp = mTransform.Find("UpGrp").gameObject;
		}

		[HideInInspector] public S3Button arrow;
		[HideInInspector] public Image itemBg_Ima;
		[HideInInspector] public Image itemIcon_ima;
		[HideInInspector] public Text qua_Txt;
		[HideInInspector] public Text num_Txt;
		[HideInInspector] public Text oldLv;
		[HideInInspector] public Text newLv;
		[HideInInspector] public GameObject itemGrp;
		[HideInInspector] public GameObject effect_ui_zhuangbeiliuguang;
		[HideInInspector] public GameObject p;
		[HideInInspector] public GameObject glow;
		[HideInInspector] public GameObject saoguang;
		[HideInInspector] public GameObject upGrp;

	}
}
