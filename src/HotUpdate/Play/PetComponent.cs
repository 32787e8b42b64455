/*
 * Looks up, once at construction, the buttons, images, texts and game objects of a screen layout
 * by fixed child paths and stores them in public fields for other code to read. Every path is
 * hard-coded relative to mTransform. Renaming or moving a child in the hierarchy breaks its
 * lookup: Transform.Find returns null, and the chained GetComponent or gameObject access then
 * throws NullReferenceException inside the constructor. No lookup depends on another, so their
 * order does not matter.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class PetComponent : ComponentBase {
        /// <summary>
        /// HideInInspector only keeps these public fields out of Unity's Inspector. The constructor
        /// below assigns them.
        /// </summary>
        [HideInInspector]
        public S3Button searchBtn;
        [HideInInspector]
        public S3Button auto_Btn;
        [HideInInspector]
        public S3Button guide_Btn;
        [HideInInspector]
        public S3Button blackMask_Btn;
        [HideInInspector]
        public Image replaceItemBg_Ima;
        [HideInInspector]
        public Image searchIcon;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image bottomGroup;
        [HideInInspector]
        public Image replaceArrow;
        [HideInInspector]
        public Image lvGrp;
        [HideInInspector]
        public Image replaceItemIcon_ima;
        [HideInInspector]
        public Image platform;
        [HideInInspector]
        public Image replaceGroup;
        [HideInInspector]
        public Image autoBtn_RedDot;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image border;
        [HideInInspector]
        public Image sort_Select_Img;
        [HideInInspector]
        public Image sort_Dropdown;
        [HideInInspector]
        public Image sort_Arrow_Img;
        [HideInInspector]
        public Text guide_Btn_Txt;
        [HideInInspector]
        public Text searchTxt;
        [HideInInspector]
        public Text sort_Txt;
        [HideInInspector]
        public Text replaceItem_Qua_Txt;
        [HideInInspector]
        public Text replaceItem_Lv_Txt;
        [HideInInspector]
        public Text upgrade_Btn_Txt;
        [HideInInspector]
        public GameObject info_Grp;
        [HideInInspector]
        public GameObject midBagPack;
        [HideInInspector]
        public GameObject replaceItem;
        [HideInInspector]
        public GameObject midBag;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject petActorGroup;

        public PetComponent(Transform transform) : base(transform) {
            // searchBtn, searchIcon and searchTxt are the only lookups under SearchBtn. Every
            // other path starts at MidBag, BottomGroup or Platform.
            searchBtn = mTransform.Find("SearchBtn").GetComponent<S3Button>();
            auto_Btn = mTransform.Find("BottomGroup/Auto_Btn").GetComponent<S3Button>();
            guide_Btn = mTransform.Find("BottomGroup/Guide_Btn").GetComponent<S3Button>();
            // If a child exists but lacks the requested component, GetComponent returns null and
            // the error appears only where the field is used.
            blackMask_Btn = mTransform.Find("MidBag/ReplaceGroup/BlackMask_Btn").GetComponent<S3Button>();
            replaceItemBg_Ima = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem/ReplaceItemBg_Ima").GetComponent<Image>();
            searchIcon = mTransform.Find("SearchBtn/SearchIcon").GetComponent<Image>();
            icon = mTransform.Find("BottomGroup/Guide_Btn/Icon").GetComponent<Image>();
            // bottomGroup is the Image on the same BottomGroup object that parents auto_Btn and
            // guide_Btn.
            bottomGroup = mTransform.Find("BottomGroup").GetComponent<Image>();
            replaceArrow = mTransform.Find("MidBag/ReplaceGroup/ReplaceArrow").GetComponent<Image>();
            // lvGrp and replaceItem_Lv_Txt both pass through Info_Grp, which info_Grp also holds
            // as a GameObject.
            lvGrp = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem/Info_Grp/LvGrp").GetComponent<Image>();
            replaceItemIcon_ima = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem/ReplaceItemIcon_ima").GetComponent<Image>();
            platform = mTransform.Find("Platform").GetComponent<Image>();
            replaceGroup = mTransform.Find("MidBag/ReplaceGroup").GetComponent<Image>();
            autoBtn_RedDot = mTransform.Find("BottomGroup/Auto_Btn/AutoBtn_RedDot").GetComponent<Image>();
            viewport = mTransform.Find("MidBag/MidBagPack/Viewport").GetComponent<Image>();
            border = mTransform.Find("MidBag/Border").GetComponent<Image>();
            // The three Sort_Dropdown lookups share one parent path. Moving the dropdown requires
            // updating all three, plus sort_Txt.
            sort_Select_Img = mTransform.Find("MidBag/Border/Sort_Dropdown/Sort_Select_Img").GetComponent<Image>();
            sort_Dropdown = mTransform.Find("MidBag/Border/Sort_Dropdown").GetComponent<Image>();
            sort_Arrow_Img = mTransform.Find("MidBag/Border/Sort_Dropdown/Sort_Arrow_Img").GetComponent<Image>();
            guide_Btn_Txt = mTransform.Find("BottomGroup/Guide_Btn/Guide_Btn_Txt").GetComponent<Text>();
            searchTxt = mTransform.Find("SearchBtn/SearchTxt").GetComponent<Text>();
            sort_Txt = mTransform.Find("MidBag/Border/Sort_Dropdown/Sort_Txt").GetComponent<Text>();
            replaceItem_Qua_Txt = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem/ReplaceItem_Qua_Txt").GetComponent<Text>();
            replaceItem_Lv_Txt = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem/Info_Grp/LvGrp/ReplaceItem_Lv_Txt").GetComponent<Text>();
            upgrade_Btn_Txt = mTransform.Find("BottomGroup/Auto_Btn/Upgrade_Btn_Txt").GetComponent<Text>();
            // GameObject fields take .gameObject from the found Transform, so they need no
            // particular component on the child.
            info_Grp = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem/Info_Grp").gameObject;
            midBagPack = mTransform.Find("MidBag/MidBagPack").gameObject;
            replaceItem = mTransform.Find("MidBag/ReplaceGroup/ReplaceItem").gameObject;
            midBag = mTransform.Find("MidBag").gameObject;
            // content lies under the viewport found above, so both depend on MidBag/MidBagPack
            // staying in place.
            content = mTransform.Find("MidBag/MidBagPack/Viewport/Content").gameObject;
            // petActorGroup is a child of the Platform object whose Image is held in platform.
            petActorGroup = mTransform.Find("Platform/PetActorGroup").gameObject;
        }
    }
}
