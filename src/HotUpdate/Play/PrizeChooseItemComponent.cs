// Auto generated code, please don't change!
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
using HotUpdate.UI;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds one selectable prize entry's parts by path once at construction; every widget lives
	/// under the FreeItem child, and lookBtn is the only button among them.
	/// </summary>
	public class PrizeChooseItemComponent : ComponentBase
	{
        [HideInInspector]
		public  S3Button lookBtn;
        [HideInInspector]
		public  Image bg;
        [HideInInspector]
		public  Image iconBg;
        [HideInInspector]
		public  Image mesh;
        [HideInInspector]
		public  Image suo;
        [HideInInspector]
		public  Image seled;
        [HideInInspector]
		public  Image gou;
        [HideInInspector]
		public  Text numTxt;
        [HideInInspector]
		public  Text quaTxt;
        [HideInInspector]
		public  Text quaNum;
        [HideInInspector]
		public  GameObject freeItem;

		/// <summary>
		/// Paths are relative to this entry's own transform, so each instance binds its own
		/// widgets; a missing node makes Find return null and the chained call throw.
		/// </summary>
		public PrizeChooseItemComponent(Transform transform) :base(transform)
		{
			lookBtn = mTransform.Find("FreeItem/lookBtn").GetComponent<S3Button>();
			bg = mTransform.Find("FreeItem/Bg").GetComponent<Image>();
			iconBg = mTransform.Find("FreeItem/IconBg").GetComponent<Image>();
			mesh = mTransform.Find("FreeItem/mesh").GetComponent<Image>();
			suo = mTransform.Find("FreeItem/suo").GetComponent<Image>();
			seled = mTransform.Find("FreeItem/Seled").GetComponent<Image>();
			gou = mTransform.Find("FreeItem/gou").GetComponent<Image>();
			numTxt = mTransform.Find("FreeItem/NumTxt").GetComponent<Text>();
			quaTxt = mTransform.Find("FreeItem/QuaTxt").GetComponent<Text>();
			quaNum = mTransform.Find("FreeItem/QuaNum").GetComponent<Text>();
			// freeItem is the parent of every other node bound here, so deactivating it hides them
			// all.
			freeItem = mTransform.Find("FreeItem").gameObject;
		}
	}
}
