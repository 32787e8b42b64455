/*
 * Caches references to the card decomposition screen's widgets. These are a decomposition panel
 * with a bag list and a result area, a tip panel with confirm, cancel and close buttons, and the
 * shared top, coin and back controls. The constructor passes the root transform to the base class.
 * It then resolves each child by a fixed path and stores S3Button, Image or Text components, or
 * bare GameObjects, in public fields for other code to use. A path that no longer matches the
 * hierarchy makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    // 卡牌分解界面
    public class CardDecomposeComponent : ComponentBase
    {
        /// <summary>
        /// Unlike every other path here, this button is found under BotContainer at the root, not
        /// inside MainArea.
        /// </summary>
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button goBack_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button confirm_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button closeTip_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button decompose_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button autoAdd_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button cancel_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button help_Btn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button coinBg;
        /// <summary>
        /// bagList and viewport are the scroll area of DecomposePanel; content below is the
        /// Viewport's Content child.
        /// </summary>
        [UnityEngine.HideInInspector]public Image bagList;
        [UnityEngine.HideInInspector]public Image bg;
        /// <summary>
        /// image and DecomposePanelImageI are both filled from MainArea/DecomposePanel/Image, so
        /// they hold the same component.
        /// </summary>
        [UnityEngine.HideInInspector]public Image image;
        /// <summary>
        /// The tip panel is held as an Image; its Bg child holds the title, content texts and the
        /// confirm, cancel and close buttons.
        /// </summary>
        [UnityEngine.HideInInspector]public Image tipPanel;
        [UnityEngine.HideInInspector]public Image decomposeGet_Ima;
        [UnityEngine.HideInInspector]public Image coinIcon_Ima;
        [UnityEngine.HideInInspector]public Image viewport;
        [UnityEngine.HideInInspector]public Image DecomposePanelImageI;
        [UnityEngine.HideInInspector]public Image ImageImageI;
        [UnityEngine.HideInInspector]public Image BgImageI;
        [UnityEngine.HideInInspector]public Text content_QuaTxt;
        [UnityEngine.HideInInspector]public Text decomposeAddValue;
        [UnityEngine.HideInInspector]public Text txt;
        [UnityEngine.HideInInspector]public Text decomposeGet_Txt;
        [UnityEngine.HideInInspector]public Text title_Txt;
        [UnityEngine.HideInInspector]public Text group_Txt;
        [UnityEngine.HideInInspector]public Text content_Txt;
        [UnityEngine.HideInInspector]public Text coinNum_Txt;
        /// <summary>
        /// Labels of the Cancel, Decompose and Confirm buttons, each found by the child name Txt
        /// with a capital T.
        /// </summary>
        [UnityEngine.HideInInspector]public Text Cancel_BtnTxtT;
        [UnityEngine.HideInInspector]public Text Decompose_BtnTxtT;
        [UnityEngine.HideInInspector]public Text Confirm_BtnTxtT;
        [UnityEngine.HideInInspector]public GameObject content;
        [UnityEngine.HideInInspector]public GameObject decomposePanel;
        /// <summary>
        /// Kept as a GameObject, so the DecomposeQuaGroup node needs no particular component.
        /// </summary>
        [UnityEngine.HideInInspector]public GameObject decomposeQuaGroup;
        [UnityEngine.HideInInspector]public GameObject mainArea;

        /// <summary>
        /// Every lookup goes through the inherited mTransform, which must be usable once the base
        /// constructor returns. A missing path segment makes Find return null and the chained call
        /// throw.
        /// </summary>
        public CardDecomposeComponent(Transform transform) : base(transform)
        {
            // Path starts at BotContainer, not MainArea, so moving that node under MainArea breaks
            // this lookup.
            this.goBack_Btn = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.confirm_Btn = mTransform.Find("MainArea/TipPanel/Bg/Confirm_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.closeTip_Btn = mTransform.Find("MainArea/TipPanel/Bg/CloseTip_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.decompose_Btn = mTransform.Find("MainArea/DecomposePanel/Decompose_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.autoAdd_Btn = mTransform.Find("MainArea/DecomposePanel/AutoAdd_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.cancel_Btn = mTransform.Find("MainArea/TipPanel/Bg/Cancel_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.coinBg = mTransform.Find("MainArea/CoinBg").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.bagList = mTransform.Find("MainArea/DecomposePanel/BagList").GetComponent<Image>();
            this.bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            this.image = mTransform.Find("MainArea/DecomposePanel/Image").GetComponent<Image>();
            this.tipPanel = mTransform.Find("MainArea/TipPanel").GetComponent<Image>();
            this.decomposeGet_Ima = mTransform.Find("MainArea/DecomposePanel/Image/DecomposeGet_Ima").GetComponent<Image>();
            this.coinIcon_Ima = mTransform.Find("MainArea/CoinBg/CoinIcon_Ima").GetComponent<Image>();
            this.viewport = mTransform.Find("MainArea/DecomposePanel/BagList/Viewport").GetComponent<Image>();
            // Same path as the image field above; both fields end up holding one Image.
            this.DecomposePanelImageI = mTransform.Find("MainArea/DecomposePanel/Image").GetComponent<Image>();
            this.ImageImageI = mTransform.Find("MainArea/DecomposePanel/Image/Image").GetComponent<Image>();
            this.BgImageI = mTransform.Find("MainArea/TipPanel/Bg/Image").GetComponent<Image>();
            this.content_QuaTxt = mTransform.Find("MainArea/TipPanel/Bg/Content_QuaTxt").GetComponent<Text>();
            this.decomposeAddValue = mTransform.Find("MainArea/DecomposePanel/Image/DecomposeAddValue").GetComponent<Text>();
            // Label of AutoAdd_Btn, stored under the plain name txt.
            this.txt = mTransform.Find("MainArea/DecomposePanel/AutoAdd_Btn/Txt").GetComponent<Text>();
            this.decomposeGet_Txt = mTransform.Find("MainArea/DecomposePanel/Image/DecomposeGet_Txt").GetComponent<Text>();
            this.title_Txt = mTransform.Find("MainArea/TipPanel/Bg/Title_Txt").GetComponent<Text>();
            this.group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<Text>();
            this.content_Txt = mTransform.Find("MainArea/TipPanel/Bg/Content_Txt").GetComponent<Text>();
            this.coinNum_Txt = mTransform.Find("MainArea/CoinBg/CoinNum_Txt").GetComponent<Text>();
            this.Cancel_BtnTxtT = mTransform.Find("MainArea/TipPanel/Bg/Cancel_Btn/Txt").GetComponent<Text>();
            this.Decompose_BtnTxtT = mTransform.Find("MainArea/DecomposePanel/Decompose_Btn/Txt").GetComponent<Text>();
            this.Confirm_BtnTxtT = mTransform.Find("MainArea/TipPanel/Bg/Confirm_Btn/Txt").GetComponent<Text>();
            // Same Viewport path as the viewport field, plus the Content child.
            this.content = mTransform.Find("MainArea/DecomposePanel/BagList/Viewport/Content").gameObject;
            this.decomposePanel = mTransform.Find("MainArea/DecomposePanel").gameObject;
            this.decomposeQuaGroup = mTransform.Find("MainArea/DecomposePanel/Image/DecomposeQuaGroup").gameObject;
            this.mainArea = mTransform.Find("MainArea").gameObject;
        }
    }
}
