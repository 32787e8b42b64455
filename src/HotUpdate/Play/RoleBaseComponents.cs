/*
 * Binds two role-base views to their UI. Each constructor looks up fixed child paths under the
 * given transform and caches the S3Button, Image, Text, ToggleGroupEX and GameObject references in
 * public fields. HideInInspector keeps these public fields out of the Inspector. Every path must
 * match the hierarchy exactly, because a missing child makes Find return null and the following
 * GetComponent or gameObject access throws.
 */
using HotUpdate;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// Covers the top area and container of the role-base page: the settings, head icon, rename and
    /// unfold buttons, the head frame images, and the power, name and title text.
    /// </summary>
    public class RoleBaseComponent : ComponentBase
    {
        [HideInInspector] public S3Button set_Btn;

        [HideInInspector] public S3Button headIcon_Grp;

        [HideInInspector] public S3Button changeNameBtn;

        [HideInInspector] public S3Button unfold_Btn;

        [HideInInspector] public Image icon_Ima;

        [HideInInspector] public Image hD;

        [HideInInspector] public Image bigBg;

        [HideInInspector] public Image titleIcon;

        [HideInInspector] public Image avatarFrame;

        [HideInInspector] public Image headIcon;

        [HideInInspector] public Text tabBtnTxt;

        [HideInInspector] public Text power_Txt;

        [HideInInspector] public Text name_Txt;

        [HideInInspector] public Text title_Txt;

        [HideInInspector] public GameObject base_Grp;

        [HideInInspector] public GameObject item_Grp;

        [HideInInspector] public S3Button changeHeadBtn;

        [HideInInspector] public ToggleGroupEX container;

        /// <summary>
        /// mTransform comes from ComponentBase, and every path is relative to it, so the transform
        /// passed in must be the page root.
        /// </summary>
        public RoleBaseComponent(Transform transform) : base(transform)
        {
            set_Btn = mTransform.Find("TopContain/Set_Btn").GetComponent<S3Button>();
            headIcon_Grp = mTransform.Find("TopContain/HeadIcon_Grp").GetComponent<S3Button>();
            changeNameBtn = mTransform.Find("TopContain/ChangeName_Grp/ChangeNameBtn").GetComponent<S3Button>();
            unfold_Btn = mTransform.Find("TopContain/Unfold_Btn").GetComponent<S3Button>();
            changeHeadBtn = mTransform.Find("TopContain/HeadIcon_Grp/ChangeHeadBtn").GetComponent<S3Button>();
            icon_Ima = mTransform.Find("TopContain/Unfold_Btn/Iconbg_Ima/Icon_Ima").GetComponent<Image>();
            hD = mTransform.Find("TopContain/HeadIcon_Grp/HD").GetComponent<Image>();
            bigBg = mTransform.Find("Di/BigBg").GetComponent<Image>();
            titleIcon = mTransform.Find("TopContain/HeadIcon_Grp/TitleIcon").GetComponent<Image>();
            avatarFrame = mTransform.Find("TopContain/HeadIcon_Grp/AvatarFrame").GetComponent<Image>();
            headIcon = mTransform.Find("TopContain/HeadIcon_Grp/HeadIcon").GetComponent<Image>();
            tabBtnTxt = mTransform.Find("TopContain/Set_Btn/TabBtnTxt").GetComponent<Text>();
            power_Txt = mTransform.Find("TopContain/Unfold_Btn/Power_Txt").GetComponent<Text>();
            name_Txt = mTransform.Find("TopContain/ChangeName_Grp/Name_Txt").GetComponent<Text>();
            title_Txt = mTransform.Find("TopContain/HeadIcon_Grp/TitleIcon/Title_Txt").GetComponent<Text>();
            // Base_Grp and the nested Tq_Grp/Item_Grp are held as GameObjects, while Container
            // itself is read for its ToggleGroupEX.
            base_Grp = mTransform.Find("Container/Base_Grp").gameObject;
            item_Grp = mTransform.Find("Container/Tq_Grp/Item_Grp").gameObject;
            container = mTransform.Find("Container").GetComponent<ToggleGroupEX>();
        }
    }

    /// <summary>
    /// Covers the outer frame of the role-base screen: the close button, the content area, and the
    /// two-tab type group with a label and an HD image per tab.
    /// </summary>
    public class RoleBaseMainComponent : ComponentBase
    {
        [HideInInspector] public S3Button close_Btn;

        [HideInInspector] public Image contain;

        [HideInInspector] public Image topline;

        [HideInInspector] public Image hD0;

        [HideInInspector] public Image hD1;

        [HideInInspector] public Text txt;

        [HideInInspector] public Text RoleTab1TxtT;

        [HideInInspector] public GameObject mainContain;

        [HideInInspector] public ToggleGroupEX typeGroup;

        /// <summary>
        /// Tab children are looked up by name under TypeGroup, so RoleTab0 maps to hD0 and txt, and
        /// RoleTab1 maps to hD1 and RoleTab1TxtT.
        /// </summary>
        public RoleBaseMainComponent(Transform transform) : base(transform)
        {
            close_Btn = mTransform.Find("MainContain/BotArea/BotGrp/Close_Btn").GetComponent<S3Button>();
            contain = mTransform.Find("MainContain/Contain").GetComponent<Image>();
            topline = mTransform.Find("MainContain/Contain/topline").GetComponent<Image>();
            hD0 = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab0/HD0").GetComponent<Image>();
            hD1 = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab1/HD1").GetComponent<Image>();
            txt = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab0/Txt").GetComponent<Text>();
            RoleTab1TxtT = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab1/Txt").GetComponent<Text>();
            mainContain = mTransform.Find("MainContain").gameObject;
            typeGroup = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup").GetComponent<ToggleGroupEX>();
        }
    }

}
