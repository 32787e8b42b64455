/*
 * Caches the controls of a conversion popup by fixed paths under mTransform. These are a mask and
 * close button, an item button with icon and count, a description, the cost scroll view, and the
 * transform and select-all buttons with their labels. Each lookup runs once in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponTransformPopComponent:ComponentBase
	{
		/// <summary>
		/// The backdrop Mask is itself an S3Button and sits outside Container.
		/// </summary>
		[HideInInspector] public S3Button mask;
		[HideInInspector] public S3Button close_btn;
		[HideInInspector] public S3Button item;
		[HideInInspector] public S3Button transform_btn;
		[HideInInspector] public S3Button select_all_btn;
		[HideInInspector] public Image container;
		[HideInInspector] public Image item_icon_img;
		/// <summary>
		/// cost_scroll is held as its Image; its Viewport and Content are fetched separately as
		/// GameObjects at the end.
		/// </summary>
		[HideInInspector] public Image cost_scroll;
		[HideInInspector] public Text title_txt;
		[HideInInspector] public Text item_num_txt;
		[HideInInspector] public Text des_txt;
		/// <summary>
		/// The label fields sit under their buttons, so renaming a button node breaks two paths.
		/// </summary>
		[HideInInspector] public Text transform_btn_txt;
		[HideInInspector] public Text select_all_btn_txt;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		public  MagicWeaponTransformPopComponent(Transform transform):base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			close_btn = mTransform.Find("Container/close_btn").GetComponent<S3Button>();
			item = mTransform.Find("Container/item").GetComponent<S3Button>();
			transform_btn = mTransform.Find("Container/transform_btn").GetComponent<S3Button>();
			select_all_btn = mTransform.Find("Container/select_all_btn").GetComponent<S3Button>();
			container = mTransform.Find("Container").GetComponent<Image>();
			item_icon_img = mTransform.Find("Container/item/item_icon_img").GetComponent<Image>();
			cost_scroll = mTransform.Find("Container/cost_scroll").GetComponent<Image>();
			title_txt = mTransform.Find("Container/title_txt").GetComponent<Text>();
			item_num_txt = mTransform.Find("Container/item/item_num_txt").GetComponent<Text>();
			des_txt = mTransform.Find("Container/des_txt").GetComponent<Text>();
			transform_btn_txt = mTransform.Find("Container/transform_btn/transform_btn_txt").GetComponent<Text>();
			select_all_btn_txt = mTransform.Find("Container/select_all_btn/select_all_btn_txt").GetComponent<Text>();
			viewport = mTransform.Find("Container/cost_scroll/Viewport").gameObject;
			content = mTransform.Find("Container/cost_scroll/Viewport/Content").gameObject;
		}
	}
}
