/*
 * Caches the parts of a UI hierarchy with three main branches, WeaponSpiritItem, attr_group and
 * skill_group, plus root-level labels and current_up_img. The constructor finds each node by a
 * fixed path from mTransform and keeps an S3Button, an Image, a Text or the bare GameObject.
 * Fields are assigned only here, and other code reads them afterwards instead of searching the
 * hierarchy. A wrong path makes Find return null and the chained call throw, so construction stops
 * at the first missing node.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class WeaponSpiritTipsComponent : ComponentBase
    {
		[HideInInspector] public HotUpdate.UIExtern.S3Button weaponSpiritItem;
		[HideInInspector] public HotUpdate.UIExtern.S3Button info_btn;
		[HideInInspector] public UnityEngine.UI.Image attr_group;
		[HideInInspector] public UnityEngine.UI.Image race_img;
		[HideInInspector] public UnityEngine.UI.Image current_up_img;
		[HideInInspector] public UnityEngine.UI.Image actor_img;
		[HideInInspector] public UnityEngine.UI.Image actor_bg_img;
		[HideInInspector] public UnityEngine.UI.Image skill_group;
		[HideInInspector] public UnityEngine.UI.Image race_icon_img;
		[HideInInspector] public UnityEngine.UI.Image skill_line;
		[HideInInspector] public UnityEngine.UI.Image star_bg_img;
		[HideInInspector] public UnityEngine.UI.Image level_bg_img;
		[HideInInspector] public UnityEngine.UI.Image icon_img;
		[HideInInspector] public UnityEngine.UI.Image qua_img;
		[HideInInspector] public UnityEngine.UI.Image race_bg_img;
		/// <summary>
		/// A node named race_bg_img exists both under WeaponSpiritItem and under skill_group. This
		/// field holds the skill_group one, while race_bg_img holds the WeaponSpiritItem one.
		/// </summary>
		[HideInInspector] public UnityEngine.UI.Image skill_groupRace_bg_imgI;
		[HideInInspector] public UnityEngine.UI.Text skill_title_txt;
		[HideInInspector] public UnityEngine.UI.Text attr_title_txt;
		[HideInInspector] public UnityEngine.UI.Text name_txt;
		[HideInInspector] public UnityEngine.UI.Text type_txt;
		[HideInInspector] public UnityEngine.UI.Text current_up_txt;
		[HideInInspector] public UnityEngine.UI.Text star_txt;
		[HideInInspector] public UnityEngine.UI.Text level_txt;
		[HideInInspector] public UnityEngine.UI.Text skill_txt;
		[HideInInspector] public UnityEngine.GameObject attrItem;
		[HideInInspector] public UnityEngine.GameObject fightAttr;
		[HideInInspector] public UnityEngine.GameObject growthAttr;
		/// <summary>
		/// skill_group contains a child that is also named skill_group, and this field is that
		/// inner node. skill_txt sits inside it, so its path repeats the name.
		/// </summary>
		[HideInInspector] public UnityEngine.GameObject skill_groupSkill_group;
		public WeaponSpiritTipsComponent(Transform transform):base(transform)
		{
			this.weaponSpiritItem = mTransform.Find("WeaponSpiritItem").GetComponent<HotUpdate.UIExtern.S3Button>();
			this.info_btn = mTransform.Find("skill_group/info_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
			this.attr_group = mTransform.Find("attr_group").GetComponent<UnityEngine.UI.Image>();
			// race_img is the child of skill_group/race_bg_img, whereas race_icon_img is the child
			// of WeaponSpiritItem/race_bg_img. The two icons belong to different branches.
			this.race_img = mTransform.Find("skill_group/race_bg_img/race_img").GetComponent<UnityEngine.UI.Image>();
			this.current_up_img = mTransform.Find("current_up_img").GetComponent<UnityEngine.UI.Image>();
			// actor_img is found before its parent actor_bg_img. Because every Find starts at
			// mTransform, the order of these lines has no effect.
			this.actor_img = mTransform.Find("WeaponSpiritItem/actor_bg_img/actor_img").GetComponent<UnityEngine.UI.Image>();
			this.actor_bg_img = mTransform.Find("WeaponSpiritItem/actor_bg_img").GetComponent<UnityEngine.UI.Image>();
			// attr_group and skill_group are fetched as Images, so the group containers themselves
			// carry an Image. If one lacks it, GetComponent yields null rather than throwing, and
			// the fault shows up only when the field is used.
			this.skill_group = mTransform.Find("skill_group").GetComponent<UnityEngine.UI.Image>();
			this.race_icon_img = mTransform.Find("WeaponSpiritItem/race_bg_img/race_icon_img").GetComponent<UnityEngine.UI.Image>();
			this.skill_line = mTransform.Find("skill_group/skill_line").GetComponent<UnityEngine.UI.Image>();
			this.star_bg_img = mTransform.Find("WeaponSpiritItem/star_bg_img").GetComponent<UnityEngine.UI.Image>();
			this.level_bg_img = mTransform.Find("WeaponSpiritItem/level_bg_img").GetComponent<UnityEngine.UI.Image>();
			this.icon_img = mTransform.Find("WeaponSpiritItem/icon_img").GetComponent<UnityEngine.UI.Image>();
			this.qua_img = mTransform.Find("WeaponSpiritItem/qua_img").GetComponent<UnityEngine.UI.Image>();
			this.race_bg_img = mTransform.Find("WeaponSpiritItem/race_bg_img").GetComponent<UnityEngine.UI.Image>();
			this.skill_groupRace_bg_imgI = mTransform.Find("skill_group/race_bg_img").GetComponent<UnityEngine.UI.Image>();
			this.skill_title_txt = mTransform.Find("skill_group/skill_title_txt").GetComponent<UnityEngine.UI.Text>();
			this.attr_title_txt = mTransform.Find("attr_group/attr_title_txt").GetComponent<UnityEngine.UI.Text>();
			this.name_txt = mTransform.Find("name_txt").GetComponent<UnityEngine.UI.Text>();
			this.type_txt = mTransform.Find("type_txt").GetComponent<UnityEngine.UI.Text>();
			this.current_up_txt = mTransform.Find("current_up_img/current_up_txt").GetComponent<UnityEngine.UI.Text>();
			this.star_txt = mTransform.Find("WeaponSpiritItem/star_bg_img/star_txt").GetComponent<UnityEngine.UI.Text>();
			this.level_txt = mTransform.Find("WeaponSpiritItem/level_bg_img/level_txt").GetComponent<UnityEngine.UI.Text>();
			this.skill_txt = mTransform.Find("skill_group/skill_group/skill_txt").GetComponent<UnityEngine.UI.Text>();
			// AttrItem, FightAttr and GrowthAttr here sit inside attr_group and are kept as
			// GameObjects, with no component fetched.
			this.attrItem = mTransform.Find("attr_group/AttrItem").gameObject;
			this.fightAttr = mTransform.Find("attr_group/FightAttr").gameObject;
			this.growthAttr = mTransform.Find("attr_group/GrowthAttr").gameObject;
			this.skill_groupSkill_group = mTransform.Find("skill_group/skill_group").gameObject;
		}
    }
}
