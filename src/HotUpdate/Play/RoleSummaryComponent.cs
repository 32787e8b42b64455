/*
 * Caches references to the widgets of the role summary panel so that other code can read and
 * change them without searching the hierarchy again. The constructor hands the root transform to
 * ComponentBase, then resolves each hard-coded path under mTransform. For each path it keeps
 * either a component (S3Button, Image, Text, ToggleGroupEX) or the bare GameObject. All lookups
 * run once, during construction, so the prefab hierarchy must already match these paths when the
 * object is built. After that the fields are plain shared references; nothing in this class
 * reassigns them.
 */
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RoleSummaryComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public references out of the Unity Inspector; each one is
        /// filled by a Find lookup in the constructor rather than by dragging it in.
        /// </summary>
        [HideInInspector]public S3Button back_btn;
        /// <summary>
        /// The first treasure slot (TreasureItem1) uses the unprefixed names treasureItembg and
        /// treasureItemInfo; slots 2 to 6 use fields prefixed with TreasureItemN.
        /// </summary>
        [HideInInspector]public Image treasureItembg;
        [HideInInspector]public Image treasure_group;
        [HideInInspector]public Image pet_group;
        [HideInInspector]public Image card_group;
        [HideInInspector]public Image god_protect_wuxing_img;
        [HideInInspector]public Image god_protect_icon_img;
        [HideInInspector]public Image god_protect_bg_img;
        /// <summary>
        /// raceIma1..3, powerValue1..3 and attrInfoCell1..3 are matched by their trailing digit:
        /// each set comes from the same AttrInfoCellN node under attr_group.
        /// </summary>
        [HideInInspector]public Image raceIma1;
        [HideInInspector]public Image raceIma2;
        [HideInInspector]public Image raceIma3;
        [HideInInspector]public Image viewport;
        [HideInInspector]public Image line;
        [HideInInspector]public Image di_img;
        [HideInInspector]public Image attr_group;
        /// <summary>
        /// The background images of treasure slots 2 to 6, declared out of numeric order; slot 1's
        /// background is treasureItembg.
        /// </summary>
        [HideInInspector]public Image TreasureItem4TreasureItembgI;
        [HideInInspector]public Image TreasureItem6TreasureItembgI;
        [HideInInspector]public Image TreasureItem3TreasureItembgI;
        [HideInInspector]public Image TreasureItem5TreasureItembgI;
        [HideInInspector]public Image TreasureItem2TreasureItembgI;
        [HideInInspector]public Text god_protect_level_txt;
        [HideInInspector]public Text powerValue3;
        [HideInInspector]public Text powerValue1;
        [HideInInspector]public Text powerValue2;
        /// <summary>
        /// Labels of the two tabs, found at the Txt child of toggle1 and toggle2 under
        /// slider_toggle_group.
        /// </summary>
        [HideInInspector]public Text toggle1TxtT;
        [HideInInspector]public Text toggle2TxtT;
        [HideInInspector]public GameObject attrInfoCell2;
        [HideInInspector]public GameObject botArea;
        [HideInInspector]public GameObject content;
        [HideInInspector]public GameObject top_group;
        [HideInInspector]public GameObject scrollView;
        [HideInInspector]public GameObject actor_group;
        [HideInInspector]public GameObject attrInfoCell3;
        [HideInInspector]public GameObject mainArea;
        [HideInInspector]public GameObject assist_team;
        [HideInInspector]public GameObject attrInfoCell1;
        [HideInInspector]public GameObject middle_group;
        [HideInInspector]public GameObject treasureItemInfo;
        [HideInInspector]public GameObject equip_group;
        /// <summary>
        /// The info nodes of treasure slots 2 to 6; slot 1's info node is treasureItemInfo.
        /// </summary>
        [HideInInspector]public GameObject TreasureItem2TreasureItemInfo;
        [HideInInspector]public GameObject TreasureItem6TreasureItemInfo;
        [HideInInspector]public GameObject TreasureItem5TreasureItemInfo;
        [HideInInspector]public GameObject TreasureItem4TreasureItemInfo;
        [HideInInspector]public GameObject TreasureItem3TreasureItemInfo;
        [HideInInspector]public ToggleGroupEX slider_toggle_group;
        /// <summary>
        /// The lookups below search from mTransform, which comes from ComponentBase, rather than
        /// from the transform parameter directly.
        /// </summary>
        public RoleSummaryComponent(Transform transform) : base(transform)
        {
            // If a path does not exist, Find returns null and the chained GetComponent or
            // .gameObject throws a NullReferenceException, which aborts construction. If the node
            // exists but lacks the requested component, GetComponent gives null and the field
            // stays unusable.
            back_btn = mTransform.Find("BotArea/bottom_bg_img/back_btn").GetComponent<S3Button>();
            // Slot 1 is resolved here, apart from slots 2 to 6 further down, but each lookup is
            // independent, so the order of these lines does not matter.
            treasureItembg = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem1/treasureItembg").GetComponent<Image>();
            treasure_group = mTransform.Find("MainArea/middle_group/treasure_group").GetComponent<Image>();
            pet_group = mTransform.Find("MainArea/middle_group/pet_group").GetComponent<Image>();
            card_group = mTransform.Find("MainArea/middle_group/card_group").GetComponent<Image>();
            // The element, icon and level widgets are children of the node cached as
            // god_protect_bg_img. Deactivating that node's GameObject therefore hides them too.
            god_protect_wuxing_img = mTransform.Find("MainArea/middle_group/god_protect_group/bg_img/god_protect_bg_img/god_protect_wuxing_img").GetComponent<Image>();
            god_protect_icon_img = mTransform.Find("MainArea/middle_group/god_protect_group/bg_img/god_protect_bg_img/god_protect_icon_img").GetComponent<Image>();
            god_protect_bg_img = mTransform.Find("MainArea/middle_group/god_protect_group/bg_img/god_protect_bg_img").GetComponent<Image>();
            raceIma1 = mTransform.Find("MainArea/attr_group/AttrInfoCell1/RaceIma1").GetComponent<Image>();
            raceIma2 = mTransform.Find("MainArea/attr_group/AttrInfoCell2/RaceIma2").GetComponent<Image>();
            raceIma3 = mTransform.Find("MainArea/attr_group/AttrInfoCell3/RaceIma3").GetComponent<Image>();
            // viewport takes the Image on ScrollView/Viewport, while content (its Content child)
            // and scrollView are kept as GameObjects.
            viewport = mTransform.Find("MainArea/attr_group/ScrollView/Viewport").GetComponent<Image>();
            line = mTransform.Find("MainArea/line").GetComponent<Image>();
            di_img = mTransform.Find("MainArea/di_img").GetComponent<Image>();
            attr_group = mTransform.Find("MainArea/attr_group").GetComponent<Image>();
            TreasureItem4TreasureItembgI = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem4/treasureItembg").GetComponent<Image>();
            TreasureItem6TreasureItembgI = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem6/treasureItembg").GetComponent<Image>();
            TreasureItem3TreasureItembgI = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem3/treasureItembg").GetComponent<Image>();
            TreasureItem5TreasureItembgI = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem5/treasureItembg").GetComponent<Image>();
            TreasureItem2TreasureItembgI = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem2/treasureItembg").GetComponent<Image>();
            god_protect_level_txt = mTransform.Find("MainArea/middle_group/god_protect_group/bg_img/god_protect_bg_img/god_protect_level_txt").GetComponent<Text>();
            powerValue3 = mTransform.Find("MainArea/attr_group/AttrInfoCell3/PowerValue3").GetComponent<Text>();
            powerValue1 = mTransform.Find("MainArea/attr_group/AttrInfoCell1/PowerValue1").GetComponent<Text>();
            powerValue2 = mTransform.Find("MainArea/attr_group/AttrInfoCell2/PowerValue2").GetComponent<Text>();
            toggle1TxtT = mTransform.Find("BotArea/tab_group/slider_toggle_group/toggle1/Txt").GetComponent<Text>();
            toggle2TxtT = mTransform.Find("BotArea/tab_group/slider_toggle_group/toggle2/Txt").GetComponent<Text>();
            // From here on, fields take the node's GameObject instead of a component, so these
            // nodes need no particular component to exist.
            attrInfoCell2 = mTransform.Find("MainArea/attr_group/AttrInfoCell2").gameObject;
            botArea = mTransform.Find("BotArea").gameObject;
            content = mTransform.Find("MainArea/attr_group/ScrollView/Viewport/Content").gameObject;
            top_group = mTransform.Find("MainArea/top_group").gameObject;
            scrollView = mTransform.Find("MainArea/attr_group/ScrollView").gameObject;
            actor_group = mTransform.Find("MainArea/top_group/actor_group").gameObject;
            attrInfoCell3 = mTransform.Find("MainArea/attr_group/AttrInfoCell3").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            assist_team = mTransform.Find("MainArea/top_group/assist_team").gameObject;
            attrInfoCell1 = mTransform.Find("MainArea/attr_group/AttrInfoCell1").gameObject;
            middle_group = mTransform.Find("MainArea/middle_group").gameObject;
            // treasureItemInfo belongs to TreasureItem1; the prefixed
            // TreasureItemNTreasureItemInfo fields cover slots 2 to 6.
            treasureItemInfo = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem1/treasureItemInfo").gameObject;
            equip_group = mTransform.Find("MainArea/top_group/equip_group").gameObject;
            TreasureItem2TreasureItemInfo = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem2/treasureItemInfo").gameObject;
            TreasureItem6TreasureItemInfo = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem6/treasureItemInfo").gameObject;
            TreasureItem5TreasureItemInfo = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem5/treasureItemInfo").gameObject;
            TreasureItem4TreasureItemInfo = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem4/treasureItemInfo").gameObject;
            TreasureItem3TreasureItemInfo = mTransform.Find("MainArea/middle_group/treasure_group/TreasureItem3/treasureItemInfo").gameObject;
            // This is the parent of toggle1 and toggle2, whose labels were taken earlier; it needs
            // a ToggleGroupEX component or the field is null.
            slider_toggle_group = mTransform.Find("BotArea/tab_group/slider_toggle_group").GetComponent<ToggleGroupEX>();
        }
    }
}
