/*
 * Caches references to parts of a UI hierarchy once, in the constructor. It keeps an S3Button with
 * its quality and icon images, resonance and star labels, name and type labels, two group titles,
 * and five plain GameObjects for attribute nodes. Each field is filled by a Find on a fixed path
 * from mTransform, and nothing is looked up again later.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponTipsComponent : ComponentBase
    {
		[HideInInspector] public HotUpdate.UIExtern.S3Button magic_weapon_item;
		[HideInInspector] public UnityEngine.UI.Image qua_img;
		[HideInInspector] public UnityEngine.UI.Image icon_img;
		[HideInInspector] public UnityEngine.UI.Text resonance_txt;
		[HideInInspector] public UnityEngine.UI.Text star_txt;
		[HideInInspector] public UnityEngine.UI.Text name_txt;
		[HideInInspector] public UnityEngine.UI.Text type_txt;
		[HideInInspector] public UnityEngine.UI.Text basic_attr_title_txt;
		[HideInInspector] public UnityEngine.UI.Text passive_attr_title_txt;
		[HideInInspector] public UnityEngine.GameObject attrItem;
		[HideInInspector] public UnityEngine.GameObject fightAttr;
		[HideInInspector] public UnityEngine.GameObject growthAttr;
		/// <summary>
		/// basic_attr_group and passive_attr_group each hold a child named FightAttr and one named
		/// GrowthAttr. The passive ones carry the group name as a prefix so the two pairs get
		/// distinct fields.
		/// </summary>
		[HideInInspector] public UnityEngine.GameObject passive_attr_groupFightAttr;
		[HideInInspector] public UnityEngine.GameObject passive_attr_groupGrowthAttr;
		public MagicWeaponTipsComponent(Transform transform):base(transform)
		{
			// A missing node makes Find return null and the chained call throw, so every path here
			// must match the hierarchy exactly.
			this.magic_weapon_item = mTransform.Find("magic_weapon_item").GetComponent<HotUpdate.UIExtern.S3Button>();
			this.qua_img = mTransform.Find("magic_weapon_item/qua_img").GetComponent<UnityEngine.UI.Image>();
			this.icon_img = mTransform.Find("magic_weapon_item/icon_img").GetComponent<UnityEngine.UI.Image>();
			this.resonance_txt = mTransform.Find("magic_weapon_item/resonance_level_bg_img/resonance_txt").GetComponent<UnityEngine.UI.Text>();
			this.star_txt = mTransform.Find("magic_weapon_item/star_bg_img/star_txt").GetComponent<UnityEngine.UI.Text>();
			this.name_txt = mTransform.Find("name_txt").GetComponent<UnityEngine.UI.Text>();
			this.type_txt = mTransform.Find("type_txt").GetComponent<UnityEngine.UI.Text>();
			this.basic_attr_title_txt = mTransform.Find("basic_attr_group/basic_attr_title_txt").GetComponent<UnityEngine.UI.Text>();
			this.passive_attr_title_txt = mTransform.Find("passive_attr_group/passive_attr_title_txt").GetComponent<UnityEngine.UI.Text>();
			// Unlike the other attribute objects, AttrItem is found at the root rather than inside
			// a group. Only its GameObject is kept, and no component is fetched.
			this.attrItem = mTransform.Find("AttrItem").gameObject;
			this.fightAttr = mTransform.Find("basic_attr_group/FightAttr").gameObject;
			this.growthAttr = mTransform.Find("basic_attr_group/GrowthAttr").gameObject;
			this.passive_attr_groupFightAttr = mTransform.Find("passive_attr_group/FightAttr").gameObject;
			this.passive_attr_groupGrowthAttr = mTransform.Find("passive_attr_group/GrowthAttr").gameObject;
		}
    }
}
