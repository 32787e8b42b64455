/*
 * Holds the widgets of one exchange-shop cell, each found once in the constructor by a fixed path
 * under the "Trans" child. ExchangeShopItem fills these references from data and toggles them. If
 * a path is missing, Find returns null and the chained GetComponent call throws during
 * construction.
 */
using AOT;
using DG.Tweening;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class ExchangeShopItemComponent: ComponentBase {
		[HideInInspector]
		public S3Button				itemIcon;
		[HideInInspector]
		public Image				bg;
		[HideInInspector]
		public Image				mask;
		[HideInInspector]
		public Image				hD;
		[HideInInspector]
		public Image				costIcon;
		[HideInInspector]
		public Text					name;
		[HideInInspector]
		public Text					overTxt;
		[HideInInspector]
		public Text					costNum;
		[HideInInspector]
		public Text					limitTxt;
		[HideInInspector]
		public Text					itemNum;
		/// <summary>
		/// The "Trans" container that every other widget sits under. DoOverturn rotates it, so the
		/// whole card turns together.
		/// </summary>
		[HideInInspector]
		public GameObject			trans;
		

		public ExchangeShopItemComponent(Transform transform): base(transform) {
			 itemIcon = mTransform.Find("Trans/ItemIcon").GetComponent<S3Button>();
			 bg = mTransform.Find("Trans/Bg").GetComponent<Image>();
			 mask = mTransform.Find("Trans/Mask").GetComponent<Image>();
			 hD = mTransform.Find("Trans/HD").GetComponent<Image>();
			 costIcon = mTransform.Find("Trans/CostIcon").GetComponent<Image>();
			 name = mTransform.Find("Trans/Name").GetComponent<Text>();
			 overTxt = mTransform.Find("Trans/OverTxt").GetComponent<Text>();
			 costNum = mTransform.Find("Trans/CostNum").GetComponent<Text>();
			 limitTxt = mTransform.Find("Trans/LimitTxt").GetComponent<Text>();
			 itemNum = mTransform.Find("Trans/ItemNum").GetComponent<Text>();
			 trans = mTransform.Find("Trans").gameObject;
			
		}
    }
}
