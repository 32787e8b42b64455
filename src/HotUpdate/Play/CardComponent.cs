/*
 * Caches references to the widgets of a card screen so other code can read and change them without
 * searching the hierarchy again. The constructor passes the root transform to the base class. It
 * then resolves each child by a fixed slash-separated path under MainArea. It stores either a
 * component (S3Button, Image, Text) or the child's GameObject in a public field. There is no
 * behaviour here, and each field is only valid if its path matches the loaded hierarchy exactly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CardComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; they are filled by
        /// the constructor, not in the editor.
        /// </summary>
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button replaceGroup;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button suitItem4;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button decompose_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button call_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button goBack_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button searchBtn;
        /// <summary>
        /// SuitItem1 to SuitItem4 are sibling entries under SuitGroup, but their fields are
        /// declared out of order, so match them by name, not position.
        /// </summary>
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button suitItem1;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button coinBg;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button help_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button suitItem2;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button suitItem3;
        /// <summary>
        /// suitBg, selected and suit_Txt all belong to SuitItem1; the matching children of
        /// SuitItem2 to SuitItem4 use longer names such as SuitItem2SuitBgI and SuitItem3SelectedI.
        /// </summary>
        [UnityEngine.HideInInspector]public Image suitBg;
        [UnityEngine.HideInInspector]public Image viewport;
        [UnityEngine.HideInInspector]public Image mainTopGroup;
        /// <summary>
        /// Held as an Image, not a Dropdown component, although the node carries the dropdown's
        /// name.
        /// </summary>
        [UnityEngine.HideInInspector]public Image sort_Dropdown;
        [UnityEngine.HideInInspector]public Image selected;
        [UnityEngine.HideInInspector]public Image midMask;
        /// <summary>
        /// rightHD is the node under ReplaceGroup/CardItem, not one of the six top-row cards.
        /// </summary>
        [UnityEngine.HideInInspector]public Image rightHD;
        [UnityEngine.HideInInspector]public Image midCoinBg;
        [UnityEngine.HideInInspector]public Image bg;
        [UnityEngine.HideInInspector]public Image coinIcon_Ima;
        [UnityEngine.HideInInspector]public Image searchIcon;
        [UnityEngine.HideInInspector]public Image SuitItem4SelectedI;
        [UnityEngine.HideInInspector]public Image SuitItem2SuitBgI;
        [UnityEngine.HideInInspector]public Image SuitItem2SelectedI;
        /// <summary>
        /// InfoGroupRightHDI to InfoGroupRightHDI5 map to CardItem1 to CardItem6 in MainTopGroup.
        /// The suffix is one less than the slot and the first has none, so InfoGroupRightHDI3 is
        /// CardItem4.
        /// </summary>
        [UnityEngine.HideInInspector]public Image InfoGroupRightHDI;
        [UnityEngine.HideInInspector]public Image SuitItem3SuitBgI;
        [UnityEngine.HideInInspector]public Image ReplaceGroupImageI;
        [UnityEngine.HideInInspector]public Image SuitItem4SuitBgI;
        [UnityEngine.HideInInspector]public Image SuitItem3SelectedI;
        [UnityEngine.HideInInspector]public Image InfoGroupRightHDI1;
        [UnityEngine.HideInInspector]public Image InfoGroupRightHDI2;
        [UnityEngine.HideInInspector]public Image InfoGroupRightHDI3;
        [UnityEngine.HideInInspector]public Image InfoGroupRightHDI4;
        [UnityEngine.HideInInspector]public Image InfoGroupRightHDI5;
        /// <summary>
        /// suitTxt sits directly under MainTopGroup, while suit_Txt is the label inside
        /// SuitItem1/SuitBg; the two are different nodes.
        /// </summary>
        [UnityEngine.HideInInspector]public Text suitTxt;
        [UnityEngine.HideInInspector]public Text replaceTipTxt;
        [UnityEngine.HideInInspector]public Text coinNum_Txt;
        [UnityEngine.HideInInspector]public Text midCoinNum_Txt;
        [UnityEngine.HideInInspector]public Text suit_Txt;
        [UnityEngine.HideInInspector]public Text group_Txt;
        [UnityEngine.HideInInspector]public Text sort_Txt;
        /// <summary>
        /// Label of Call_Btn; the Decompose_Btn label is Decompose_BtnTxtT.
        /// </summary>
        [UnityEngine.HideInInspector]public Text txt;
        [UnityEngine.HideInInspector]public Text searchTxt;
        /// <summary>
        /// SuitBgSuit_TxtT is the SuitItem2 label, T1 is SuitItem3 and T2 is SuitItem4, so the
        /// suffix is two less than the item number.
        /// </summary>
        [UnityEngine.HideInInspector]public Text SuitBgSuit_TxtT;
        [UnityEngine.HideInInspector]public Text Decompose_BtnTxtT;
        [UnityEngine.HideInInspector]public Text SuitBgSuit_TxtT1;
        [UnityEngine.HideInInspector]public Text SuitBgSuit_TxtT2;
        /// <summary>
        /// Kept as GameObjects rather than components, so these nodes need no particular component.
        /// </summary>
        [UnityEngine.HideInInspector]public GameObject content;
        [UnityEngine.HideInInspector]public GameObject cardList;
        [UnityEngine.HideInInspector]public GameObject suitGroup;
        [UnityEngine.HideInInspector]public GameObject mainArea;

        /// <summary>
        /// mTransform is not declared in this class and must be usable once the base constructor
        /// returns, because every lookup below goes through it.
        /// </summary>
        public CardComponent(Transform transform) : base(transform)
        {
            // Find walks a path relative to mTransform, one child name per segment. If any segment
            // is missing it returns null, and the chained GetComponent throws, which aborts the
            // whole constructor. If the node exists but lacks the component, GetComponent gives
            // null and the error only surfaces when the field is used.
            this.replaceGroup = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/ReplaceGroup").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.suitItem4 = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem4").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.decompose_Btn = mTransform.Find("MainArea/MainPanel/MainBottomGroup/Decompose_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.call_Btn = mTransform.Find("MainArea/MainPanel/MainBottomGroup/Call_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Here BotContainer lives inside MainArea; the decomposition screen looks it up at the
            // root instead.
            this.goBack_Btn = mTransform.Find("MainArea/BotContainer/Bot_Bg/GoBack_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.searchBtn = mTransform.Find("MainArea/SearchBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.suitItem1 = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem1").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.coinBg = mTransform.Find("MainArea/CoinBg").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.suitItem2 = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem2").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.suitItem3 = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem3").GetComponent<HotUpdate.UIExtern.S3Button>();
            // These three lookups go into SuitItem1's SuitBg and Selected children and fill
            // suitBg, selected and suit_Txt.
            this.suitBg = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem1/SuitBg").GetComponent<Image>();
            this.viewport = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/MidMask/CardList/Viewport").GetComponent<Image>();
            this.mainTopGroup = mTransform.Find("MainArea/MainPanel/MainTopGroup").GetComponent<Image>();
            this.sort_Dropdown = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/Sort_Dropdown").GetComponent<Image>();
            this.selected = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem1/Selected").GetComponent<Image>();
            this.midMask = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/MidMask").GetComponent<Image>();
            // Path through ReplaceGroup/CardItem/InfoGroup; the top-row equivalents below use
            // CardItem1 to CardItem6 instead.
            this.rightHD = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/ReplaceGroup/CardItem/InfoGroup/rightHD").GetComponent<Image>();
            this.midCoinBg = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/MidCoinBg").GetComponent<Image>();
            this.bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            this.coinIcon_Ima = mTransform.Find("MainArea/CoinBg/CoinIcon_Ima").GetComponent<Image>();
            this.searchIcon = mTransform.Find("MainArea/SearchBtn/SearchIcon").GetComponent<Image>();
            this.SuitItem4SelectedI = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem4/Selected").GetComponent<Image>();
            this.SuitItem2SuitBgI = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem2/SuitBg").GetComponent<Image>();
            this.SuitItem2SelectedI = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem2/Selected").GetComponent<Image>();
            // CardItem1 fills the unsuffixed field; CardItem2 fills InfoGroupRightHDI1, and so on
            // up to CardItem6.
            this.InfoGroupRightHDI = mTransform.Find("MainArea/MainPanel/MainTopGroup/CardItem1/InfoGroup/rightHD").GetComponent<Image>();
            this.SuitItem3SuitBgI = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem3/SuitBg").GetComponent<Image>();
            this.ReplaceGroupImageI = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/ReplaceGroup/Image").GetComponent<Image>();
            this.SuitItem4SuitBgI = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem4/SuitBg").GetComponent<Image>();
            this.SuitItem3SelectedI = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem3/Selected").GetComponent<Image>();
            this.InfoGroupRightHDI1 = mTransform.Find("MainArea/MainPanel/MainTopGroup/CardItem2/InfoGroup/rightHD").GetComponent<Image>();
            this.InfoGroupRightHDI2 = mTransform.Find("MainArea/MainPanel/MainTopGroup/CardItem3/InfoGroup/rightHD").GetComponent<Image>();
            this.InfoGroupRightHDI3 = mTransform.Find("MainArea/MainPanel/MainTopGroup/CardItem4/InfoGroup/rightHD").GetComponent<Image>();
            this.InfoGroupRightHDI4 = mTransform.Find("MainArea/MainPanel/MainTopGroup/CardItem5/InfoGroup/rightHD").GetComponent<Image>();
            this.InfoGroupRightHDI5 = mTransform.Find("MainArea/MainPanel/MainTopGroup/CardItem6/InfoGroup/rightHD").GetComponent<Image>();
            this.suitTxt = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitTxt").GetComponent<Text>();
            this.replaceTipTxt = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/ReplaceGroup/ReplaceTipTxt").GetComponent<Text>();
            this.coinNum_Txt = mTransform.Find("MainArea/CoinBg/CoinNum_Txt").GetComponent<Text>();
            this.midCoinNum_Txt = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/MidCoinBg/MidCoinNum_Txt").GetComponent<Text>();
            this.suit_Txt = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem1/SuitBg/Suit_Txt").GetComponent<Text>();
            this.group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<Text>();
            this.sort_Txt = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/Sort_Dropdown/Sort_Txt").GetComponent<Text>();
            // The child is named txt in lowercase here, while the decomposition screen's button
            // labels are Txt; each segment must match the child's name exactly.
            this.txt = mTransform.Find("MainArea/MainPanel/MainBottomGroup/Call_Btn/txt").GetComponent<Text>();
            this.searchTxt = mTransform.Find("MainArea/SearchBtn/SearchTxt").GetComponent<Text>();
            // SuitItem2, 3 and 4 feed SuitBgSuit_TxtT, T1 and T2 in that order.
            this.SuitBgSuit_TxtT = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem2/SuitBg/Suit_Txt").GetComponent<Text>();
            this.Decompose_BtnTxtT = mTransform.Find("MainArea/MainPanel/MainBottomGroup/Decompose_Btn/txt").GetComponent<Text>();
            this.SuitBgSuit_TxtT1 = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem3/SuitBg/Suit_Txt").GetComponent<Text>();
            this.SuitBgSuit_TxtT2 = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup/SuitItem4/SuitBg/Suit_Txt").GetComponent<Text>();
            // Content sits one level below the Viewport looked up as an Image above. Each lookup
            // starts again from mTransform, so the order of these assignments does not matter.
            this.content = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/MidMask/CardList/Viewport/Content").gameObject;
            this.cardList = mTransform.Find("MainArea/MainPanel/MainMiddleGroup/MidMask/CardList").gameObject;
            this.suitGroup = mTransform.Find("MainArea/MainPanel/MainTopGroup/SuitGroup").gameObject;
            // The root MainArea node, which every path above starts from.
            this.mainArea = mTransform.Find("MainArea").gameObject;
        }
    }
}
