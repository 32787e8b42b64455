// Auto generated code, please don't change!
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
using HotUpdate.UI;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds the popup's widgets by hierarchy path once, at construction; the public fields are
	/// filled in code rather than assigned in the editor, which is why each is hidden from the
	/// Inspector.
	/// </summary>
	public class LuckDrawChooseComponent : ComponentBase
	{
        [HideInInspector]
		public  S3Button mask_btn;
        [HideInInspector]
		public  S3Button close;
        [HideInInspector]
		public  Image popArea;
        [HideInInspector]
		public  Image line;
        [HideInInspector]
		public  Image viewport;
        [HideInInspector]
		public  Image okBtn;
        [HideInInspector]
		public  Text title_txt;
        [HideInInspector]
		public  Text btn_Text;
        [HideInInspector]
		public  GameObject rankingView;
        [HideInInspector]
		public  GameObject content;

		/// <summary>
		/// Every path is looked up under mTransform, so the prefab must contain each one exactly; a
		/// missing node makes Find return null and the chained call throw.
		/// </summary>
		public LuckDrawChooseComponent(Transform transform) :base(transform)
		{
			// mask_btn sits at the root, outside PopArea, unlike close and every other widget
			// here.
			mask_btn = mTransform.Find("mask_btn").GetComponent<S3Button>();
			close = mTransform.Find("PopArea/close").GetComponent<S3Button>();
			popArea = mTransform.Find("PopArea").GetComponent<Image>();
			line = mTransform.Find("PopArea/title_txt/line").GetComponent<Image>();
			viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<Image>();
			okBtn = mTransform.Find("PopArea/OkBtn").GetComponent<Image>();
			title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
			btn_Text = mTransform.Find("PopArea/OkBtn/Btn_Text").GetComponent<Text>();
			// rankingView and content are bound as GameObjects, while the Viewport between them is
			// bound as an Image.
			rankingView = mTransform.Find("PopArea/RankingView").gameObject;
			content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
		}
	}
}
