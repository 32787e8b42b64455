/*
 * Binds named nodes of UI hierarchies to typed fields so that later code can reach buttons,
 * images, texts and containers without searching the hierarchy again. Each class takes a
 * Transform, and its constructor runs one Transform.Find per field with a slash-separated path
 * relative to mTransform. It then either fetches a component (S3Button, Image, Text or
 * ToggleGroupEX) or keeps the node's GameObject. All lookups happen once, inside the constructor,
 * so the fields show the hierarchy as it stood at construction time. The first class covers a
 * large multi-container screen, and the other two each wrap one small entry.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;


namespace HotUpdate.Play {
    /// <summary>
    /// Holds references to a screen built from four top-level children of its root: BotContainer,
    /// TabInfo, Di and TopContainer. It also holds references to many nodes nested inside them.
    /// Every field is public and is set only in the constructor shown here, so code that reassigns
    /// one of them loses the link to the node it came from.
    /// </summary>
    public class AwakenEquipCreatMainComponent : ComponentBase {

        //按钮
        [HideInInspector] public S3Button quiBtn;
        /// <summary>
        /// costIcon's node is a descendant of the LZBtn node that lZBtn binds. Deactivating or
        /// moving LZBtn in the prefab therefore also affects costIcon.
        /// </summary>
        [HideInInspector] public S3Button costIcon;
        [HideInInspector] public S3Button bg;
        [HideInInspector] public S3Button help_Btn;
        /// <summary>
        /// costMax_btn, costAdd_btn and costjian_btn all sit under Di/EquipBg/role/usenum, the node
        /// held by the usenum GameObject field. Setting usenum active or inactive shows or hides
        /// all three together.
        /// </summary>
        [HideInInspector] public S3Button costMax_btn;
        [HideInInspector] public S3Button costAdd_btn;
        [HideInInspector] public S3Button costjian_btn;
        [HideInInspector] public S3Button lZBtn;


        //图片
        [HideInInspector] public Image cost;
        /// <summary>
        /// Image fields are bound with GetComponent&lt;Image&gt;, which returns null instead of
        /// throwing when the node exists but has no Image. A missing component therefore shows up
        /// only when the field is first used.
        /// </summary>
        [HideInInspector] public Image allprops;
        [HideInInspector] public Image add;
        [HideInInspector] public Image line;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image bg_Di_Ima;
        [HideInInspector] public Image input_txt;
        [HideInInspector] public Image rate;
        [HideInInspector] public Image bot_Bg;
        [HideInInspector] public Image namebg;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image role;
        [HideInInspector] public Image equipBg;
        [HideInInspector] public Image slider_Ima;
        [HideInInspector] public Image di;
        /// <summary>
        /// Toggle1HDI, Toggle2HDI and Toggle3HDI map to the HD child of each of the three toggles
        /// under LabelBtn_ToggleGroup. They match toggle1, toggle2 and toggle3 by number.
        /// </summary>
        [HideInInspector] public Image Toggle1HDI;
        [HideInInspector] public Image Toggle2HDI;
        [HideInInspector] public Image BotContainerBgI;
        [HideInInspector] public Image Toggle3HDI;
        [HideInInspector] public Image TabInfoCostI;
        [HideInInspector] public Image QuiBtnIconI;
        /// <summary>
        /// ItemIconI through ItemBgI7 all use one of three paths under TabInfo/Equip/Item: icon, Bg
        /// or Add. The numbered suffix does not change the path that is looked up.
        /// </summary>
        [HideInInspector] public Image ItemIconI;
        [HideInInspector] public Image ItemBgI;
        [HideInInspector] public Image ItemAddI;
        [HideInInspector] public Image ItemIconI1;
        [HideInInspector] public Image ItemAddI1;
        [HideInInspector] public Image ItemBgI1;
        [HideInInspector] public Image ItemBgI2;
        [HideInInspector] public Image ItemIconI2;
        [HideInInspector] public Image ItemAddI2;
        [HideInInspector] public Image ItemBgI3;
        [HideInInspector] public Image ItemIconI3;
        [HideInInspector] public Image ItemAddI3;
        [HideInInspector] public Image ItemIconI4;
        [HideInInspector] public Image ItemAddI4;
        [HideInInspector] public Image ItemBgI4;
        [HideInInspector] public Image ItemBgI5;
        [HideInInspector] public Image ItemIconI5;
        [HideInInspector] public Image ItemAddI5;
        [HideInInspector] public Image ItemIconI6;
        [HideInInspector] public Image ItemBgI6;
        [HideInInspector] public Image ItemAddI6;
        [HideInInspector] public Image ItemIconI7;
        [HideInInspector] public Image ItemBgI7;


        //文本
        [HideInInspector] public Text level;
        /// <summary>
        /// costNum is a descendant of the cost image's node, and costmax_txt sits inside
        /// costMax_btn. Each text moves and hides along with its parent element.
        /// </summary>
        [HideInInspector] public Text costNum;
        [HideInInspector] public Text name;
        [HideInInspector] public Text qua;
        [HideInInspector] public Text lZ_txt;
        [HideInInspector] public Text costmax_txt;
        /// <summary>
        /// text and placeholder are the two Text children of Input_txt/TextArea, and that TextArea
        /// node is also held as the textArea GameObject.
        /// </summary>
        [HideInInspector] public Text text;
        [HideInInspector] public Text rateTxt;
        [HideInInspector] public Text placeholder;
        /// <summary>
        /// txt is the label of Toggle1 only, while the labels of Toggle2 and Toggle3 are bound as
        /// Toggle2TxtT and Toggle3TxtT.
        /// </summary>
        [HideInInspector] public Text txt;
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text Toggle3TxtT;
        [HideInInspector] public Text Toggle2TxtT;
        /// <summary>
        /// The ItemLevelT and ItemQuaT series reuse the level and qua paths under
        /// TabInfo/Equip/Item. ItemLevelT resolves the same path as the level field.
        /// </summary>
        [HideInInspector] public Text ItemLevelT;
        [HideInInspector] public Text ItemQuaT;
        [HideInInspector] public Text ItemQuaT1;
        [HideInInspector] public Text ItemLevelT1;
        [HideInInspector] public Text ItemQuaT2;
        [HideInInspector] public Text ItemLevelT2;
        [HideInInspector] public Text ItemLevelT3;
        [HideInInspector] public Text ItemQuaT3;
        [HideInInspector] public Text ItemLevelT4;
        [HideInInspector] public Text ItemQuaT4;
        [HideInInspector] public Text ItemQuaT5;
        [HideInInspector] public Text ItemLevelT5;
        [HideInInspector] public Text ItemQuaT6;
        [HideInInspector] public Text ItemLevelT6;
        [HideInInspector] public Text ItemQuaT7;


        //游戏物体
        [HideInInspector] public GameObject usenum;
        /// <summary>
        /// These fields take Find(...).gameObject instead of a component, so they hold the node
        /// itself for activating, deactivating or reparenting. If Find returns null, reading
        /// .gameObject throws during construction.
        /// </summary>
        [HideInInspector] public GameObject toggle3;
        [HideInInspector] public GameObject toggle1;
        [HideInInspector] public GameObject textArea;
        [HideInInspector] public GameObject toggle2;
        [HideInInspector] public GameObject tab;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject tabInfo;
        [HideInInspector] public GameObject equip;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject costList;
        /// <summary>
        /// viewport, equipList and ViewportContent follow the chain
        /// Allprops/EquipList/Viewport/Content. CostListViewport and ViewportContent1 follow the
        /// parallel chain under TabInfo/Cost/CostList, where items added to a list would go under
        /// the matching Content node.
        /// </summary>
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject equipList;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject slider;
        [HideInInspector] public GameObject equips;
        [HideInInspector] public GameObject CostListViewport;
        [HideInInspector] public GameObject ViewportContent;
        [HideInInspector] public GameObject ViewportContent1;


        //Label组件
        [HideInInspector] public ToggleGroupEX labelBtn_ToggleGroup;


        /// <summary>
        /// Every lookup assumes the exact prefab layout. A renamed or moved node makes Find return
        /// null, and the chained GetComponent or .gameObject call then throws, so the constructor
        /// fails and the caller gets no instance. No lookup reads another field, so the order of
        /// the statements does not matter.
        /// </summary>
        public AwakenEquipCreatMainComponent(Transform transform) : base(transform) {

            // Paths are relative to mTransform and are matched segment by segment. For example,
            // "BotContainer/Bot_Bg/QuiBtn" needs BotContainer directly under the root, Bot_Bg
            // under it, and QuiBtn under that.
            quiBtn = mTransform.Find("BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            costIcon = mTransform.Find("TabInfo/Content/Equips/LZBtn/cost/costIcon").GetComponent<S3Button>();
            bg = mTransform.Find("Di/EquipBg/role/Bg").GetComponent<S3Button>();
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
            costMax_btn = mTransform.Find("Di/EquipBg/role/usenum/costMax_btn").GetComponent<S3Button>();
            costAdd_btn = mTransform.Find("Di/EquipBg/role/usenum/costAdd_btn").GetComponent<S3Button>();
            costjian_btn = mTransform.Find("Di/EquipBg/role/usenum/costjian_btn").GetComponent<S3Button>();
            lZBtn = mTransform.Find("TabInfo/Content/Equips/LZBtn").GetComponent<S3Button>();
            cost = mTransform.Find("TabInfo/Content/Equips/LZBtn/cost").GetComponent<Image>();
            allprops = mTransform.Find("TabInfo/Content/Equips/Allprops").GetComponent<Image>();
            // add and ItemAddI resolve the same path, TabInfo/Equip/Item/Add, so both refer to the
            // Image found there.
            add = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            line = mTransform.Find("TopContainer/Line").GetComponent<Image>();
            bg_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent<Image>();
            bg_Di_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
            input_txt = mTransform.Find("Di/EquipBg/role/usenum/Input_txt").GetComponent<Image>();
            rate = mTransform.Find("Di/EquipBg/role/rate").GetComponent<Image>();
            bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
            namebg = mTransform.Find("Di/EquipBg/role/namebg").GetComponent<Image>();
            icon = mTransform.Find("Di/EquipBg/role/icon").GetComponent<Image>();
            // role, equipBg and di bind Images on the ancestors of the role subtree. Every node in
            // the Di/EquipBg/role chain must therefore carry an Image component, or its field
            // stays null.
            role = mTransform.Find("Di/EquipBg/role").GetComponent<Image>();
            equipBg = mTransform.Find("Di/EquipBg").GetComponent<Image>();
            slider_Ima = mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            Toggle1HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
            Toggle2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
            BotContainerBgI = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
            Toggle3HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/HD").GetComponent<Image>();
            TabInfoCostI = mTransform.Find("TabInfo/Cost").GetComponent<Image>();
            QuiBtnIconI = mTransform.Find("BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            // Transform.Find returns the first child that matches a path. Each numbered Item field
            // below therefore holds the same component as the unnumbered field with the same path.
            ItemIconI = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemBgI = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemAddI = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemIconI1 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemAddI1 = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemBgI1 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemBgI2 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemIconI2 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemAddI2 = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemBgI3 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemIconI3 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemAddI3 = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemIconI4 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemAddI4 = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemBgI4 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemBgI5 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemIconI5 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemAddI5 = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemIconI6 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemBgI6 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            ItemAddI6 = mTransform.Find("TabInfo/Equip/Item/Add").GetComponent<Image>();
            ItemIconI7 = mTransform.Find("TabInfo/Equip/Item/icon").GetComponent<Image>();
            ItemBgI7 = mTransform.Find("TabInfo/Equip/Item/Bg").GetComponent<Image>();
            // level is looked up again as ItemLevelT further down, and both use
            // TabInfo/Equip/Item/level.
            level = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            costNum = mTransform.Find("TabInfo/Content/Equips/LZBtn/cost/costNum").GetComponent<Text>();
            name = mTransform.Find("Di/EquipBg/role/name").GetComponent<Text>();
            qua = mTransform.Find("Di/EquipBg/role/qua").GetComponent<Text>();
            lZ_txt = mTransform.Find("TabInfo/Content/Equips/LZBtn/LZ_txt").GetComponent<Text>();
            costmax_txt = mTransform.Find("Di/EquipBg/role/usenum/costMax_btn/costmax_txt").GetComponent<Text>();
            text = mTransform.Find("Di/EquipBg/role/usenum/Input_txt/TextArea/Text").GetComponent<Text>();
            rateTxt = mTransform.Find("Di/EquipBg/role/rate/RateTxt").GetComponent<Text>();
            placeholder = mTransform.Find("Di/EquipBg/role/usenum/Input_txt/TextArea/Placeholder").GetComponent<Text>();
            txt = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
            group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text>();
            Toggle3TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/Txt").GetComponent<Text>();
            Toggle2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
            ItemLevelT = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemQuaT = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemQuaT1 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemLevelT1 = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemQuaT2 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemLevelT2 = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemLevelT3 = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemQuaT3 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemLevelT4 = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemQuaT4 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemQuaT5 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemLevelT5 = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemQuaT6 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            ItemLevelT6 = mTransform.Find("TabInfo/Equip/Item/level").GetComponent<Text>();
            ItemQuaT7 = mTransform.Find("TabInfo/Equip/Item/qua").GetComponent<Text>();
            // From here the constructor switches from components to nodes, and the same
            // missing-node rule applies: a failed Find throws on .gameObject.
            usenum = mTransform.Find("Di/EquipBg/role/usenum").gameObject;
            toggle3 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3").gameObject;
            toggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
            textArea = mTransform.Find("Di/EquipBg/role/usenum/Input_txt/TextArea").gameObject;
            toggle2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
            tab = mTransform.Find("BotContainer/Tab").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            tabInfo = mTransform.Find("TabInfo").gameObject;
            equip = mTransform.Find("TabInfo/Equip").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            costList = mTransform.Find("TabInfo/Cost/CostList").gameObject;
            viewport = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipList/Viewport").gameObject;
            equipList = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipList").gameObject;
            content = mTransform.Find("TabInfo/Content").gameObject;
            slider = mTransform.Find("BotContainer/Tab/Slider").gameObject;
            equips = mTransform.Find("TabInfo/Content/Equips").gameObject;
            CostListViewport = mTransform.Find("TabInfo/Cost/CostList/Viewport").gameObject;
            ViewportContent = mTransform.Find("TabInfo/Content/Equips/Allprops/EquipList/Viewport/Content").gameObject;
            ViewportContent1 = mTransform.Find("TabInfo/Cost/CostList/Viewport/Content").gameObject;
            // The toggle group is read with GetComponent<ToggleGroupEX> from the same node whose
            // children were bound as toggle1, toggle2 and toggle3.
            labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
    /// <summary>
    /// Wraps one entry that has a button and three texts, each found by a single name directly
    /// under the entry's root. The entry prefab must keep PrizeIcon, PrizeNum, QuaTxt and Actor_Qua
    /// as immediate children.
    /// </summary>
    public class AwakenEquipForgeCostItemComponent : ComponentBase {

        //按钮
        [HideInInspector] public S3Button prizeIcon;


        //文本
        [HideInInspector] public Text prizeNum;
        /// <summary>
        /// quaTxt and actor_Qua read from the sibling nodes QuaTxt and Actor_Qua, which are two
        /// separate Text components.
        /// </summary>
        [HideInInspector] public Text quaTxt;
        [HideInInspector] public Text actor_Qua;

        /// <summary>
        /// The constructor throws if any of the four children is missing, because Find returns null
        /// and GetComponent is then called on that null.
        /// </summary>
        public AwakenEquipForgeCostItemComponent(Transform transform) : base(transform) {

            prizeIcon = mTransform.Find("PrizeIcon").GetComponent<S3Button>();
            prizeNum = mTransform.Find("PrizeNum").GetComponent<Text>();
            quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
            actor_Qua = mTransform.Find("Actor_Qua").GetComponent<Text>();
        }
    }
    /// <summary>
    /// Declares prizeIcon, prizeNum, quaTxt and actor_Qua with the same types as the previous
    /// class, but resolves every path one level deeper under an Info node. It adds a level text and
    /// three more images.
    /// </summary>
    public class AwakenEquipItemComponent : ComponentBase {

        //按钮
        [HideInInspector] public S3Button prizeIcon;


        //图片
        [HideInInspector] public Image info;
        /// <summary>
        /// select and gou form a parent and child pair at Info/select/gou, so deactivating select's
        /// node also hides gou.
        /// </summary>
        [HideInInspector] public Image select;
        [HideInInspector] public Image gou;
        [HideInInspector] public Image hD;


        //文本
        [HideInInspector] public Text level;
        [HideInInspector] public Text prizeNum;
        [HideInInspector] public Text quaTxt;
        [HideInInspector] public Text actor_Qua;

        /// <summary>
        /// Info is bound as an Image and also serves as the parent of the eight other lookups, so
        /// the entry must keep an Image on Info as well as all of those children.
        /// </summary>
        public AwakenEquipItemComponent(Transform transform) : base(transform) {

            prizeIcon = mTransform.Find("Info/PrizeIcon").GetComponent<S3Button>();
            info = mTransform.Find("Info").GetComponent<Image>();
            select = mTransform.Find("Info/select").GetComponent<Image>();
            gou = mTransform.Find("Info/select/gou").GetComponent<Image>();
            hD = mTransform.Find("Info/HD").GetComponent<Image>();
            // level is the only Text here with no counterpart in the previous class.
            level = mTransform.Find("Info/level").GetComponent<Text>();
            prizeNum = mTransform.Find("Info/PrizeNum").GetComponent<Text>();
            quaTxt = mTransform.Find("Info/QuaTxt").GetComponent<Text>();
            actor_Qua = mTransform.Find("Info/Actor_Qua").GetComponent<Text>();
        }
    }
}
