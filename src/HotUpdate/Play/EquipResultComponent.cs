/*
 * Resolves the children of an equipment result popup by fixed paths under the root transform into
 * public fields read by EquipResultWindow. Each lookup runs once in the constructor; a missing
 * path makes Find return null and the next call throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class EquipResultComponent: ComponentBase
	{
		//button
		[UnityEngine.HideInInspector]
		public S3Button mask;
		[UnityEngine.HideInInspector]
		public S3Button viewport;

		//image
		[UnityEngine.HideInInspector]
		public Image bg;
		[UnityEngine.HideInInspector]
		public Image dI;
		[UnityEngine.HideInInspector]
		public Image listDi;
	
		//text
		[UnityEngine.HideInInspector]
		public Text title_Txt;
		[UnityEngine.HideInInspector]
		public Text txt;
		
		//gameObject
		[UnityEngine.HideInInspector]
		public GameObject effectPoint;
		[UnityEngine.HideInInspector]
		public GameObject equipPack;
		[UnityEngine.HideInInspector]
		public GameObject content;
		
		public EquipResultComponent(Transform transform) : base (transform){
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			// Viewport, inside ListDi/EquipPack, carries an S3Button just as Mask does, so the
			// window can treat clicks on the list area and on the mask alike; content is found
			// under this viewport.
			viewport = mTransform.Find("ListDi/EquipPack/Viewport").GetComponent<S3Button>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			dI = mTransform.Find("Bg/DI").GetComponent<Image>();
			listDi = mTransform.Find("ListDi").GetComponent<Image>();
			title_Txt = mTransform.Find("Title_Txt").GetComponent<Text>();
			txt = mTransform.Find("txt").GetComponent<Text>();
			effectPoint = mTransform.Find("EffectPoint").gameObject;
			equipPack = mTransform.Find("ListDi/EquipPack").gameObject;
			content = mTransform.Find("ListDi/EquipPack/Viewport/Content").gameObject;
		}
	}
}
