/*
 * Binds one skill-upgrade list item to the UI widgets inside its prefab. The constructor passes
 * the root Transform to ComponentBase, then resolves each widget once by a slash-separated child
 * path under mTransform and stores it in a public field for the owning view logic to read and
 * update. Nothing is looked up again later. Unity's Transform.Find returns null for a missing
 * path, so if any listed child is renamed or moved in the prefab, the following GetComponent or
 * gameObject access throws a NullReferenceException.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    //界面UI细节
    public class GrowSkillItemComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; they are filled
        /// only by the constructor, never by serialized data.
        /// </summary>
        [HideInInspector]
        public S3Button cost;
        [HideInInspector]
        public S3Button help_Btn;
        [HideInInspector]
        public S3Button upgrad_Btn;
        [HideInInspector]
        public GameObject des_Txt_Scroll;
        [HideInInspector]
        public GameObject top_Group;
        [HideInInspector]
        public GameObject upgradGroup;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image coin_Ima;
        [HideInInspector]
        public Image fullLevel_Ima;
        [HideInInspector]
        public Image level_Ima;
        [HideInInspector]
        public Image icon_Ima;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image cD;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image bg_Ima;
        [HideInInspector]
        public Image GrowSkillItemIconI;
        [HideInInspector]
        public Text upgrad_Btn_Txt;
        [HideInInspector]
        public Text coin_Txt;
        [HideInInspector]
        public Text level_Txt;
        [HideInInspector]
        public Text desTxt;
        [HideInInspector]
        public Text cDTxt;
        [HideInInspector]
        public Text nameTxt;
        [HideInInspector]
        public Text full_Txt;
        public GrowSkillItemComponent(Transform transform) : base(transform)
        {
            // Paths starting with UpgradGroup sit under the node that upgradGroup exposes, so
            // deactivating upgradGroup hides cost, upgrad_Btn, hD, coin_Ima, bg_Ima and their
            // texts together.
            this.cost = this.mTransform.Find(@"UpgradGroup/Cost").GetComponent<S3Button>();
            this.help_Btn = this.mTransform.Find(@"Help_Btn").GetComponent<S3Button>();
            this.upgrad_Btn = this.mTransform.Find(@"UpgradGroup/Upgrad_Btn").GetComponent<S3Button>();
            this.viewport = this.mTransform.Find(@"Des_Txt_Scroll/Viewport").GetComponent<Image>();
            this.coin_Ima = this.mTransform.Find(@"UpgradGroup/Cost/Coin_Ima").GetComponent<Image>();
            this.fullLevel_Ima = this.mTransform.Find(@"FullLevel_Ima").GetComponent<Image>();
            this.level_Ima = this.mTransform.Find(@"Icon/Level_Ima").GetComponent<Image>();
            this.icon_Ima = this.mTransform.Find(@"Icon/Icon_Ima").GetComponent<Image>();
            this.di = this.mTransform.Find(@"Icon/di").GetComponent<Image>();
            this.bg = this.mTransform.Find(@"Bg").GetComponent<Image>();
            // icon is the Image under Top_Group/CD/Icon, a different node from icon_Ima under
            // Icon/Icon_Ima, so tell these two fields apart by path, not by name.
            this.icon = this.mTransform.Find(@"Top_Group/CD/Icon").GetComponent<Image>();
            this.cD = this.mTransform.Find(@"Top_Group/CD").GetComponent<Image>();
            this.hD = this.mTransform.Find(@"UpgradGroup/Upgrad_Btn/HD").GetComponent<Image>();
            this.line = this.mTransform.Find(@"Line").GetComponent<Image>();
            this.bg_Ima = this.mTransform.Find(@"UpgradGroup/Cost/Bg_Ima").GetComponent<Image>();
            // GrowSkillItemIconI holds the Image on the Icon node itself, which is the parent of
            // level_Ima, icon_Ima, di and level_Txt.
            this.GrowSkillItemIconI = this.mTransform.Find(@"Icon").GetComponent<Image>();
            this.upgrad_Btn_Txt = this.mTransform.Find(@"UpgradGroup/Upgrad_Btn/Upgrad_Btn_Txt").GetComponent<Text>();
            this.coin_Txt = this.mTransform.Find(@"UpgradGroup/Cost/Coin_Txt").GetComponent<Text>();
            this.level_Txt = this.mTransform.Find(@"Icon/Level_Ima/Level_Txt").GetComponent<Text>();
            this.desTxt = this.mTransform.Find(@"Des_Txt_Scroll/Viewport/DesTxt").GetComponent<Text>();
            this.cDTxt = this.mTransform.Find(@"Top_Group/CD/CDTxt").GetComponent<Text>();
            this.nameTxt = this.mTransform.Find(@"Top_Group/NameTxt").GetComponent<Text>();
            this.full_Txt = this.mTransform.Find(@"FullLevel_Ima/Full_Txt").GetComponent<Text>();
            // These last three fields keep the GameObject rather than a component, which suits
            // switching whole branches with SetActive, and these nodes need no particular
            // component.
            this.des_Txt_Scroll = this.mTransform.Find(@"Des_Txt_Scroll").gameObject;
            this.top_Group = this.mTransform.Find(@"Top_Group").gameObject;
            this.upgradGroup = this.mTransform.Find(@"UpgradGroup").gameObject;
        }
    }

    
}
