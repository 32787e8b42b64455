/*
 * Binds two prefab views by finding their children at fixed paths once in each constructor and
 * caching the Image, Text, S3Button and GameObject references in public fields for callers to
 * fill. StrongholdActorItemComponent covers a slot with an add button, an info panel and a hot
 * indicator. StrongholdActorPopComponent covers a popup with mark, put-on and close buttons and a
 * race item group.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class StrongholdActorItemComponent : ComponentBase {
        [HideInInspector]public Image addBtn;
        [HideInInspector]public Image addIma;
        [HideInInspector]public Image info;
        [HideInInspector]public Image hp_ima;
        [HideInInspector]public Image bg;
        [HideInInspector]public Image icon;
        [HideInInspector]public Image star;
        [HideInInspector]public Image mask;
        [HideInInspector]public Image hot;
        [HideInInspector]public Image hotIcon;
        [HideInInspector]public Text starTxt;
        [HideInInspector]public Text quaTxt;
        [HideInInspector]public Text time;
        [HideInInspector]public Text hotNum;
        /// <summary>
        /// Each path is relative to the transform passed to the base constructor. If a child is
        /// renamed or moved, Transform.Find returns null and the GetComponent call on it throws, so
        /// the prefab hierarchy and these strings must change together.
        /// </summary>
        public StrongholdActorItemComponent(Transform transform) : base(transform) {
            addBtn = mTransform.Find("AddBtn").GetComponent<Image>();
            addIma = mTransform.Find("AddBtn/AddIma").GetComponent<Image>();
            info = mTransform.Find("Info").GetComponent<Image>();
            hp_ima = mTransform.Find("Info/hp_ima").GetComponent<Image>();
            bg = mTransform.Find("Info/bg").GetComponent<Image>();
            icon = mTransform.Find("Info/icon").GetComponent<Image>();
            star = mTransform.Find("Info/Star").GetComponent<Image>();
            mask = mTransform.Find("Info/Mask").GetComponent<Image>();
            hot = mTransform.Find("Hot").GetComponent<Image>();
            hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<Image>();
            starTxt = mTransform.Find("Info/Star/StarTxt").GetComponent<Text>();
            quaTxt = mTransform.Find("Info/QuaTxt").GetComponent<Text>();
            time = mTransform.Find("Info/Mask/Time").GetComponent<Text>();
            hotNum = mTransform.Find("Hot/HotNum").GetComponent<Text>();
        }
    }
    public class StrongholdActorPopComponent : ComponentBase {
        [HideInInspector]public S3Button mark;
        [HideInInspector]public S3Button putOnBtn;
        [HideInInspector]public S3Button closeBtn;
        [HideInInspector]public Image container;
        [HideInInspector]public Image icon;
        [HideInInspector]public Image RaceItemIconI;
        [HideInInspector]public Text title;
        [HideInInspector]public Text putOnTxt;
        [HideInInspector]public GameObject group;
        [HideInInspector]public GameObject raceItem;
        [HideInInspector]public GameObject RaceItemGroup;
        [HideInInspector]public GameObject GroupRaceItem; //raceItem
        [HideInInspector]public GameObject RaceItemGroup1;
        /// <summary>
        /// Mark is looked up directly under the root, while every other control lives under
        /// Container, so the popup prefab needs both of those as top-level children.
        /// </summary>
        public StrongholdActorPopComponent(Transform transform) : base(transform) {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            putOnBtn = mTransform.Find("Container/PutOnBtn").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            // icon and RaceItemIconI are looked up from the same path, so both fields refer to one
            // Image.
            icon = mTransform.Find("Container/Group/RaceItem/Icon").GetComponent<Image>();
            RaceItemIconI = mTransform.Find("Container/Group/RaceItem/Icon").GetComponent<Image>();
            title = mTransform.Find("Container/Title").GetComponent<Text>();
            putOnTxt = mTransform.Find("Container/PutOnBtn/PutOnTxt").GetComponent<Text>();
            group = mTransform.Find("Container/Group").gameObject;
            raceItem = mTransform.Find("Container/Group/RaceItem").gameObject;
            RaceItemGroup = mTransform.Find("Container/Group/RaceItem/Group").gameObject;
            // GroupRaceItem resolves the same path as raceItem, and RaceItemGroup1 the same as
            // RaceItemGroup, so each pair names one GameObject.
            GroupRaceItem = mTransform.Find("Container/Group/RaceItem").gameObject;
            RaceItemGroup1 = mTransform.Find("Container/Group/RaceItem/Group").gameObject;
        }
    }
}
