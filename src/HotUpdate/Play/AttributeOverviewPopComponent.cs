/*
 * Binds the attribute overview pop-up's mask and close buttons, background image, title text and
 * two container objects to public fields. Each is looked up once by a fixed path under the root
 * transform.
 */
using HotUpdate.UIExtern;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Timeline;

namespace HotUpdate.Play
{
	public class AttributeOverviewPopComponent : ComponentBase
	{ 
		[HideInInspector] public S3Button mask;
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public Image di;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public GameObject mainArea;
		[HideInInspector] public GameObject desList;

		public AttributeOverviewPopComponent(Transform transform):base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
			di = mTransform.Find("MainArea/Di").GetComponent<Image>();
			title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();
			// These two are stored as GameObjects rather than components, so callers get the nodes
			// themselves.
			mainArea = mTransform.Find("MainArea").gameObject;
			desList = mTransform.Find("MainArea/Container/DesList").gameObject;
		}
	}
}
