/*
 * Binds one HuiLu list cell's controls by path under the cell's transform. These are the clickable
 * Info frame with its icon, level and stack count, and the select overlay whose check mark and
 * selectTxt show the chosen amount. HuiLuItem fills these and toggles them.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play {
	public class HuiLuItemComponent : ComponentBase {
		[HideInInspector]
		public S3Button info;
		[HideInInspector]
		public Image icon;
		[HideInInspector]
		public Image select;
		[HideInInspector]
		public Image gou;
		[HideInInspector]
		public Text level;
		[HideInInspector]
		public Text num;
		[HideInInspector]
		public Text selectTxt;

		public HuiLuItemComponent(Transform transform) : base(transform) {
			info = mTransform.Find("Info").GetComponent<S3Button>();
			icon = mTransform.Find("Info/Icon").GetComponent<Image>();
			select = mTransform.Find("Info/select").GetComponent<Image>();
			gou = mTransform.Find("Info/select/gou").GetComponent<Image>();
			level = mTransform.Find("Info/level").GetComponent<Text>();
			num = mTransform.Find("Info/Num").GetComponent<Text>();
			selectTxt = mTransform.Find("Info/select/selectTxt").GetComponent<Text>();
		}
	}
}
