/*
 * Binds the nodes of an effect tip prefab to public fields: the level text and its shadow, the
 * description text, the side images and several container objects. The constructor looks each one
 * up once by a fixed path under the root transform.
 */
using HotUpdate.UIExtern;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Timeline;

namespace HotUpdate.Play
{
	public class CommonEffectTipComponent : ComponentBase
	{ 
		[HideInInspector] public Image image;
		[HideInInspector] public Image leftImg;
		[HideInInspector] public Image rightImg;
		[HideInInspector] public Image desGrp;
		[HideInInspector] public Image LvBgGrpImageI1;
		[HideInInspector] public Image LvBgGrpImageI2;
		[HideInInspector] public Image LvBgGrpImageI3;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text lvTxtShadow;
		[HideInInspector] public Text lvTxt;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject lvBgGrp;
		[HideInInspector] public GameObject unfoldEffect;
		[HideInInspector] public GameObject lvGrp;
		[HideInInspector] public GameObject effectContainer;

		public CommonEffectTipComponent(Transform transform):base(transform)
		{
			// image and the three LvBgGrpImage fields all resolve the same path, so all four hold
			// the same Image component. A change made through any one of them shows through the
			// others.
			image = mTransform.Find("Container/LvBgGrp/Image").GetComponent<Image>();
			leftImg = mTransform.Find("Container/UnfoldEffect/LeftImg").GetComponent<Image>();
			rightImg = mTransform.Find("Container/UnfoldEffect/RightImg").GetComponent<Image>();
			desGrp = mTransform.Find("Container/DesGrp").GetComponent<Image>();
			LvBgGrpImageI1 = mTransform.Find("Container/LvBgGrp/Image").GetComponent<Image>();
			LvBgGrpImageI2 = mTransform.Find("Container/LvBgGrp/Image").GetComponent<Image>();
			LvBgGrpImageI3 = mTransform.Find("Container/LvBgGrp/Image").GetComponent<Image>();
			desTxt = mTransform.Find("Container/DesGrp/DesTxt").GetComponent<Text>();
			lvTxtShadow = mTransform.Find("Container/LvGrp/LvTxtShadow").GetComponent<Text>();
			lvTxt = mTransform.Find("Container/LvGrp/LvTxt").GetComponent<Text>();
			// The last five fields hold GameObjects, so callers get the nodes themselves, for
			// example to activate or deactivate them.
			container = mTransform.Find("Container").gameObject;
			lvBgGrp = mTransform.Find("Container/LvBgGrp").gameObject;
			unfoldEffect = mTransform.Find("Container/UnfoldEffect").gameObject;
			lvGrp = mTransform.Find("Container/LvGrp").gameObject;
			effectContainer = mTransform.Find("Container/EffectContainer").gameObject;
		}
	}
}
