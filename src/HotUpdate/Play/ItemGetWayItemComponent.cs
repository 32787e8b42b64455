/*
 * Binds one entry row. The Button child is the clickable S3Button, and its icon, goto image and
 * name text are found beneath it, so clicking anywhere on the row hits that button.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class ItemGetWayItemComponent : ComponentBase
	{

		public ItemGetWayItemComponent(Transform transform) : base(transform)
		{
			button = mTransform.Find("Button").GetComponent<S3Button>();
			itemWaysIcon = mTransform.Find("Button/ItemWaysIcon").GetComponent<Image>();
			goto_Btn = mTransform.Find("Button/Goto_Btn").GetComponent<Image>();
			waysNameTxt = mTransform.Find("Button/WaysNameTxt").GetComponent<Text>();
		}

		[HideInInspector] public S3Button button;
		[HideInInspector] public Image itemWaysIcon;
		[HideInInspector] public Image goto_Btn;
		[HideInInspector] public Text waysNameTxt;

	}
}
