/*
 * Holds the widgets of the permanent-card purchase popup, looked up once by fixed paths when
 * constructed. Most sit under ContentPanel. The reward cell's parts sit under
 * ContentPanel/content/BagPropItem, which FastkillPrivelegePopWindow uses as the template for
 * extra reward cells. The window fills the children of Txtcontent with description lines and
 * toggles the Text3 and Text4 labels. It also registers ContentPanel as its pop area. A missing
 * path makes Find return null, so the chained lookup throws at construction.
 */
using UnityEngine.UI;
using UnityEngine;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play {
    public class FastkillPrivelegePopComponent: ComponentBase {
		[HideInInspector]
		public S3Button				mask;
		[HideInInspector]
		public S3Button				refreshIcon;
		/// <summary>
		/// Its Image receives the one-off currency icon, and the num child shows the amount.
		/// </summary>
		[HideInInspector]
		public S3Button				currencyIcon;
		[HideInInspector]
		public S3Button				costBtn;
		[HideInInspector]
		public S3Button				closeBtn;
		[HideInInspector]
		public Image				hD;
		[HideInInspector]
		public Image				questionIcon;
		[HideInInspector]
		public Image				icon;
		[HideInInspector]
		public Image				hasGetMask;
		[HideInInspector]
		public Image				hasGetIcon;
		/// <summary>
		/// ContentPanel's Image; the window registers this object's RectTransform as its pop area.
		/// </summary>
		[HideInInspector]
		public Image				contentPanel;
		[HideInInspector]
		public Text					num;
		[HideInInspector]
		public Text					numTxt;
		[HideInInspector]
		public Text					titleTxt;
		[HideInInspector]
		public Text					quaTxt;
		[HideInInspector]
		public Text					qua1Txt;
		[HideInInspector]
		public Text					costBtnTxt;
		[HideInInspector]
		public Text					ContentPanelText4T;
		/// <summary>
		/// Label for the one-off reward. The window hides it when the data has no currency prize.
		/// </summary>
		[HideInInspector]
		public Text					ContentPanelText3T;
		/// <summary>
		/// Parent of the reward cells. Its existing children are wrapped as cells, and clones of
		/// BagPropItem are added here.
		/// </summary>
		[HideInInspector]
		public GameObject			content;
		[HideInInspector]
		public GameObject			effectParent;
		[HideInInspector]
		public GameObject			infoGroup;
		/// <summary>
		/// Each child of this object is expected to carry a Text that receives one description
		/// line.
		/// </summary>
		[HideInInspector]
		public GameObject			txtcontent;
		[HideInInspector]
		public GameObject			dian;
		

		/// <summary>
		/// Every path below is resolved only here, so renaming a node in the prefab breaks
		/// construction rather than a later use.
		/// </summary>
		public FastkillPrivelegePopComponent(Transform transform): base(transform) {
			 mask = mTransform.Find("Mask").GetComponent<S3Button>();
			 refreshIcon = mTransform.Find("ContentPanel/content/BagPropItem/RefreshIcon").GetComponent<S3Button>();
			 currencyIcon = mTransform.Find("ContentPanel/Text3/currencyIcon").GetComponent<S3Button>();
			 costBtn = mTransform.Find("ContentPanel/CostBtn").GetComponent<S3Button>();
			 closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
			 hD = mTransform.Find("ContentPanel/content/BagPropItem/HD").GetComponent<Image>();
			 questionIcon = mTransform.Find("ContentPanel/content/BagPropItem/QuestionIcon").GetComponent<Image>();
			 icon = mTransform.Find("ContentPanel/content/BagPropItem/InfoGroup/Icon").GetComponent<Image>();
			 hasGetMask = mTransform.Find("ContentPanel/content/BagPropItem/HasGetMask").GetComponent<Image>();
			 hasGetIcon = mTransform.Find("ContentPanel/content/BagPropItem/HasGetIcon").GetComponent<Image>();
			 contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			 num = mTransform.Find("ContentPanel/Text3/currencyIcon/num").GetComponent<Text>();
			 numTxt = mTransform.Find("ContentPanel/content/BagPropItem/InfoGroup/NumTxt").GetComponent<Text>();
			 titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
			 quaTxt = mTransform.Find("ContentPanel/content/BagPropItem/QuaTxt").GetComponent<Text>();
			 qua1Txt = mTransform.Find("ContentPanel/content/BagPropItem/Qua1Txt").GetComponent<Text>();
			 costBtnTxt = mTransform.Find("ContentPanel/CostBtn/CostBtnTxt").GetComponent<Text>();
			 ContentPanelText4T = mTransform.Find("ContentPanel/Text4").GetComponent<Text>();
			 ContentPanelText3T = mTransform.Find("ContentPanel/Text3").GetComponent<Text>();
			 content = mTransform.Find("ContentPanel/content").gameObject;
			 effectParent = mTransform.Find("ContentPanel/content/BagPropItem/effectParent").gameObject;
			 infoGroup = mTransform.Find("ContentPanel/content/BagPropItem/InfoGroup").gameObject;
			 txtcontent = mTransform.Find("ContentPanel/Txtcontent").gameObject;
			 dian = mTransform.Find("ContentPanel/dian").gameObject;
			
		}
    }
}
