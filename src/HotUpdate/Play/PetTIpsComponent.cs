/*
 * Resolves a UI hierarchy with three sections, Top, Mid and Bot, plus a separate GetUp node, into
 * typed fields when constructed. Images and Texts are fetched with GetComponent, and container
 * nodes are kept as GameObjects so callers can reach a whole section. Fields are assigned only in
 * the constructor. Each lookup starts at mTransform on its own, so renaming a parent such as Top
 * or Mid/AttrInfo affects every path below it.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class PetTIpsComponent : ComponentBase
    {
		[HideInInspector] public UnityEngine.UI.Image getUp;
		[HideInInspector] public UnityEngine.UI.Image upIcon;
		[HideInInspector] public UnityEngine.UI.Image addicon;
		[HideInInspector] public UnityEngine.UI.Image value_Bg;
		[HideInInspector] public UnityEngine.UI.Image growth;
		[HideInInspector] public UnityEngine.UI.Image fight;
		[HideInInspector] public UnityEngine.UI.Image line;
		[HideInInspector] public UnityEngine.UI.Image wuxing_Img;
		[HideInInspector] public UnityEngine.UI.Image skillInfo;
		[HideInInspector] public UnityEngine.UI.Image itemIcon_ima;
		[HideInInspector] public UnityEngine.UI.Image itemBg_Ima;
		[HideInInspector] public UnityEngine.UI.Image skillIconBg;
		[HideInInspector] public UnityEngine.UI.Image skillIcon_Img;
		[HideInInspector] public UnityEngine.UI.Image skillLvBg;
		[HideInInspector] public UnityEngine.UI.Image matPro_Grp;
		[HideInInspector] public UnityEngine.UI.Image attrInfo;
		[HideInInspector] public UnityEngine.UI.Text addValue;
		[HideInInspector] public UnityEngine.UI.Text attrValue;
		[HideInInspector] public UnityEngine.UI.Text attrName;
		[HideInInspector] public UnityEngine.UI.Text growthTxt;
		[HideInInspector] public UnityEngine.UI.Text fightTxt;
		[HideInInspector] public UnityEngine.UI.Text skillDes_Txt;
		[HideInInspector] public UnityEngine.UI.Text name_Txt;
		[HideInInspector] public UnityEngine.UI.Text up_txt;
		[HideInInspector] public UnityEngine.UI.Text value_Txt;
		[HideInInspector] public UnityEngine.UI.Text addName_Txt;
		[HideInInspector] public UnityEngine.UI.Text getUp_txt;
		[HideInInspector] public UnityEngine.UI.Text type_Txt;
		[HideInInspector] public UnityEngine.UI.Text skillLvTxt;
		[HideInInspector] public UnityEngine.UI.Text qua_Txt;
		[HideInInspector] public UnityEngine.UI.Text pro_Txt;
		/// <summary>
		/// top, mid and bot are the section roots, and most other fields sit under one of them.
		/// getUp is the only Image outside them.
		/// </summary>
		[HideInInspector] public UnityEngine.GameObject top;
		[HideInInspector] public UnityEngine.GameObject petinfo;
		[HideInInspector] public UnityEngine.GameObject info_Grp;
		[HideInInspector] public UnityEngine.GameObject attrTitle;
		[HideInInspector] public UnityEngine.GameObject attrItem;
		[HideInInspector] public UnityEngine.GameObject growthAttr;
		[HideInInspector] public UnityEngine.GameObject fightAttr;
		[HideInInspector] public UnityEngine.GameObject add;
		[HideInInspector] public UnityEngine.GameObject bot;
		[HideInInspector] public UnityEngine.GameObject mid;
		/// <summary>
		/// mTransform comes from ComponentBase and is read after the base constructor has run. A
		/// Find that misses returns null and the chained call throws, so the half-filled object is
		/// never handed back.
		/// </summary>
		public PetTIpsComponent(Transform transform):base(transform)
		{
			this.getUp = mTransform.Find("GetUp").GetComponent<UnityEngine.UI.Image>();
			// upIcon, addicon, value_Bg, up_txt, value_Txt and addName_Txt all live under Top/Add,
			// which the add field holds as a GameObject.
			this.upIcon = mTransform.Find("Top/Add/UpIcon").GetComponent<UnityEngine.UI.Image>();
			// Addicon is a child of Value_Bg yet is found before its parent. The order is
			// irrelevant because neither lookup depends on the other.
			this.addicon = mTransform.Find("Top/Add/Value_Bg/Addicon").GetComponent<UnityEngine.UI.Image>();
			this.value_Bg = mTransform.Find("Top/Add/Value_Bg").GetComponent<UnityEngine.UI.Image>();
			this.growth = mTransform.Find("Mid/AttrInfo/AttrTitle/Growth").GetComponent<UnityEngine.UI.Image>();
			this.fight = mTransform.Find("Mid/AttrInfo/AttrTitle/Fight").GetComponent<UnityEngine.UI.Image>();
			this.line = mTransform.Find("Mid/AttrInfo/Line").GetComponent<UnityEngine.UI.Image>();
			this.wuxing_Img = mTransform.Find("Top/Petinfo/Wuxing_Img").GetComponent<UnityEngine.UI.Image>();
			this.skillInfo = mTransform.Find("Bot/SkillInfo").GetComponent<UnityEngine.UI.Image>();
			this.itemIcon_ima = mTransform.Find("Top/Petinfo/ItemIcon_ima").GetComponent<UnityEngine.UI.Image>();
			this.itemBg_Ima = mTransform.Find("Top/Petinfo/ItemBg_Ima").GetComponent<UnityEngine.UI.Image>();
			this.skillIconBg = mTransform.Find("Bot/SkillInfo/SkillIconBg").GetComponent<UnityEngine.UI.Image>();
			this.skillIcon_Img = mTransform.Find("Bot/SkillInfo/SkillIconBg/SkillIcon_Img").GetComponent<UnityEngine.UI.Image>();
			this.skillLvBg = mTransform.Find("Bot/SkillInfo/SkillIconBg/SkillLvBg").GetComponent<UnityEngine.UI.Image>();
			// matPro_Grp is the Image on a node three levels below Top, and pro_Txt is its child.
			// info_Grp holds that node's parent as a GameObject.
			this.matPro_Grp = mTransform.Find("Top/Petinfo/Info_Grp/MatPro_Grp").GetComponent<UnityEngine.UI.Image>();
			this.attrInfo = mTransform.Find("Mid/AttrInfo").GetComponent<UnityEngine.UI.Image>();
			// addValue, attrValue and attrName are the Texts inside the single
			// Mid/AttrInfo/AttrItem node, which attrItem also holds as a GameObject. All four
			// fields therefore point into one object.
			this.addValue = mTransform.Find("Mid/AttrInfo/AttrItem/AddValue").GetComponent<UnityEngine.UI.Text>();
			this.attrValue = mTransform.Find("Mid/AttrInfo/AttrItem/AttrValue").GetComponent<UnityEngine.UI.Text>();
			this.attrName = mTransform.Find("Mid/AttrInfo/AttrItem/AttrName").GetComponent<UnityEngine.UI.Text>();
			// growthTxt and fightTxt are children of the growth and fight Images, which sit under
			// AttrTitle. The separate GrowthAttr and FightAttr GameObjects are siblings of
			// AttrTitle, not the same nodes.
			this.growthTxt = mTransform.Find("Mid/AttrInfo/AttrTitle/Growth/GrowthTxt").GetComponent<UnityEngine.UI.Text>();
			this.fightTxt = mTransform.Find("Mid/AttrInfo/AttrTitle/Fight/FightTxt").GetComponent<UnityEngine.UI.Text>();
			this.skillDes_Txt = mTransform.Find("Bot/SkillInfo/SkillDes_Txt").GetComponent<UnityEngine.UI.Text>();
			this.name_Txt = mTransform.Find("Top/Name_Txt").GetComponent<UnityEngine.UI.Text>();
			this.up_txt = mTransform.Find("Top/Add/UpIcon/up_txt").GetComponent<UnityEngine.UI.Text>();
			this.value_Txt = mTransform.Find("Top/Add/Value_Bg/Value_Txt").GetComponent<UnityEngine.UI.Text>();
			this.addName_Txt = mTransform.Find("Top/Add/AddName_Txt").GetComponent<UnityEngine.UI.Text>();
			this.getUp_txt = mTransform.Find("GetUp/GetUp_txt").GetComponent<UnityEngine.UI.Text>();
			this.type_Txt = mTransform.Find("Top/Type_Txt").GetComponent<UnityEngine.UI.Text>();
			// SkillLvTxt is four levels below Bot: SkillInfo, SkillIconBg, SkillLvBg, then the
			// label. skillInfo, skillIconBg and skillLvBg hold the Images on the three nodes above
			// it.
			this.skillLvTxt = mTransform.Find("Bot/SkillInfo/SkillIconBg/SkillLvBg/SkillLvTxt").GetComponent<UnityEngine.UI.Text>();
			this.qua_Txt = mTransform.Find("Top/Petinfo/Qua_Txt").GetComponent<UnityEngine.UI.Text>();
			this.pro_Txt = mTransform.Find("Top/Petinfo/Info_Grp/MatPro_Grp/Pro_Txt").GetComponent<UnityEngine.UI.Text>();
			this.top = mTransform.Find("Top").gameObject;
			this.petinfo = mTransform.Find("Top/Petinfo").gameObject;
			this.info_Grp = mTransform.Find("Top/Petinfo/Info_Grp").gameObject;
			this.attrTitle = mTransform.Find("Mid/AttrInfo/AttrTitle").gameObject;
			this.attrItem = mTransform.Find("Mid/AttrInfo/AttrItem").gameObject;
			this.growthAttr = mTransform.Find("Mid/AttrInfo/GrowthAttr").gameObject;
			this.fightAttr = mTransform.Find("Mid/AttrInfo/FightAttr").gameObject;
			this.add = mTransform.Find("Top/Add").gameObject;
			this.bot = mTransform.Find("Bot").gameObject;
			this.mid = mTransform.Find("Mid").gameObject;
		}
    }
}
