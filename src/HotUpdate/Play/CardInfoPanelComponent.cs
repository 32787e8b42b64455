/*
 * Binds the card detail panel's prefab hierarchy to typed fields. The constructor looks up each
 * named child path under the root transform once. For most nodes it stores the S3Button, Image or
 * Text component; for three nodes it stores the GameObject itself. Callers then read and drive
 * these fields directly instead of searching the hierarchy again. The card preview under
 * InfoGroup/CardItem uses the same child layout that CardItemComponent reads, with every path
 * prefixed by InfoGroup/CardItem/.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// The class holds no logic beyond the lookups. Every field is public and assignable, so any
    /// code holding the instance can read or replace them.
    /// </summary>
    public class CardInfoPanelComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector on each public field keeps it out of the Unity Inspector without
        /// changing its accessibility from code.
        /// </summary>
        [HideInInspector]
        public S3Button equipMask;
        [HideInInspector]
        public S3Button add_Btn;
        [HideInInspector]
        public S3Button cardBg_Ima;
        [HideInInspector]
        public S3Button dismount_Btn;
        [HideInInspector]
        public S3Button lockIcon_Btn;
        [HideInInspector]
        public S3Button unLock_Btn;
        [HideInInspector]
        public S3Button strengthen_Btn;
        [HideInInspector]
        public S3Button bagMask;
        [HideInInspector]
        public S3Button bottomMask;
        [HideInInspector]
        public S3Button close_Btn;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image selectedGroup;
        [HideInInspector]
        public Image rightHD;
        [HideInInspector]
        public Image lockGroup;
        [HideInInspector]
        public Image equipedIcon;
        [HideInInspector]
        public Image levBg;
        [HideInInspector]
        public Image rbIcon_Ima;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image addGroup;
        [HideInInspector]
        public Image cardIcon_Ima;
        [HideInInspector]
        public Image cardItem;
        [HideInInspector]
        public Image starUpMax;
        [HideInInspector]
        public Image selectedIcon;
        [HideInInspector]
        public Image selectedFrame;
        [HideInInspector]
        public Image image;
        [HideInInspector]
        public Image infoGroup;
        [HideInInspector]
        public Image suitNumBg;
        [HideInInspector]
        public Image suitIcon;
        [HideInInspector]
        public Image suitIconBg;
        [HideInInspector]
        public Image upArrow;
        [HideInInspector]
        public Image wearDesGroup;
        /// <summary>
        /// This is the same node that CardItemComponent stores as image: the Image directly under
        /// the card's LockGroup.
        /// </summary>
        [HideInInspector]
        public Image LockGroupImageI;
        [HideInInspector]
        public Text suitDes_Txt;
        [HideInInspector]
        public Text suitNum_Txt;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text mat_Txt;
        [HideInInspector]
        public Text tip_Txt;
        [HideInInspector]
        public Text lev_Txt;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public Text Strengthen_BtnTxtT;
        [HideInInspector]
        public Text StarUpMaxTxtT;
        [HideInInspector]
        public Text Tip3Tip_TxtT;
        [HideInInspector]
        public Text Dismount_BtnTxtT;
        [HideInInspector]
        public Text Tip2Tip_TxtT;
        /// <summary>
        /// TopPoint and BottomPoint sit at the panel root, beside the three masks, not inside
        /// InfoGroup.
        /// </summary>
        [HideInInspector]
        public GameObject topPoint;
        [HideInInspector]
        public GameObject bottomPoint;
        /// <summary>
        /// This is the card's inner InfoGroup, a different node from infoGroup above, which is the
        /// panel-level InfoGroup fetched as an Image.
        /// </summary>
        [HideInInspector]
        public GameObject CardItemInfoGroup;
        /// <summary>
        /// Every lookup starts from mTransform, so this body relies on the base constructor having
        /// run first. If Transform.Find cannot resolve a path, the chained GetComponent call throws
        /// NullReferenceException and no panel is constructed. If a node exists but lacks the
        /// requested component, that field is simply left null, and the problem only shows when the
        /// field is used.
        /// </summary>
        public CardInfoPanelComponent(Transform transform) : base(transform)
        {
            // Paths are relative to the root and separated by '/'. Renaming or moving a node in
            // the prefab means updating the matching string here.
            equipMask = mTransform.Find("EquipMask").GetComponent<S3Button>();
            add_Btn = mTransform.Find("InfoGroup/CardItem/AddGroup/Add_Btn").GetComponent<S3Button>();
            // The card background is fetched as an S3Button despite its _Ima suffix, so that node
            // must carry an S3Button component, not only an Image.
            cardBg_Ima = mTransform.Find("InfoGroup/CardItem/CardBg_Ima").GetComponent<S3Button>();
            dismount_Btn = mTransform.Find("InfoGroup/Dismount_Btn").GetComponent<S3Button>();
            lockIcon_Btn = mTransform.Find("InfoGroup/LockIcon_Btn").GetComponent<S3Button>();
            unLock_Btn = mTransform.Find("InfoGroup/UnLock_Btn").GetComponent<S3Button>();
            strengthen_Btn = mTransform.Find("InfoGroup/Strengthen_Btn").GetComponent<S3Button>();
            bagMask = mTransform.Find("BagMask").GetComponent<S3Button>();
            bottomMask = mTransform.Find("BottomMask").GetComponent<S3Button>();
            close_Btn = mTransform.Find("InfoGroup/Close_Btn").GetComponent<S3Button>();
            line = mTransform.Find("InfoGroup/Line").GetComponent<Image>();
            selectedGroup = mTransform.Find("InfoGroup/CardItem/SelectedGroup").GetComponent<Image>();
            // The next several lookups reach into the card's nested InfoGroup, not the panel-level
            // InfoGroup that shares its name.
            rightHD = mTransform.Find("InfoGroup/CardItem/InfoGroup/rightHD").GetComponent<Image>();
            lockGroup = mTransform.Find("InfoGroup/CardItem/InfoGroup/LockGroup").GetComponent<Image>();
            equipedIcon = mTransform.Find("InfoGroup/CardItem/InfoGroup/EquipedIcon").GetComponent<Image>();
            levBg = mTransform.Find("InfoGroup/CardItem/InfoGroup/LevBg").GetComponent<Image>();
            rbIcon_Ima = mTransform.Find("InfoGroup/CardItem/InfoGroup/RbIcon_Ima").GetComponent<Image>();
            hD = mTransform.Find("InfoGroup/CardItem/AddGroup/Add_Btn/HD").GetComponent<Image>();
            addGroup = mTransform.Find("InfoGroup/CardItem/AddGroup").GetComponent<Image>();
            cardIcon_Ima = mTransform.Find("InfoGroup/CardItem/CardBg_Ima/CardIcon_Ima").GetComponent<Image>();
            cardItem = mTransform.Find("InfoGroup/CardItem").GetComponent<Image>();
            starUpMax = mTransform.Find("InfoGroup/Strengthen_Btn/StarUpMax").GetComponent<Image>();
            selectedIcon = mTransform.Find("InfoGroup/CardItem/SelectedGroup/SelectedIcon").GetComponent<Image>();
            selectedFrame = mTransform.Find("InfoGroup/CardItem/SelectedFrame").GetComponent<Image>();
            image = mTransform.Find("InfoGroup/Image").GetComponent<Image>();
            // The panel-level InfoGroup is fetched as an Image, so the container itself must carry
            // an Image component.
            infoGroup = mTransform.Find("InfoGroup").GetComponent<Image>();
            suitNumBg = mTransform.Find("InfoGroup/SuitInfoGroup/SuitIconBg/SuitNumBg").GetComponent<Image>();
            suitIcon = mTransform.Find("InfoGroup/SuitInfoGroup/SuitIconBg/SuitIcon").GetComponent<Image>();
            suitIconBg = mTransform.Find("InfoGroup/SuitInfoGroup/SuitIconBg").GetComponent<Image>();
            upArrow = mTransform.Find("InfoGroup/SuitInfoGroup/UpArrow").GetComponent<Image>();
            wearDesGroup = mTransform.Find("InfoGroup/WearDesGroup").GetComponent<Image>();
            LockGroupImageI = mTransform.Find("InfoGroup/CardItem/InfoGroup/LockGroup/Image").GetComponent<Image>();
            suitDes_Txt = mTransform.Find("InfoGroup/SuitInfoGroup/SuitDes_Txt").GetComponent<Text>();
            suitNum_Txt = mTransform.Find("InfoGroup/SuitInfoGroup/SuitIconBg/SuitNumBg/SuitNum_Txt").GetComponent<Text>();
            txt = mTransform.Find("InfoGroup/Image/Txt").GetComponent<Text>();
            mat_Txt = mTransform.Find("InfoGroup/CardItem/InfoGroup/Mat_Txt").GetComponent<Text>();
            // The three Tip_Txt labels share one name and differ only by their Tip1, Tip2 or Tip3
            // parent, which is why each path must include that parent.
            tip_Txt = mTransform.Find("InfoGroup/WearDesGroup/Tip1/Tip_Txt").GetComponent<Text>();
            lev_Txt = mTransform.Find("InfoGroup/CardItem/InfoGroup/LevBg/Lev_Txt").GetComponent<Text>();
            name_Txt = mTransform.Find("InfoGroup/Name_Txt").GetComponent<Text>();
            Strengthen_BtnTxtT = mTransform.Find("InfoGroup/Strengthen_Btn/Txt").GetComponent<Text>();
            // This path ends in lowercase txt, unlike the Txt label under Strengthen_Btn just
            // above. Each string must match its node's name exactly as spelled in the hierarchy.
            StarUpMaxTxtT = mTransform.Find("InfoGroup/Strengthen_Btn/StarUpMax/txt").GetComponent<Text>();
            Tip3Tip_TxtT = mTransform.Find("InfoGroup/WearDesGroup/Tip3/Tip_Txt").GetComponent<Text>();
            Dismount_BtnTxtT = mTransform.Find("InfoGroup/Dismount_Btn/Txt").GetComponent<Text>();
            Tip2Tip_TxtT = mTransform.Find("InfoGroup/WearDesGroup/Tip2/Tip_Txt").GetComponent<Text>();
            // These two nodes are kept as GameObjects, so they need no particular component; they
            // only have to exist at these paths.
            topPoint = mTransform.Find("TopPoint").gameObject;
            bottomPoint = mTransform.Find("BottomPoint").gameObject;
            CardItemInfoGroup = mTransform.Find("InfoGroup/CardItem/InfoGroup").gameObject;
        }
    }
}
