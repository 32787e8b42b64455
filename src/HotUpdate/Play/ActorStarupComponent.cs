/*
 * Caches the widgets of a star-up panel by resolving fixed child paths once, at construction. Most
 * nodes live under Info/MainArea, grouped into the title, star info, attribute info and skill
 * pack. The mask and effect point sit directly under the root. Because every lookup chains
 * GetComponent or gameObject onto Transform.Find, a prefab missing any path makes the constructor
 * throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	/// <summary>
	/// Fields hold either components (S3Button, Image, Text) or bare GameObjects, depending on
	/// whether the node is styled or only shown, hidden or parented.
	/// </summary>
	public class ActorStarupComponent: ComponentBase
	{
		[HideInInspector] public S3Button bg;
		[HideInInspector] public Image line;
		[HideInInspector] public Image topBg;
		[HideInInspector] public Image light;
		[HideInInspector] public Image growth;
		[HideInInspector] public Image viewPort;
		[HideInInspector] public Image starBg_Ima;
		[HideInInspector] public Image arrow;
		[HideInInspector] public Image fight;
		[HideInInspector] public Image mask;
		[HideInInspector] public Image attrInfo;
		[HideInInspector] public Image StarInfoStarBg_ImaI;
		[HideInInspector] public Image StarBg_ImaBgI;
		[HideInInspector] public Image StarBg_ImaBgI1;
		[HideInInspector] public Text growthTxt;
		[HideInInspector] public Text fightTxt;
		[HideInInspector] public Text attrName;
		[HideInInspector] public Text attrValue;
		[HideInInspector] public Text star1_Tm;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text closeTxt;
		[HideInInspector] public Text star2_Tm;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject skillPack;
		[HideInInspector] public GameObject info;
		[HideInInspector] public GameObject attrTitle;
		[HideInInspector] public GameObject growthAttr;
		[HideInInspector] public GameObject fightAttr;
		[HideInInspector] public GameObject starInfo;
		[HideInInspector] public GameObject title_Grp;
		[HideInInspector] public GameObject mainArea;
		[HideInInspector] public GameObject attrItem;
		[HideInInspector] public GameObject effectPoint;
		public ActorStarupComponent(Transform transform) : base(transform)
		{
			// The background is taken as a button, not as an Image.
			this.bg = this.mTransform.Find("Info/Bg").GetComponent<S3Button>();
			this.line = this.mTransform.Find("Info/MainArea/AttrInfo/Line").GetComponent<Image>();
			this.topBg = this.mTransform.Find("Info/MainArea/TopBg").GetComponent<Image>();
			this.light = this.mTransform.Find("Info/MainArea/Light").GetComponent<Image>();
			this.growth = this.mTransform.Find("Info/MainArea/AttrInfo/AttrTitle/Growth").GetComponent<Image>();
			this.viewPort = this.mTransform.Find("Info/MainArea/SkillPack/ViewPort").GetComponent<Image>();
			this.starBg_Ima = this.mTransform.Find("Info/MainArea/StarInfo/StarBg_Ima").GetComponent<Image>();
			this.arrow = this.mTransform.Find("Info/MainArea/StarInfo/Arrow").GetComponent<Image>();
			this.fight = this.mTransform.Find("Info/MainArea/AttrInfo/AttrTitle/Fight").GetComponent<Image>();
			// Mask sits directly under the root, outside Info, so hiding Info leaves it in place.
			this.mask = this.mTransform.Find("Mask").GetComponent<Image>();
			this.attrInfo = this.mTransform.Find("Info/MainArea/AttrInfo").GetComponent<Image>();
			// This path is the same one starBg_Ima resolves, so both fields reference one Image
			// component.
			this.StarInfoStarBg_ImaI = this.mTransform.Find("Info/MainArea/StarInfo/StarBg_Ima").GetComponent<Image>();
			// StarBg_ImaBgI and StarBg_ImaBgI1 both resolve StarBg_Ima/bg, so they reference the
			// same Image as well.
			this.StarBg_ImaBgI = this.mTransform.Find("Info/MainArea/StarInfo/StarBg_Ima/bg").GetComponent<Image>();
			this.StarBg_ImaBgI1 = this.mTransform.Find("Info/MainArea/StarInfo/StarBg_Ima/bg").GetComponent<Image>();
			this.growthTxt = this.mTransform.Find("Info/MainArea/AttrInfo/AttrTitle/Growth/GrowthTxt").GetComponent<Text>();
			this.fightTxt = this.mTransform.Find("Info/MainArea/AttrInfo/AttrTitle/Fight/FightTxt").GetComponent<Text>();
			this.attrName = this.mTransform.Find("Info/MainArea/AttrInfo/AttrItem/AttrName").GetComponent<Text>();
			this.attrValue = this.mTransform.Find("Info/MainArea/AttrInfo/AttrItem/AttrValue").GetComponent<Text>();
			// Both star texts sit under StarBg_Ima/bg and follow that node's visibility.
			this.star1_Tm = this.mTransform.Find("Info/MainArea/StarInfo/StarBg_Ima/bg/Star1_Tm").GetComponent<Text>();
			this.title_Txt = this.mTransform.Find("Info/MainArea/Title_Grp/Title_Txt").GetComponent<Text>();
			this.closeTxt = this.mTransform.Find("Info/MainArea/closeTxt").GetComponent<Text>();
			this.star2_Tm = this.mTransform.Find("Info/MainArea/StarInfo/StarBg_Ima/bg/Star2_Tm").GetComponent<Text>();
			// content is the inner node of the skill pack's view port, under SkillPack/ViewPort.
			this.content = this.mTransform.Find("Info/MainArea/SkillPack/ViewPort/content").gameObject;
			this.skillPack = this.mTransform.Find("Info/MainArea/SkillPack").gameObject;
			this.info = this.mTransform.Find("Info").gameObject;
			this.attrTitle = this.mTransform.Find("Info/MainArea/AttrInfo/AttrTitle").gameObject;
			this.growthAttr = this.mTransform.Find("Info/MainArea/AttrInfo/GrowthAttr").gameObject;
			this.fightAttr = this.mTransform.Find("Info/MainArea/AttrInfo/FightAttr").gameObject;
			this.starInfo = this.mTransform.Find("Info/MainArea/StarInfo").gameObject;
			this.title_Grp = this.mTransform.Find("Info/MainArea/Title_Grp").gameObject;
			this.mainArea = this.mTransform.Find("Info/MainArea").gameObject;
			// attrName and attrValue are children of this single AttrItem node.
			this.attrItem = this.mTransform.Find("Info/MainArea/AttrInfo/AttrItem").gameObject;
			// The effect point is taken as a GameObject at the root, outside Info.
			this.effectPoint = this.mTransform.Find("EffectPoint").gameObject;
		}
		
	}
}
