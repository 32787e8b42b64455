/*
 * Binds the guild member info popup's action buttons, member header images and info texts to
 * public fields by resolving fixed child paths under the inherited mTransform in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    		public class GuildMemberInfoPopComponent : ComponentBase
		{
			/// <summary>
			/// mark is the only button found directly under the root. The other five are under
			/// ContentPanel.
			/// </summary>
			[HideInInspector] public S3Button mark;
			[HideInInspector] public S3Button impeachBtn;
			[HideInInspector] public S3Button closeBtn;
			[HideInInspector] public S3Button transferDeputyBtn;
			[HideInInspector] public S3Button transferBtn;
			[HideInInspector] public S3Button kickBtn;
			/// <summary>
			/// headBg, headPhoto, kuang, presidentIma and titleIcon form a nested chain under
			/// MemberInfo/HeadBg. Here headBg is bound as an Image, whereas
			/// GuildMemberItemComponent binds its HeadBg as an S3Button.
			/// </summary>
			[HideInInspector] public Image info;
			[HideInInspector] public Image titleIcon;
			[HideInInspector] public Image presidentIma;
			[HideInInspector] public Image kuang;
			[HideInInspector] public Image headPhoto;
			[HideInInspector] public Image headBg;
			[HideInInspector] public Image contentPanel;
			[HideInInspector] public Image line;
			[HideInInspector] public Text kicTxt;
			[HideInInspector] public Text impeachTxt;
			[HideInInspector] public Text transferDeputyTxt;
			/// <summary>
			/// donateCount and signCount are children of the DonateTxt and SignTxt objects held in
			/// donateTxt and signTxt. Deactivating a label's GameObject therefore also hides its
			/// count.
			/// </summary>
			[HideInInspector] public Text donateCount;
			[HideInInspector] public Text state;
			[HideInInspector] public Text signCount;
			[HideInInspector] public Text signTxt;
			[HideInInspector] public Text level;
			[HideInInspector] public Text name;
			/// <summary>
			/// title_Txt is the text under the header's TitleIcon, while titleTxt is the popup
			/// heading under ContentPanel. The two names differ only by the underscore.
			/// </summary>
			[HideInInspector] public Text title_Txt;
			[HideInInspector] public Text titleTxt;
			[HideInInspector] public Text donateTxt;
			[HideInInspector] public Text transferTxt;
			[HideInInspector] public GameObject memberInfo;
			/// <summary>
			/// Every lookup chains GetComponent or gameObject onto the result of Find. A path
			/// absent from the prefab throws a NullReferenceException and leaves all later fields
			/// unassigned. A child that exists but lacks the requested component leaves only that
			/// field null.
			/// </summary>
			public GuildMemberInfoPopComponent(Transform transform):base(transform)
			{
				mark = mTransform.Find("Mark").GetComponent<S3Button>();
				impeachBtn = mTransform.Find("ContentPanel/ImpeachBtn").GetComponent<S3Button>();
				closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
				transferDeputyBtn = mTransform.Find("ContentPanel/TransferDeputyBtn").GetComponent<S3Button>();
				transferBtn = mTransform.Find("ContentPanel/TransferBtn").GetComponent<S3Button>();
				kickBtn = mTransform.Find("ContentPanel/KickBtn").GetComponent<S3Button>();
				info = mTransform.Find("ContentPanel/Info").GetComponent<Image>();
				titleIcon = mTransform.Find("ContentPanel/MemberInfo/HeadBg/TitleIcon").GetComponent<Image>();
				presidentIma = mTransform.Find("ContentPanel/MemberInfo/HeadBg/HeadPhoto/PresidentIma").GetComponent<Image>();
				kuang = mTransform.Find("ContentPanel/MemberInfo/HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
				headPhoto = mTransform.Find("ContentPanel/MemberInfo/HeadBg/HeadPhoto").GetComponent<Image>();
				headBg = mTransform.Find("ContentPanel/MemberInfo/HeadBg").GetComponent<Image>();
				contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
				line = mTransform.Find("ContentPanel/Line").GetComponent<Image>();
				// Each button's label text is a child of its button, so the label moves and hides
				// with it.
				kicTxt = mTransform.Find("ContentPanel/KickBtn/KicTxt").GetComponent<Text>();
				impeachTxt = mTransform.Find("ContentPanel/ImpeachBtn/ImpeachTxt").GetComponent<Text>();
				transferDeputyTxt = mTransform.Find("ContentPanel/TransferDeputyBtn/TransferDeputyTxt").GetComponent<Text>();
				donateCount = mTransform.Find("ContentPanel/Info/DonateTxt/DonateCount").GetComponent<Text>();
				state = mTransform.Find("ContentPanel/MemberInfo/State").GetComponent<Text>();
				signCount = mTransform.Find("ContentPanel/Info/SignTxt/SignCount").GetComponent<Text>();
				signTxt = mTransform.Find("ContentPanel/Info/SignTxt").GetComponent<Text>();
				level = mTransform.Find("ContentPanel/MemberInfo/Level").GetComponent<Text>();
				name = mTransform.Find("ContentPanel/MemberInfo/Name").GetComponent<Text>();
				title_Txt = mTransform.Find("ContentPanel/MemberInfo/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
				titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
				donateTxt = mTransform.Find("ContentPanel/Info/DonateTxt").GetComponent<Text>();
				transferTxt = mTransform.Find("ContentPanel/TransferBtn/TransferTxt").GetComponent<Text>();
				memberInfo = mTransform.Find("ContentPanel/MemberInfo").gameObject;
			}
		}
}
