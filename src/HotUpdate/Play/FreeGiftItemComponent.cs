/*
 * Finds the widgets of one gift entry under the given Transform by fixed child paths and keeps
 * them in public fields, all set once in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play{

	public class FreeGiftItemComponent: ComponentBase {

        [HideInInspector] public Image icon;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image adIma;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image prizeTime;
        [HideInInspector] public Image finish;
        [HideInInspector] public Text nameTxt;
        [HideInInspector] public Text numTxt;
        [HideInInspector] public Text prizeTxt;
        [HideInInspector] public Text prizeTimeTxt;

        public FreeGiftItemComponent(Transform transform): base(transform){

			// Paths are relative to the entry's own root and case-sensitive, so the lowercase
			// "mask" and "finish" children must match exactly or the lookup throws.
			icon  = mTransform.Find("Icon").GetComponent<Image>();
			hD  = mTransform.Find("HD").GetComponent<Image>();
			adIma  = mTransform.Find("AdIma").GetComponent<Image>();
			mask  = mTransform.Find("mask").GetComponent<Image>();
			prizeTime  = mTransform.Find("PrizeTime").GetComponent<Image>();
			finish  = mTransform.Find("finish").GetComponent<Image>();
			nameTxt  = mTransform.Find("NameTxt").GetComponent<Text>();
			numTxt  = mTransform.Find("NumTxt").GetComponent<Text>();
			prizeTxt  = mTransform.Find("PrizeTxt").GetComponent<Text>();
			prizeTimeTxt  = mTransform.Find("PrizeTimeTxt").GetComponent<Text>();
		}
    }
}
