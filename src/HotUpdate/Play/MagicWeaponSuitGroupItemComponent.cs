/*
 * Caches the controls of one suit group entry by fixed paths under mTransform. These are a reward
 * button with icon, highlight and count in top_group, the activation area, and two scroll views.
 * Lookups run once in the constructor and throw if a path no longer exists.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponSuitGroupItemComponent:ComponentBase
	{
		[HideInInspector] public S3Button reward;
		[HideInInspector] public Image reward_icon_img;
		[HideInInspector] public Image reward_hd_img;
		[HideInInspector] public Image active_group;
		[HideInInspector] public Image active_high_img;
		/// <summary>
		/// The resonance level image and its point_img live directly under resonance_scroll's
		/// Viewport, beside its Content rather than inside it.
		/// </summary>
		[HideInInspector] public Image resonance_effect_level;
		[HideInInspector] public Image point_img;
		[HideInInspector] public Text reward_num_txt;
		[HideInInspector] public Text suit_name_txt;
		[HideInInspector] public Text active_txt;
		[HideInInspector] public GameObject magic_weapon_scroll;
		[HideInInspector] public GameObject viewport;
		/// <summary>
		/// viewport and content belong to magic_weapon_scroll.
		/// </summary>
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject resonance_scroll;
		/// <summary>
		/// These two belong to resonance_scroll; ViewportContent is that scroll's Content, not
		/// anything under magic_weapon_scroll.
		/// </summary>
		[HideInInspector] public GameObject resonance_scrollViewport;
		[HideInInspector] public GameObject ViewportContent;
		public  MagicWeaponSuitGroupItemComponent(Transform transform):base(transform)
		{
			reward = mTransform.Find("top_group/reward").GetComponent<S3Button>();
			reward_icon_img = mTransform.Find("top_group/reward/reward_icon_img").GetComponent<Image>();
			reward_hd_img = mTransform.Find("top_group/reward/reward_hd_img").GetComponent<Image>();
			// active_group is fetched as an Image, so that node needs an Image component as well
			// as its two children.
			active_group = mTransform.Find("active_group").GetComponent<Image>();
			active_high_img = mTransform.Find("active_group/active_high_img").GetComponent<Image>();
			resonance_effect_level = mTransform.Find("resonance_scroll/Viewport/resonance_effect_level").GetComponent<Image>();
			point_img = mTransform.Find("resonance_scroll/Viewport/resonance_effect_level/point_img").GetComponent<Image>();
			reward_num_txt = mTransform.Find("top_group/reward/reward_num_txt").GetComponent<Text>();
			suit_name_txt = mTransform.Find("top_group/suit_name_txt").GetComponent<Text>();
			active_txt = mTransform.Find("active_group/active_txt").GetComponent<Text>();
			magic_weapon_scroll = mTransform.Find("magic_weapon_scroll").gameObject;
			viewport = mTransform.Find("magic_weapon_scroll/Viewport").gameObject;
			content = mTransform.Find("magic_weapon_scroll/Viewport/Content").gameObject;
			resonance_scroll = mTransform.Find("resonance_scroll").gameObject;
			resonance_scrollViewport = mTransform.Find("resonance_scroll/Viewport").gameObject;
			ViewportContent = mTransform.Find("resonance_scroll/Viewport/Content").gameObject;
		}
	}
}
