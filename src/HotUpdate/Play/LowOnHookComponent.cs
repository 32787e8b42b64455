/*
 * Caches the widgets of the low-power idle screen so the window can drive them without looking
 * them up again. The constructor resolves each one once, by path from the root transform it is
 * given, and nearly all of them sit under the mask_img child. LowOnHookWindow builds this in
 * OnInited and then reads these fields for the clock, battery, progress bar, unlock slider, model
 * slot and reward list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class LowOnHookComponent : ComponentBase
	{
		/// <summary>
		/// HideInInspector keeps these public fields out of the Unity Inspector, because they are
		/// filled from code and not through serialized references.
		/// </summary>
		[HideInInspector]public Image mask_img;
		[HideInInspector]public Image lock_slider;
		[HideInInspector]public Image schedule2_img;
		[HideInInspector]public Image schedule1_img;
		[HideInInspector]public Image lock1_img;
		[HideInInspector]public Image lock2_img;
		[HideInInspector]public Image battery_img;
		[HideInInspector]public Image low_battery_img;
		[HideInInspector]public Image icon_group;
		[HideInInspector]public Text time_txt;
		[HideInInspector]public Text date_txt;
		[HideInInspector]public Text bar_txt;
		[HideInInspector]public Text total_time_txt;
		[HideInInspector]public Text lock1_txt;
		[HideInInspector]public Text lock2_txt;
		[HideInInspector]public Text battery_txt;
		[HideInInspector]public Text desc_txt;
		[HideInInspector]public GameObject bar_group;
		[HideInInspector]public GameObject model_parent;
		[HideInInspector]public GameObject info_scroll;
		/// <summary>
		/// Each Find path must match the prefab hierarchy. Transform.Find returns null for a
		/// missing path, and calling GetComponent or gameObject on that null throws, so renaming or
		/// moving a node in the prefab breaks construction.
		/// </summary>
		public LowOnHookComponent(Transform transform) : base(transform)
		{
			mask_img = mTransform.Find("mask_img").GetComponent<Image>();
			// lock_slider is taken as its Image here, and the window fetches the Slider on the
			// same node separately.
			lock_slider = mTransform.Find("mask_img/lock_slider").GetComponent<Image>();
			schedule2_img = mTransform.Find("mask_img/bar_group/schedule2_img").GetComponent<Image>();
			schedule1_img = mTransform.Find("mask_img/bar_group/schedule1_img").GetComponent<Image>();
			lock1_img = mTransform.Find("mask_img/lock_slider/HandleSlideArea/Handle/lock1_img").GetComponent<Image>();
			lock2_img = mTransform.Find("mask_img/lock_slider/HandleSlideArea/Handle/lock2_img").GetComponent<Image>();
			battery_img = mTransform.Find("mask_img/battery_group/battery_img").GetComponent<Image>();
			low_battery_img = mTransform.Find("mask_img/battery_group/low_battery_img").GetComponent<Image>();
			icon_group = mTransform.Find("mask_img/goddess_bless_group/icon_group").GetComponent<Image>();
			time_txt = mTransform.Find("mask_img/time_group/time_txt").GetComponent<Text>();
			date_txt = mTransform.Find("mask_img/time_group/date_txt").GetComponent<Text>();
			bar_txt = mTransform.Find("mask_img/bar_group/bar_txt").GetComponent<Text>();
			total_time_txt = mTransform.Find("mask_img/info_group/total_time_txt").GetComponent<Text>();
			lock1_txt = mTransform.Find("mask_img/lock_slider/lock1_txt").GetComponent<Text>();
			lock2_txt = mTransform.Find("mask_img/lock_slider/lock2_txt").GetComponent<Text>();
			battery_txt = mTransform.Find("mask_img/battery_group/battery_txt").GetComponent<Text>();
			desc_txt = mTransform.Find("mask_img/bar_group/desc_txt").GetComponent<Text>();
			// These three are kept as GameObjects because the window only toggles them, parents
			// the model under one, or fetches another component from one.
			bar_group = mTransform.Find("mask_img/bar_group").gameObject;
			model_parent = mTransform.Find("mask_img/model_parent").gameObject;
			info_scroll = mTransform.Find("mask_img/info_group/info_scroll").gameObject;
		}
	}
}
