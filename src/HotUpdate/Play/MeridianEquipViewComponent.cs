/*
 * Binds the meridian equipment screen's prefab hierarchy to typed fields in a single pass inside
 * the constructor. Every field is resolved against mTransform, which comes from ComponentBase,
 * using slash-separated paths. Find walks one child level for each segment of those paths.
 * Buttons, images and texts are stored as their components. Containers and scroll areas are stored
 * as GameObjects. Nothing is looked up again after construction, so the fields only track the
 * objects that existed when the instance was created. The tree has three main branches:
 * TopContainer holds the cost display and help button, Di holds the equipment background and
 * acupoint area, and TabInfo holds the equipment tab and the lists.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 经脉装备界面物体绑定
    /// </summary>
    public class MeridianEquipViewComponent : ComponentBase
    {
        [HideInInspector] public S3Button fastBtn;
        [HideInInspector] public S3Button cost_bg_img;
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public S3Button fJBtn;
        [HideInInspector] public Image line;
        [HideInInspector] public Image allprops;
        [HideInInspector] public Image cost_icon_img;
        [HideInInspector] public Image di;
        [HideInInspector] public Image equipBg;
        [HideInInspector] public Image role;
        [HideInInspector] public Image star;
        [HideInInspector] public Image levelStarI;
        [HideInInspector] public Image FastBtnHDI;
        [HideInInspector] public Image levelStarI1;
        [HideInInspector] public Image levelStarI2;
        [HideInInspector] public Image levelStarI3;
        [HideInInspector] public Image levelStarI4;
        [HideInInspector] public Image levelStarI5;
        [HideInInspector] public Image levelStarI6;
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text fJ_txt;
        [HideInInspector] public Text fast_txt;
        [HideInInspector] public Text cost_num_txt;
        [HideInInspector] public GameObject effectLine;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject equipList;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject equip;
        [HideInInspector] public GameObject equipAcupoints;
        [HideInInspector] public GameObject equips;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject tabInfo;
        [HideInInspector] public GameObject AllpropsEquipTab;
        [HideInInspector] public GameObject ViewportContent;
        [HideInInspector] public GameObject EquipListViewport;
        [HideInInspector] public GameObject ViewportContent1;
    
        /// <summary>
        /// A path that does not match the prefab makes Find return null, and the chained
        /// GetComponent then throws. Construction stops at the first bad path, so every path below
        /// must exist.
        /// </summary>
        public MeridianEquipViewComponent(Transform transform) : base(transform)
        {
            // FastBtn owns its HD image and its Fast_txt label, and FJBtn owns FJ_txt. That is why
            // those later paths extend the button paths.
            fastBtn = mTransform.Find("TabInfo/Content/Equips/FastBtn").GetComponent<S3Button> ();
            // cost_bg_img is fetched as a button. Its children cost_icon_img and cost_num_txt are
            // fetched separately as an image and a text.
            cost_bg_img = mTransform.Find("TopContainer/cost_bg_img").GetComponent<S3Button> ();
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button> ();
            fJBtn = mTransform.Find("TabInfo/Content/Equips/FJBtn").GetComponent<S3Button> ();
            line = mTransform.Find("TopContainer/Line").GetComponent<Image> ();
            allprops = mTransform.Find("TabInfo/Content/Equips/Allprops").GetComponent<Image> ();
            cost_icon_img = mTransform.Find("TopContainer/cost_bg_img/cost_icon_img").GetComponent<Image> ();
            di = mTransform.Find("Di").GetComponent<Image> ();
            equipBg = mTransform.Find("Di/EquipBg").GetComponent<Image> ();
            // role, EffectLine and EquipAcupoints all sit under Di/EquipBg/EquipTab, the same
            // branch as the equipBg and di images.
            role = mTransform.Find("Di/EquipBg/EquipTab/role").GetComponent<Image> ();
            // This path goes into TabInfo/Equip/Item, the same Equip branch that is later stored
            // as the equip GameObject.
            star = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            FastBtnHDI = mTransform.Find("TabInfo/Content/Equips/FastBtn/HD").GetComponent<Image> ();
            levelStarI1 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI2 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI3 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI4 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI5 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI6 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text> ();
            fJ_txt = mTransform.Find("TabInfo/Content/Equips/FJBtn/FJ_txt").GetComponent<Text> ();
            fast_txt = mTransform.Find("TabInfo/Content/Equips/FastBtn/Fast_txt").GetComponent<Text> ();
            cost_num_txt = mTransform.Find("TopContainer/cost_bg_img/cost_num_txt").GetComponent<Text> ();
            // From here on each field keeps the GameObject itself through .gameObject, so these
            // children need no specific component for the lookup to succeed.
            effectLine = mTransform.Find("Di/EquipBg/EquipTab/EffectLine").gameObject;
            // Allprops holds two separate scroll areas. EquipTab/Viewport/Content becomes
            // ViewportContent, and EquipList/Viewport/Content becomes ViewportContent1. The
            // trailing 1 is the only thing in the names that separates the two content roots.
            viewport = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipTab/Viewport").gameObject;
            equipList = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipList").gameObject;
            // The container objects below are ancestors of paths already resolved. For example,
            // TopContainer is the parent of Help_Btn and Group_Txt, so both the container and its
            // children can be reached without further searching.
            topContainer = mTransform.Find("TopContainer").gameObject;
            equip = mTransform.Find("TabInfo/Equip").gameObject;
            equipAcupoints = mTransform.Find("Di/EquipBg/EquipTab/EquipAcupoints").gameObject;
            equips = mTransform.Find("TabInfo/Content/Equips").gameObject;
            content = mTransform.Find("TabInfo/Content").gameObject;
            tabInfo = mTransform.Find("TabInfo").gameObject;
            AllpropsEquipTab = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipTab").gameObject;
            ViewportContent = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipTab/Viewport/Content").gameObject;
            EquipListViewport = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipList/Viewport").gameObject;
            ViewportContent1 = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipList/Viewport/Content").gameObject;
        
        }
    }
}
