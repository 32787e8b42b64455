/*
 * Looks up one group row's go button, title text and scroll area under the given Transform by
 * fixed child paths, once, in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play{

	public class FreeGiftGroupComponent: ComponentBase {

        [HideInInspector] public S3Button goBtn;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public GameObject scrollView;

        public FreeGiftGroupComponent(Transform transform): base(transform){

			goBtn  = mTransform.Find("GoBtn").GetComponent<S3Button>();
			titleTxt  = mTransform.Find("TitleTxt").GetComponent<Text>();
			scrollView = mTransform.Find("ScrollView").gameObject;
		}
    }
}
