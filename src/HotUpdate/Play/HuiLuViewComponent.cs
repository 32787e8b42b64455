/*
 * Binds the smelting screen's prefab children to typed fields by hierarchy path, so HuiLuView can
 * reach its buttons, images, texts and scroll list without searching. Every lookup runs once, in
 * the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HuiLuViewComponent : ComponentBase
    {
        /// <summary>
        /// Fields keep the names of the prefab children they point at; the paths below are relative
        /// to the view root.
        /// </summary>
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public S3Button itemBtn;
        [HideInInspector] public S3Button upBtn;
        [HideInInspector] public Image di;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image image;
        [HideInInspector] public Image image1;
        [HideInInspector] public Image icon;
        [HideInInspector] public Text up_txt;
        [HideInInspector] public Text itemTxt;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public GameObject midContainer;
        [HideInInspector] public GameObject tabInfo;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject list;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject ViewportContent;
        [HideInInspector] public Text numTxt;


        /// <summary>
        /// Each path must exist under the root: Transform.Find returns null for a missing child,
        /// and the GetComponent or gameObject access that follows then throws.
        /// </summary>
        public HuiLuViewComponent(Transform transform) : base(transform)
        {
            this.help_Btn  = this.mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
            this.itemBtn  = this.mTransform.Find("MidContainer/ItemBtn").GetComponent<S3Button>();
            // HuiLuView wires this to send the picks and grays it when nothing is picked.
            this.upBtn  = this.mTransform.Find("MidContainer/UpBtn").GetComponent<S3Button>();
            this.di  = this.mTransform.Find("Di").GetComponent<Image>();
            this.bg  = this.mTransform.Find("TabInfo/Content/Bg").GetComponent<Image>();
            this.hD  = this.mTransform.Find("MidContainer/UpBtn/HD").GetComponent<Image>();
            this.image  = this.mTransform.Find("MidContainer/Image").GetComponent<Image>();
            this.image1  = this.mTransform.Find("MidContainer/Image1").GetComponent<Image>();
            // In HuiLuView this image shows the Panacea icon, and itemTxt beside it shows the
            // balance.
            this.icon  = this.mTransform.Find("MidContainer/ItemBtn/Icon").GetComponent<Image>();
            this.up_txt  = this.mTransform.Find("MidContainer/UpBtn/Up_txt").GetComponent<Text>();
            this.itemTxt  = this.mTransform.Find("MidContainer/ItemBtn/ItemTxt").GetComponent<Text>();
            this.title_Txt  = this.mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
            this.midContainer  = this.mTransform.Find("MidContainer").gameObject;
            this.tabInfo  = this.mTransform.Find("TabInfo").gameObject;
            this.content  = this.mTransform.Find("TabInfo/Content").gameObject;
            this.topContainer  = this.mTransform.Find("TopContainer").gameObject;
            // Carries the LoopScrollCellList component that HuiLuView drives.
            this.list  = this.mTransform.Find("TabInfo/Content/List").gameObject;
            this.viewport  = this.mTransform.Find("TabInfo/Content/List/Viewport").gameObject;
            this.ViewportContent  = this.mTransform.Find("TabInfo/Content/List/Viewport/Content").gameObject;
            // Receives the yield text or the empty-furnace text set in HuiLuView.
            this.numTxt  = this.mTransform.Find("MidContainer/Num/NumTxt").GetComponent<Text>();
        }
    }
}
