/*
 * Gives code typed handles to the widgets of four prefabs: a main panel, a cultivate dialog, a
 * list item and a pop-up. Each class's constructor resolves every field by a slash-separated path
 * below mTransform, which the body reads after the base constructor has run; no field is set
 * anywhere else in this code. Each lookup chains Find into GetComponent or gameObject, so a
 * renamed or moved node makes Find return null and the constructor throws. The paths here must
 * therefore be kept in step with the prefab hierarchy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
 
namespace HotUpdate.Play
{
    /// <summary>
    /// Holds the main panel's handles, grouped by type: buttons, images, texts, then plain
    /// GameObjects. Names like hD, image and img follow the prefab nodes they map to, so read each
    /// one's path in the constructor before using it.
    /// </summary>
    public class GodProtectComponent: ComponentBase
    {
        /// <summary>
        /// HideInInspector only keeps these public fields out of Unity's Inspector; they stay
        /// writable from any code, and the constructor is what fills them.
        /// </summary>
        [HideInInspector] public HotUpdate.UIExtern.S3Button remain_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button upgrade_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button costItem2;
        [HideInInspector] public HotUpdate.UIExtern.S3Button wake_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button close_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button costItem1;
        [HideInInspector] public HotUpdate.UIExtern.S3Button tongZai_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button tip_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button shenQi_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button upgradeCost;
        [HideInInspector] public UnityEngine.UI.Image remainBtn_Icon;
        [HideInInspector] public UnityEngine.UI.Image lvBg;
        [HideInInspector] public UnityEngine.UI.Image godHead_Ima;
        [HideInInspector] public UnityEngine.UI.Image line;
        [HideInInspector] public UnityEngine.UI.Image hD;
        [HideInInspector] public UnityEngine.UI.Image image;
        [HideInInspector] public UnityEngine.UI.Image upgradeCost_Img;
        [HideInInspector] public UnityEngine.UI.Image goBack_icon;
        [HideInInspector] public UnityEngine.UI.Image fullLevel_Ima;
        [HideInInspector] public UnityEngine.UI.Image di;
        [HideInInspector] public UnityEngine.UI.Image godQua_Ima;
        [HideInInspector] public UnityEngine.UI.Image godIcon_Ima;
        [HideInInspector] public UnityEngine.UI.Image bot_Bg;
        [HideInInspector] public UnityEngine.UI.Image qua_Ima;
        [HideInInspector] public UnityEngine.UI.Image costItem1_Img;
        [HideInInspector] public UnityEngine.UI.Image lockIcon;
        [HideInInspector] public UnityEngine.UI.Image viewport;
        [HideInInspector] public UnityEngine.UI.Image godProtectGroup;
        [HideInInspector] public UnityEngine.UI.Image midGroup;
        [HideInInspector] public UnityEngine.UI.Image img;
        [HideInInspector] public UnityEngine.UI.Image midGroupBigBg;
        [HideInInspector] public UnityEngine.UI.Image costItem2_Img;
        [HideInInspector] public UnityEngine.UI.Image ShenQi_BtnHDI;
        [HideInInspector] public UnityEngine.UI.Image Upgrade_BtnHDI;
        [HideInInspector] public UnityEngine.UI.Text full_Txt;
        [HideInInspector] public UnityEngine.UI.Text upgradeCost_Txt;
        [HideInInspector] public UnityEngine.UI.Text remainBtn_Txt;
        [HideInInspector] public UnityEngine.UI.Text upgrade_Txt;
        [HideInInspector] public UnityEngine.UI.Text skillName_Txt;
        [HideInInspector] public UnityEngine.UI.Text shenQiBtn_Txt;
        [HideInInspector] public UnityEngine.UI.Text skillDes_Txt;
        [HideInInspector] public UnityEngine.UI.Text lv_Txt;
        [HideInInspector] public UnityEngine.UI.Text wakeBtn_Txt;
        [HideInInspector] public UnityEngine.UI.Text unlock_Txt;
        [HideInInspector] public UnityEngine.UI.Text des_Txt;
        [HideInInspector] public UnityEngine.UI.Text tongZaiBtn_Txt;
        [HideInInspector] public UnityEngine.UI.Text name_Txt;
        [HideInInspector] public UnityEngine.UI.Text costItem2_Txt;
        [HideInInspector] public UnityEngine.UI.Text costItem1_Txt;
        [HideInInspector] public GameObject shenQiBtnLock;
        [HideInInspector] public GameObject modelParent;
        [HideInInspector] public GameObject botArea;
        [HideInInspector] public GameObject lockGroup;
        [HideInInspector] public GameObject godProtectList;
        [HideInInspector] public GameObject infoGroup;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject mainArea;
    	/// <summary>
    	/// The lookups do not depend on each other, so their order does not matter. Each path must
    	/// match the hierarchy exactly, since Transform.Find compares names case-sensitively, as
    	/// with GoBack_icon and midGroupBigBg.
    	/// </summary>
    	public GodProtectComponent(Transform transform) : base(transform)
        {
            // Most panel widgets live under MainArea/MidGroup, split into InfoGroup and LockGroup.
            // Renaming either group breaks every lookup beneath it, and this constructor then
            // throws at the first affected line.
            remain_Btn = mTransform.Find("MainArea/MidGroup/InfoGroup/Remain_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            upgrade_Btn = mTransform.Find("MainArea/MidGroup/InfoGroup/Upgrade_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // CostItem1 and CostItem2 hang directly off MainArea rather than MidGroup; each also
            // has an _Img and _Txt child fetched further down through the same prefix.
            costItem2 = mTransform.Find("MainArea/CostItem2").GetComponent<HotUpdate.UIExtern.S3Button>();
            wake_Btn = mTransform.Find("MainArea/MidGroup/LockGroup/Wake_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            close_Btn = mTransform.Find("BotArea/Bot_Bg/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            costItem1 = mTransform.Find("MainArea/CostItem1").GetComponent<HotUpdate.UIExtern.S3Button>();
            tongZai_Btn = mTransform.Find("MainArea/MidGroup/InfoGroup/TongZai_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            tip_Btn = mTransform.Find("MainArea/MidGroup/InfoGroup/Tip_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            shenQi_Btn = mTransform.Find("MainArea/MidGroup/InfoGroup/ShenQi_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            upgradeCost = mTransform.Find("MainArea/MidGroup/InfoGroup/UpgradeCost").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Child widgets are found through their parent's full path, e.g. RemainBtn_Icon via
            // Remain_Btn, so the parent button must exist for them to resolve.
            remainBtn_Icon = mTransform.Find("MainArea/MidGroup/InfoGroup/Remain_Btn/RemainBtn_Icon").GetComponent<UnityEngine.UI.Image>();
            lvBg = mTransform.Find("MainArea/MidGroup/InfoGroup/LvBg").GetComponent<UnityEngine.UI.Image>();
            godHead_Ima = mTransform.Find("MainArea/MidGroup/InfoGroup/GodHead_Ima").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("MainArea/MidGroup/InfoGroup/Line").GetComponent<UnityEngine.UI.Image>();
            // Three different nodes are named HD: this one under Wake_Btn, plus those under
            // ShenQi_Btn and Upgrade_Btn stored as ShenQi_BtnHDI and Upgrade_BtnHDI. The path, not
            // the field name, picks which one is bound.
            hD = mTransform.Find("MainArea/MidGroup/LockGroup/Wake_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            // image and the shenQiBtnLock GameObject come from the same ShenQiBtnLock subtree:
            // image is its Image child, and shenQiBtnLock is the node itself.
            image = mTransform.Find("MainArea/MidGroup/InfoGroup/ShenQi_Btn/ShenQiBtnLock/Image").GetComponent<UnityEngine.UI.Image>();
            upgradeCost_Img = mTransform.Find("MainArea/MidGroup/InfoGroup/UpgradeCost/UpgradeCost_Img").GetComponent<UnityEngine.UI.Image>();
            goBack_icon = mTransform.Find("BotArea/Bot_Bg/Close_Btn/GoBack_icon").GetComponent<UnityEngine.UI.Image>();
            fullLevel_Ima = mTransform.Find("MainArea/MidGroup/InfoGroup/FullLevel_Ima").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("MainArea/Di").GetComponent<UnityEngine.UI.Image>();
            godQua_Ima = mTransform.Find("MainArea/GodQua_Ima").GetComponent<UnityEngine.UI.Image>();
            godIcon_Ima = mTransform.Find("MainArea/GodIcon_Ima").GetComponent<UnityEngine.UI.Image>();
            bot_Bg = mTransform.Find("BotArea/Bot_Bg").GetComponent<UnityEngine.UI.Image>();
            qua_Ima = mTransform.Find("MainArea/Qua_Ima").GetComponent<UnityEngine.UI.Image>();
            costItem1_Img = mTransform.Find("MainArea/CostItem1/CostItem1_Img").GetComponent<UnityEngine.UI.Image>();
            lockIcon = mTransform.Find("MainArea/MidGroup/LockGroup/LockIcon").GetComponent<UnityEngine.UI.Image>();
            // viewport, godProtectGroup, godProtectList and content all sit along
            // MainArea/GodProtectGroup/GodProtectList/Viewport/Content, so moving the list breaks
            // four fields at once.
            viewport = mTransform.Find("MainArea/GodProtectGroup/GodProtectList/Viewport").GetComponent<UnityEngine.UI.Image>();
            godProtectGroup = mTransform.Find("MainArea/GodProtectGroup").GetComponent<UnityEngine.UI.Image>();
            midGroup = mTransform.Find("MainArea/MidGroup").GetComponent<UnityEngine.UI.Image>();
            // img is the Img node under MidGroup and midGroupBigBg is its child, whose name starts
            // lowercase in the hierarchy.
            img = mTransform.Find("MainArea/MidGroup/Img").GetComponent<UnityEngine.UI.Image>();
            midGroupBigBg = mTransform.Find("MainArea/MidGroup/Img/midGroupBigBg").GetComponent<UnityEngine.UI.Image>();
            costItem2_Img = mTransform.Find("MainArea/CostItem2/CostItem2_Img").GetComponent<UnityEngine.UI.Image>();
            ShenQi_BtnHDI = mTransform.Find("MainArea/MidGroup/InfoGroup/ShenQi_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            Upgrade_BtnHDI = mTransform.Find("MainArea/MidGroup/InfoGroup/Upgrade_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            // full_Txt sits inside FullLevel_Ima, so deactivating that image's GameObject also
            // hides this text.
            full_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/FullLevel_Ima/Full_Txt").GetComponent<UnityEngine.UI.Text>();
            upgradeCost_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/UpgradeCost/UpgradeCost_Txt").GetComponent<UnityEngine.UI.Text>();
            remainBtn_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/Remain_Btn/RemainBtn_Txt").GetComponent<UnityEngine.UI.Text>();
            upgrade_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/Upgrade_Btn/Upgrade_Txt").GetComponent<UnityEngine.UI.Text>();
            skillName_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/SkillName_Txt").GetComponent<UnityEngine.UI.Text>();
            shenQiBtn_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/ShenQi_Btn/ShenQiBtn_Txt").GetComponent<UnityEngine.UI.Text>();
            skillDes_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/SkillDes_Txt").GetComponent<UnityEngine.UI.Text>();
            lv_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/LvBg/Lv_Txt").GetComponent<UnityEngine.UI.Text>();
            wakeBtn_Txt = mTransform.Find("MainArea/MidGroup/LockGroup/Wake_Btn/WakeBtn_Txt").GetComponent<UnityEngine.UI.Text>();
            unlock_Txt = mTransform.Find("MainArea/MidGroup/LockGroup/Unlock_Txt").GetComponent<UnityEngine.UI.Text>();
            des_Txt = mTransform.Find("MainArea/MidGroup/LockGroup/Des_Txt").GetComponent<UnityEngine.UI.Text>();
            tongZaiBtn_Txt = mTransform.Find("MainArea/MidGroup/InfoGroup/TongZai_Btn/TongZaiBtn_Txt").GetComponent<UnityEngine.UI.Text>();
            name_Txt = mTransform.Find("MainArea/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            costItem2_Txt = mTransform.Find("MainArea/CostItem2/CostItem2_Txt").GetComponent<UnityEngine.UI.Text>();
            costItem1_Txt = mTransform.Find("MainArea/CostItem1/CostItem1_Txt").GetComponent<UnityEngine.UI.Text>();
            // GameObject fields take the node itself through .gameObject instead of a component,
            // so they need no particular component on the node, only that the node exists.
            shenQiBtnLock = mTransform.Find("MainArea/MidGroup/InfoGroup/ShenQi_Btn/ShenQiBtnLock").gameObject;
            modelParent = mTransform.Find("MainArea/ModelParent").gameObject;
            // BotArea and MainArea are the two top-level nodes; every other path in this
            // constructor starts from one of them.
            botArea = mTransform.Find("BotArea").gameObject;
            lockGroup = mTransform.Find("MainArea/MidGroup/LockGroup").gameObject;
            godProtectList = mTransform.Find("MainArea/GodProtectGroup/GodProtectList").gameObject;
            infoGroup = mTransform.Find("MainArea/MidGroup/InfoGroup").gameObject;
            content = mTransform.Find("MainArea/GodProtectGroup/GodProtectList/Viewport/Content").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
    	}
    }
    /// <summary>
    /// Holds the cultivate dialog's handles; every path except BlackMask starts under Bg.
    /// </summary>
    public class GodProtectCultivatePanelComponent: ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button blackMask;
        [HideInInspector] public HotUpdate.UIExtern.S3Button stop_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button fastPractice_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button practice_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button practiceItem;
        [HideInInspector] public UnityEngine.UI.Image hD;
        [HideInInspector] public UnityEngine.UI.Image practice_Img;
        [HideInInspector] public UnityEngine.UI.Image image;
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image FastPractice_BtnHDI;
        [HideInInspector] public UnityEngine.UI.Image Stop_BtnHDI;
        [HideInInspector] public UnityEngine.UI.Text stop_Txt;
        [HideInInspector] public UnityEngine.UI.Text practiceCost_Txt;
        [HideInInspector] public UnityEngine.UI.Text des_Txt;
        [HideInInspector] public UnityEngine.UI.Text practiceBtn_Txt;
        [HideInInspector] public UnityEngine.UI.Text title_Txt;
        [HideInInspector] public UnityEngine.UI.Text fastPracticeBtn_Txt;
        [HideInInspector] public UnityEngine.UI.Text practiceI_Txt;
        [HideInInspector] public GameObject itemGroup;
    	/// <summary>
    	/// As in the main panel, a missing path throws on the spot, so a dialog prefab that lacks
    	/// any listed node cannot be wrapped at all.
    	/// </summary>
    	public GodProtectCultivatePanelComponent(Transform transform) : base(transform)
        {
            // BlackMask is a sibling of Bg and is bound as an S3Button, not an Image.
            blackMask = mTransform.Find("BlackMask").GetComponent<HotUpdate.UIExtern.S3Button>();
            stop_Btn = mTransform.Find("Bg/Stop_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("Bg/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            fastPractice_Btn = mTransform.Find("Bg/FastPractice_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            practice_Btn = mTransform.Find("Bg/Practice_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            practiceItem = mTransform.Find("Bg/PracticeItem").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Practice_Btn, FastPractice_Btn and Stop_Btn each have their own HD child, bound as
            // hD, FastPractice_BtnHDI and Stop_BtnHDI respectively.
            hD = mTransform.Find("Bg/Practice_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            practice_Img = mTransform.Find("Bg/PracticeItem/Practice_Img").GetComponent<UnityEngine.UI.Image>();
            image = mTransform.Find("Bg/Image").GetComponent<UnityEngine.UI.Image>();
            // bg reads the same Bg node that prefixes the other paths.
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            FastPractice_BtnHDI = mTransform.Find("Bg/FastPractice_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            Stop_BtnHDI = mTransform.Find("Bg/Stop_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            stop_Txt = mTransform.Find("Bg/Stop_Btn/Stop_Txt").GetComponent<UnityEngine.UI.Text>();
            // practiceCost_Txt is under PracticeItem, whereas practiceI_Txt sits directly under
            // Bg, so the two texts move independently.
            practiceCost_Txt = mTransform.Find("Bg/PracticeItem/PracticeCost_Txt").GetComponent<UnityEngine.UI.Text>();
            des_Txt = mTransform.Find("Bg/Des_Txt").GetComponent<UnityEngine.UI.Text>();
            practiceBtn_Txt = mTransform.Find("Bg/Practice_Btn/PracticeBtn_Txt").GetComponent<UnityEngine.UI.Text>();
            title_Txt = mTransform.Find("Bg/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            fastPracticeBtn_Txt = mTransform.Find("Bg/FastPractice_Btn/FastPracticeBtn_Txt").GetComponent<UnityEngine.UI.Text>();
            practiceI_Txt = mTransform.Find("Bg/PracticeI_Txt").GetComponent<UnityEngine.UI.Text>();
            // itemGroup is bound only as a GameObject, so any component on ItemGroup is left for
            // other code to fetch.
            itemGroup = mTransform.Find("Bg/ItemGroup").gameObject;
    	}
    }
    /// <summary>
    /// Holds one list entry's handles; all five sub-widgets are children of Group, and group is the
    /// node they hang from.
    /// </summary>
    public class GodProtectItemComponent: ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button qua_Ima;
        [HideInInspector] public UnityEngine.UI.Image icon;
        [HideInInspector] public UnityEngine.UI.Image putOnIcon;
        [HideInInspector] public UnityEngine.UI.Image lockIcon;
        [HideInInspector] public UnityEngine.UI.Image hD;
        [HideInInspector] public GameObject group;
    	/// <summary>
    	/// Built once per entry, so each entry's prefab instance needs the full Group subtree.
    	/// </summary>
    	public GodProtectItemComponent(Transform transform) : base(transform)
        {
            // Qua_Ima is bound as an S3Button despite its _Ima suffix; the lookup only yields a
            // usable field if that node carries an S3Button.
            qua_Ima = mTransform.Find("Group/Qua_Ima").GetComponent<HotUpdate.UIExtern.S3Button>();
            icon = mTransform.Find("Group/Icon").GetComponent<UnityEngine.UI.Image>();
            putOnIcon = mTransform.Find("Group/PutOnIcon").GetComponent<UnityEngine.UI.Image>();
            lockIcon = mTransform.Find("Group/LockIcon").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("Group/HD").GetComponent<UnityEngine.UI.Image>();
            group = mTransform.Find("Group").gameObject;
    	}
    }
    /// <summary>
    /// Holds the pop-up's handles; apart from BlackMask, every node sits under popArea, whose name
    /// starts lowercase in the hierarchy.
    /// </summary>
    public class GodProtectPopComponent: ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button blackMask;
        [HideInInspector] public HotUpdate.UIExtern.S3Button closeTip_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button confirm_Btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button qua;
        [HideInInspector] public UnityEngine.UI.Image popArea;
        [HideInInspector] public UnityEngine.UI.Image closeIma;
        [HideInInspector] public UnityEngine.UI.Image image;
        [HideInInspector] public UnityEngine.UI.Image arrow;
        [HideInInspector] public UnityEngine.UI.Image list;
        [HideInInspector] public UnityEngine.UI.Text title_Txt;
        [HideInInspector] public UnityEngine.UI.Text txt;
        [HideInInspector] public UnityEngine.UI.Text txt1;
        [HideInInspector] public UnityEngine.UI.Text txt2;
        [HideInInspector] public UnityEngine.UI.Text qua_Txt;
        [HideInInspector] public GameObject content;
    	/// <summary>
    	/// Every lookup below must succeed, or construction stops with an exception before any
    	/// later field is assigned.
    	/// </summary>
    	public GodProtectPopComponent(Transform transform) : base(transform)
        {
            blackMask = mTransform.Find("BlackMask").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeTip_Btn = mTransform.Find("popArea/CloseTip_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            confirm_Btn = mTransform.Find("popArea/Confirm_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // qua is an S3Button at popArea/Qua, whose children Arrow and Qua_Txt are bound as
            // arrow and qua_Txt.
            qua = mTransform.Find("popArea/Qua").GetComponent<HotUpdate.UIExtern.S3Button>();
            popArea = mTransform.Find("popArea").GetComponent<UnityEngine.UI.Image>();
            closeIma = mTransform.Find("popArea/CloseTip_Btn/closeIma").GetComponent<UnityEngine.UI.Image>();
            image = mTransform.Find("popArea/Image").GetComponent<UnityEngine.UI.Image>();
            arrow = mTransform.Find("popArea/Qua/Arrow").GetComponent<UnityEngine.UI.Image>();
            // list is the Image on popArea/list, and content is the Content node two levels below
            // it under Viewport; the Viewport node itself gets no field here.
            list = mTransform.Find("popArea/list").GetComponent<UnityEngine.UI.Image>();
            title_Txt = mTransform.Find("popArea/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            // txt is the label inside Confirm_Btn, while txt1 and txt2 are direct children of
            // popArea.
            txt = mTransform.Find("popArea/Confirm_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            txt1 = mTransform.Find("popArea/Txt1").GetComponent<UnityEngine.UI.Text>();
            txt2 = mTransform.Find("popArea/Txt2").GetComponent<UnityEngine.UI.Text>();
            qua_Txt = mTransform.Find("popArea/Qua/Qua_Txt").GetComponent<UnityEngine.UI.Text>();
            content = mTransform.Find("popArea/list/Viewport/Content").gameObject;
    	}
    }
}
