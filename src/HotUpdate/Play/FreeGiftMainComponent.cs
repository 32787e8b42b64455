/*
 * Finds the widgets of the main free-gift window under the given Transform by fixed child paths: a
 * root-level mask button, a tab bar with two toggles and a slider, and the main area. Every field
 * is set once, in the constructor, and a path missing from the prefab makes that line throw.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play{

	public class FreeGiftMainComponent: ComponentBase {

        [HideInInspector] public S3Button blackMask;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image lock_Ima;
        [HideInInspector] public Image bg_Di_Ima;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image slider_Ima;
        [HideInInspector] public Image image;
        [HideInInspector] public Image MainAreaImageI;
        [HideInInspector] public Image Toggle2Lock_ImaI;
        [HideInInspector] public Image Toggle2HDI;
        [HideInInspector] public Text txt;
        [HideInInspector] public Text Toggle2TxtT;
        [HideInInspector] public GameObject root;
        [HideInInspector] public GameObject slider;
        [HideInInspector] public GameObject toggle1;
        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject toggle2;
        [HideInInspector] public GameObject tab;
        [HideInInspector] public ToggleGroupEX labelBtn_ToggleGroup;

        public FreeGiftMainComponent(Transform transform): base(transform){

			blackMask  = mTransform.Find("BlackMask").GetComponent<S3Button>();
			// hD, lock_Ima and txt belong to Toggle1; the matching Toggle2 widgets use the
			// Toggle2-prefixed fields below.
			hD  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
			lock_Ima  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle1/Lock_Ima").GetComponent<Image>();
			bg_Di_Ima  = mTransform.Find("MainArea/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
			bg_Ima  = mTransform.Find("MainArea/Tab/Bg_Ima").GetComponent<Image>();
			slider_Ima  = mTransform.Find("MainArea/Tab/Slider/Slider_Ima").GetComponent<Image>();
			image  = mTransform.Find("MainArea/Image").GetComponent<Image>();
			// Same path as image, so both fields hold the same Image component.
			MainAreaImageI  = mTransform.Find("MainArea/Image").GetComponent<Image>();
			Toggle2Lock_ImaI  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle2/Lock_Ima").GetComponent<Image>();
			Toggle2HDI  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
			txt  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
			Toggle2TxtT  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
			root = mTransform.Find("MainArea/Root").gameObject;
			slider = mTransform.Find("MainArea/Tab/Slider").gameObject;
			toggle1 = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
			mainArea = mTransform.Find("MainArea").gameObject;
			toggle2 = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
			tab = mTransform.Find("MainArea/Tab").gameObject;
			// GetComponent<ToggleGroupEX> finds only that type or a subclass of it on the object;
			// otherwise the field is null.
			labelBtn_ToggleGroup  = mTransform.Find("MainArea/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
		}
    }
}
