/*
 * Finds the widgets of a gift panel under the given Transform by fixed child paths and keeps them
 * in public fields for other code to fill and wire up. All lookups happen once, in the
 * constructor, relative to mTransform from ComponentBase, so the prefab hierarchy must match these
 * paths exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play{

	public class FreeGiftComponent: ComponentBase {

        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; they are set only
        /// by the constructor below, not by serialized scene data.
        /// </summary>
        [HideInInspector] public S3Button bottomBtn;
        [HideInInspector] public S3Button adBtn;
        [HideInInspector] public Image image;
        [HideInInspector] public Image prizeTime;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image scrollView;
        [HideInInspector] public Image specialAd;
        [HideInInspector] public Image finish;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image hD;
        [HideInInspector] public Text prizeTimeTxt;
        [HideInInspector] public Text numTxt;
        [HideInInspector] public Text prizeTxt;
        [HideInInspector] public Text bottomTxt;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text title;
        [HideInInspector] public Text removeAdTxt;
        [HideInInspector] public GameObject mainArea;

        public FreeGiftComponent(Transform transform): base(transform){

			// Transform.Find returns null when a path does not match, and the chained GetComponent
			// call then throws, so renaming or moving a child in the prefab breaks construction;
			// if the child exists but lacks the component, GetComponent returns null instead.
			bottomBtn  = mTransform.Find("MainArea/BottomBtn").GetComponent<S3Button>();
			adBtn  = mTransform.Find("MainArea/AdBtn").GetComponent<S3Button>();
			image  = mTransform.Find("MainArea/Image").GetComponent<Image>();
			prizeTime  = mTransform.Find("MainArea/BottomBtn/PrizeTime").GetComponent<Image>();
			mask  = mTransform.Find("MainArea/BottomBtn/mask").GetComponent<Image>();
			scrollView  = mTransform.Find("MainArea/ScrollView").GetComponent<Image>();
			specialAd  = mTransform.Find("MainArea/BottomBtn/SpecialAd").GetComponent<Image>();
			finish  = mTransform.Find("MainArea/BottomBtn/Finish").GetComponent<Image>();
			icon  = mTransform.Find("MainArea/BottomBtn/Icon").GetComponent<Image>();
			hD  = mTransform.Find("MainArea/BottomBtn/HD").GetComponent<Image>();
			prizeTimeTxt  = mTransform.Find("MainArea/BottomBtn/PrizeTime/PrizeTimeTxt").GetComponent<Text>();
			numTxt  = mTransform.Find("MainArea/BottomBtn/NumTxt").GetComponent<Text>();
			prizeTxt  = mTransform.Find("MainArea/BottomBtn/PrizeTxt").GetComponent<Text>();
			bottomTxt  = mTransform.Find("MainArea/BottomTxt").GetComponent<Text>();
			titleTxt  = mTransform.Find("MainArea/titleTxt").GetComponent<Text>();
			timeTxt  = mTransform.Find("MainArea/TimeBg/TimeTxt").GetComponent<Text>();
			title  = mTransform.Find("MainArea/Image/title").GetComponent<Text>();
			removeAdTxt  = mTransform.Find("MainArea/AdBtn/Image/RemoveAdTxt").GetComponent<Text>();
			// MainArea is kept as a GameObject rather than a component, so it only requires the
			// child to exist.
			mainArea = mTransform.Find("MainArea").gameObject;
		}
    }
}
