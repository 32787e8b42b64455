/*
 * Caches the widgets of a skill row by resolving fixed child paths under the row's transform once,
 * at construction. It covers the icon with its level badge, name and description texts, and two
 * upgrade groups, each with its own arrow button.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	/// <summary>
	/// Each field is assigned once in the constructor and not reassigned here; mTransform comes
	/// from ComponentBase.
	/// </summary>
	public class ActorSkillItemComponent: ComponentBase
	{
		[HideInInspector] public S3Button arrow;
		[HideInInspector] public S3Button UpGrp2ArrowS;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image line;
		[HideInInspector] public Image icon;
		[HideInInspector] public Image di;
		[HideInInspector] public Image icon_Ima;
		[HideInInspector] public Image level_Ima;
		[HideInInspector] public Text name_Txt;
		[HideInInspector] public Text level_Txt;
		[HideInInspector] public Text des_Txt;
		[HideInInspector] public Text oldLv;
		[HideInInspector] public Text newLv;
		[HideInInspector] public Text rateTxt;
		[HideInInspector] public GameObject upGrp;
		[HideInInspector] public GameObject upGrp2;
		public ActorSkillItemComponent(Transform transform) : base(transform)
		{
			// The arrow belongs to UpGrp, which also holds the old and new level texts, while the
			// next line takes the arrow inside UpGrp2, next to the rate text.
			this.arrow = this.mTransform.Find("UpGrp/Arrow").GetComponent<S3Button>();
			this.UpGrp2ArrowS = this.mTransform.Find("UpGrp2/Arrow").GetComponent<S3Button>();
			this.bg = this.mTransform.Find("Bg").GetComponent<Image>();
			this.line = this.mTransform.Find("Line").GetComponent<Image>();
			this.icon = this.mTransform.Find("Icon").GetComponent<Image>();
			this.di = this.mTransform.Find("Icon/di").GetComponent<Image>();
			this.icon_Ima = this.mTransform.Find("Icon/Icon_Ima").GetComponent<Image>();
			this.level_Ima = this.mTransform.Find("Icon/Level_Ima").GetComponent<Image>();
			this.name_Txt = this.mTransform.Find("Name_Txt").GetComponent<Text>();
			// Level_Txt sits inside Level_Ima, so hiding the level image also hides this text.
			this.level_Txt = this.mTransform.Find("Icon/Level_Ima/Level_Txt").GetComponent<Text>();
			this.des_Txt = this.mTransform.Find("Des_Txt").GetComponent<Text>();
			this.oldLv = this.mTransform.Find("UpGrp/OldLv").GetComponent<Text>();
			this.newLv = this.mTransform.Find("UpGrp/NewLv").GetComponent<Text>();
			this.rateTxt = this.mTransform.Find("UpGrp2/RateTxt").GetComponent<Text>();
			this.upGrp = this.mTransform.Find("UpGrp").gameObject;
			this.upGrp2 = this.mTransform.Find("UpGrp2").gameObject;
		}
		
	}
}
