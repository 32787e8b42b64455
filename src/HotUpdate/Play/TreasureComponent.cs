/*
 * Binds the treasure screen's view: the constructor resolves every widget it needs from the given
 * root transform by fixed hierarchy paths under "MainArea" and stores each one in a public field
 * for other code to drive. Buttons, images and texts are fetched as components, while group
 * containers are kept as GameObjects. Nothing is looked up again later, so the fields match the
 * screen only while the prefab keeps these exact node names and nesting.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Event;
using DG.Tweening;

namespace HotUpdate.Play {
	public class TreasureComponent : ComponentBase
	{
		/// <summary>
		/// HideInInspector keeps these public fields out of the Unity Inspector; each one is
		/// assigned only by the constructor below, not set by hand in the editor.
		/// </summary>
		[HideInInspector] public S3Button back_btn;
		[HideInInspector] public S3Button upgrade_btn;
		[HideInInspector] public S3Button help_btn;
		[HideInInspector] public S3Button puton_btn;
		[HideInInspector] public S3Button item_btn;
		[HideInInspector] public S3Button unlock_btn;
		[HideInInspector] public S3Button search_btn;
		[HideInInspector] public S3Button hero_btn;
		[HideInInspector] public S3Button cost_btn;
		[HideInInspector] public Image hD_unlock;
		[HideInInspector] public Image cost_icon_img;
		[HideInInspector] public Image hD_upgrade;
		[HideInInspector] public Image toggle_group_bg_img;
		[HideInInspector] public Image max_img;
		[HideInInspector] public Image big_bg_img;
		[HideInInspector] public Image lock_img;
		[HideInInspector] public Image treasure_icon_img;
		[HideInInspector] public Image item_icon_img;
		[HideInInspector] public Image level_bg_img;
		[HideInInspector] public Text level_txt;
		[HideInInspector] public Text upgrade_txt;
		[HideInInspector] public Text puton_txt;
		[HideInInspector] public Text title_txt;
		[HideInInspector] public Text unlock_txt;
		[HideInInspector] public Text item_num_txt;
		[HideInInspector] public Text cost_num_txt;
		[HideInInspector] public Text search_txt;
		[HideInInspector] public Text hero_txt;
		[HideInInspector] public Text max_txt;
		[HideInInspector] public Text attr_txt3;
		[HideInInspector] public Text effect_title_txt3;
		[HideInInspector] public Text up_value_txt2;
		[HideInInspector] public Text attr_txt2;
		[HideInInspector] public Text effect_title_txt2;
		[HideInInspector] public Text attr_txt1;
		[HideInInspector] public Text effect_title_txt1;
		[HideInInspector] public Text treasure_name_txt;
		[HideInInspector] public Text up_value_txt3;
		[HideInInspector] public Text up_value_txt1;
		/// <summary>
		/// These entries are held as GameObjects rather than components, so callers get the node
		/// itself and can switch a whole group on or off with SetActive.
		/// </summary>
		[HideInInspector] public GameObject treasure_scroll;
		[HideInInspector] public GameObject up_group2;
		[HideInInspector] public GameObject hd_group;
		[HideInInspector] public GameObject up_group1;
		[HideInInspector] public GameObject up_group3;
		[HideInInspector] public GameObject mainArea;

		/// <summary>
		/// Each path is relative to mTransform, which the base constructor receives first.
		/// Transform.Find returns null for a path that does not exist, so a renamed or moved node
		/// makes the following GetComponent or gameObject access throw, and the view is not built.
		/// The lookups are independent of each other, so their order does not matter.
		/// </summary>
		public TreasureComponent(Transform transform) : base(transform) {
			back_btn = mTransform.Find("MainArea/bottom_group/back_btn").GetComponent<S3Button>();
			upgrade_btn = mTransform.Find("MainArea/upgrade_btn").GetComponent<S3Button>();
			help_btn = mTransform.Find("MainArea/help_btn").GetComponent<S3Button>();
			puton_btn = mTransform.Find("MainArea/puton_btn").GetComponent<S3Button>();
			item_btn = mTransform.Find("MainArea/item_btn").GetComponent<S3Button>();
			unlock_btn = mTransform.Find("MainArea/unlock_btn").GetComponent<S3Button>();
			search_btn = mTransform.Find("MainArea/search_btn").GetComponent<S3Button>();
			hero_btn = mTransform.Find("MainArea/hero_btn").GetComponent<S3Button>();
			cost_btn = mTransform.Find("MainArea/cost_btn").GetComponent<S3Button>();
			// HD_unlock and HD_upgrade are children of the unlock and upgrade buttons, so in Unity
			// they are hidden whenever their parent button object is inactive.
			hD_unlock = mTransform.Find("MainArea/unlock_btn/HD_unlock").GetComponent<Image>();
			cost_icon_img = mTransform.Find("MainArea/cost_btn/cost_icon_img").GetComponent<Image>();
			hD_upgrade = mTransform.Find("MainArea/upgrade_btn/HD_upgrade").GetComponent<Image>();
			toggle_group_bg_img = mTransform.Find("MainArea/toggle_group/toggle_group_bg_img").GetComponent<Image>();
			max_img = mTransform.Find("MainArea/upgrade_btn/max_img").GetComponent<Image>();
			big_bg_img = mTransform.Find("MainArea/big_bg_img").GetComponent<Image>();
			// lock_img sits under treasure_icon_img but is found by its full path, so this lookup
			// does not depend on the icon reference assigned on the next line.
			lock_img = mTransform.Find("MainArea/show_group/treasure_icon_img/lock_img").GetComponent<Image>();
			treasure_icon_img = mTransform.Find("MainArea/show_group/treasure_icon_img").GetComponent<Image>();
			item_icon_img = mTransform.Find("MainArea/item_btn/item_icon_img").GetComponent<Image>();
			level_bg_img = mTransform.Find("MainArea/show_group/level_bg_img").GetComponent<Image>();
			level_txt = mTransform.Find("MainArea/show_group/level_bg_img/level_txt").GetComponent<Text>();
			upgrade_txt = mTransform.Find("MainArea/upgrade_btn/upgrade_txt").GetComponent<Text>();
			puton_txt = mTransform.Find("MainArea/puton_btn/puton_txt").GetComponent<Text>();
			title_txt = mTransform.Find("MainArea/title_txt").GetComponent<Text>();
			unlock_txt = mTransform.Find("MainArea/unlock_btn/unlock_txt").GetComponent<Text>();
			item_num_txt = mTransform.Find("MainArea/item_btn/item_num_txt").GetComponent<Text>();
			cost_num_txt = mTransform.Find("MainArea/cost_btn/cost_num_txt").GetComponent<Text>();
			search_txt = mTransform.Find("MainArea/search_btn/search_txt").GetComponent<Text>();
			hero_txt = mTransform.Find("MainArea/hero_btn/hero_txt").GetComponent<Text>();
			// max_txt is nested two levels under upgrade_btn (upgrade_btn/max_img/max_txt), so
			// deactivating max_img also hides this text.
			max_txt = mTransform.Find("MainArea/upgrade_btn/max_img/max_txt").GetComponent<Text>();
			// The three effect rows share one layout: EffectItemN holds attr_txtN, a title text
			// under title_bg_img, and up_groupN containing up_value_txtN, with fields numbered by
			// row from 1 to 3.
			attr_txt3 = mTransform.Find("MainArea/effect_group/EffectItem3/attr_txt3").GetComponent<Text>();
			effect_title_txt3 = mTransform.Find("MainArea/effect_group/EffectItem3/title_bg_img/effect_title_txt3").GetComponent<Text>();
			up_value_txt2 = mTransform.Find("MainArea/effect_group/EffectItem2/up_group2/up_value_txt2").GetComponent<Text>();
			attr_txt2 = mTransform.Find("MainArea/effect_group/EffectItem2/attr_txt2").GetComponent<Text>();
			effect_title_txt2 = mTransform.Find("MainArea/effect_group/EffectItem2/title_bg_img/effect_title_txt2").GetComponent<Text>();
			attr_txt1 = mTransform.Find("MainArea/effect_group/EffectItem1/attr_txt1").GetComponent<Text>();
			effect_title_txt1 = mTransform.Find("MainArea/effect_group/EffectItem1/title_bg_img/effect_title_txt1").GetComponent<Text>();
			treasure_name_txt = mTransform.Find("MainArea/show_group/treasure_name_txt").GetComponent<Text>();
			up_value_txt3 = mTransform.Find("MainArea/effect_group/EffectItem3/up_group3/up_value_txt3").GetComponent<Text>();
			up_value_txt1 = mTransform.Find("MainArea/effect_group/EffectItem1/up_group1/up_value_txt1").GetComponent<Text>();
			treasure_scroll = mTransform.Find("MainArea/treasure_group/treasure_scroll").gameObject;
			up_group2 = mTransform.Find("MainArea/effect_group/EffectItem2/up_group2").gameObject;
			hd_group = mTransform.Find("MainArea/hd_group").gameObject;
			up_group1 = mTransform.Find("MainArea/effect_group/EffectItem1/up_group1").gameObject;
			up_group3 = mTransform.Find("MainArea/effect_group/EffectItem3/up_group3").gameObject;
			// mainArea is the "MainArea" node that every path above starts from.
			mainArea = mTransform.Find("MainArea").gameObject;
		}
	}
}
