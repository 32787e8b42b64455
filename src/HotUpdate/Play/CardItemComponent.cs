/*
 * Binds one card slot's prefab hierarchy to typed fields for code that displays a card. The
 * constructor resolves each child path under the slot's root once. It keeps the S3Button, Image or
 * Text component for most nodes, and the GameObject for InfoGroup. The layout matches the card
 * preview that CardInfoPanelComponent reads under InfoGroup/CardItem, except Arrow, which only
 * this view looks up.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CardItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button cardBg_Ima;
        [HideInInspector]
        public S3Button add_Btn;
        [HideInInspector]
        public Image selectedGroup;
        [HideInInspector]
        public Image arrow;
        [HideInInspector]
        public Image rightHD;
        [HideInInspector]
        public Image image;
        [HideInInspector]
        public Image lockGroup;
        [HideInInspector]
        public Image equipedIcon;
        [HideInInspector]
        public Image selectedFrame;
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
        public Image selectedIcon;
        [HideInInspector]
        public Text mat_Txt;
        [HideInInspector]
        public Text lev_Txt;
        [HideInInspector]
        public GameObject infoGroup;
        /// <summary>
        /// This body depends on mTransform from the base constructor. A missing path makes the
        /// chained GetComponent throw NullReferenceException, while a missing component only leaves
        /// the field null.
        /// </summary>
        public CardItemComponent(Transform transform) : base(transform)
        {
            // As in the panel, the card background is fetched as an S3Button, so that node must
            // carry one.
            cardBg_Ima = mTransform.Find("CardBg_Ima").GetComponent<S3Button>();
            add_Btn = mTransform.Find("AddGroup/Add_Btn").GetComponent<S3Button>();
            selectedGroup = mTransform.Find("SelectedGroup").GetComponent<Image>();
            arrow = mTransform.Find("Arrow").GetComponent<Image>();
            rightHD = mTransform.Find("InfoGroup/rightHD").GetComponent<Image>();
            // image is the Image under InfoGroup/LockGroup, the node the panel stores as
            // LockGroupImageI.
            image = mTransform.Find("InfoGroup/LockGroup/Image").GetComponent<Image>();
            lockGroup = mTransform.Find("InfoGroup/LockGroup").GetComponent<Image>();
            equipedIcon = mTransform.Find("InfoGroup/EquipedIcon").GetComponent<Image>();
            selectedFrame = mTransform.Find("SelectedFrame").GetComponent<Image>();
            levBg = mTransform.Find("InfoGroup/LevBg").GetComponent<Image>();
            rbIcon_Ima = mTransform.Find("InfoGroup/RbIcon_Ima").GetComponent<Image>();
            hD = mTransform.Find("AddGroup/Add_Btn/HD").GetComponent<Image>();
            addGroup = mTransform.Find("AddGroup").GetComponent<Image>();
            cardIcon_Ima = mTransform.Find("CardBg_Ima/CardIcon_Ima").GetComponent<Image>();
            selectedIcon = mTransform.Find("SelectedGroup/SelectedIcon").GetComponent<Image>();
            mat_Txt = mTransform.Find("InfoGroup/Mat_Txt").GetComponent<Text>();
            lev_Txt = mTransform.Find("InfoGroup/LevBg/Lev_Txt").GetComponent<Text>();
            // infoGroup is kept as a GameObject, whereas its children, such as LockGroup and
            // LevBg, are fetched as Image components.
            infoGroup = mTransform.Find("InfoGroup").gameObject;
        }
    }
}
