/*
 * Binds named children of a talent-panel prefab to typed fields once, when the object is
 * constructed, so UI code can use them without searching the hierarchy again. Each of the three
 * classes passes its root Transform to ComponentBase, then resolves slash-separated paths relative
 * to mTransform and stores an S3Button, Image, Text or GameObject for each. TalentComponent covers
 * the panel: its TalentPack area, point display, search button and the BotContainer/Tip_Des detail
 * box. TalentItemComponent covers a single talent cell, and TalentRowItemComponent holds one row
 * object. The fields are public so other code can read them, and are hidden from the Unity
 * Inspector because code fills them rather than the editor.
 */
using UnityEngine;
using UnityEngine.UI;

using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
/// <summary>
/// 组件化
/// </summary>
public class TalentComponent : ComponentBase
{
    /// <summary>
    /// Holds the node at TalentPack/Viewport/Content. It is stored as a GameObject because no
    /// single component is taken from it.
    /// </summary>
    [HideInInspector] public GameObject content;
    /// <summary>
    /// Point is itself a button, and its subtree also holds Reset_Btn, Bg_Ima, Point_Ima and
    /// Num_Txt, so reset_Btn, bg_Ima, point_Ima and num_Txt all have this node as their parent.
    /// </summary>
    [HideInInspector] public S3Button point;
    [HideInInspector] public S3Button talentUp_Btn;
    [HideInInspector] public Image talentPack;
    [HideInInspector] public Image nextLevek;
    [HideInInspector] public Text lockTxt;
    [HideInInspector] public Text nextAddTxt;
    [HideInInspector] public Text nextLevelTxt;
    [HideInInspector] public Text maxLevelTxt;
    [HideInInspector] public Image maxLevel;
    [HideInInspector] public Text skillUp_Txt;
    [HideInInspector] public Image lockIma;
    [HideInInspector] public Image tipsPointIma;
    [HideInInspector] public Text needPointTxt;
    [HideInInspector] public Image level_Ima;
    [HideInInspector] public S3Button reset_Btn;
    [HideInInspector] public S3Button searchBtn;
    /// <summary>
    /// needPoint is a button, and its TipsPointIma, Bg_Ima and NeedPointTxt children are stored
    /// separately in tipsPointIma, NeedPointBg_ImaI and needPointTxt.
    /// </summary>
    [HideInInspector] public S3Button needPoint;
    [HideInInspector] public Text level_Txt;
    [HideInInspector] public Text searchTxt;
    [HideInInspector] public GameObject botContainer;
    [HideInInspector] public Text addTxt;
    [HideInInspector] public Text num_Txt;
    [HideInInspector] public GameObject icon;
    [HideInInspector] public Image icon_Ima;
    [HideInInspector] public Image bigBg;
    [HideInInspector] public Text nameTxt;
    [HideInInspector] public GameObject tip_Des;
    [HideInInspector] public Image line;
    /// <summary>
    /// This zhuBgOn is the one under Tip_Des/Icon in the detail box; TalentItemComponent has its
    /// own field with the same name for each cell.
    /// </summary>
    [HideInInspector] public Image zhuBgOn;
    [HideInInspector] public Image bg;
    [HideInInspector] public Image viewport;
    [HideInInspector] public Image bg_Ima;
    [HideInInspector] public Image searchIcon;
    [HideInInspector] public Image di;
    [HideInInspector] public Image point_Ima;
    /// <summary>
    /// DiBgI and NeedPointBg_ImaI, like bg and bg_Ima, point to similarly named background nodes
    /// that are told apart only by their parent path: Tip_Des/Di, Tip_Des/NeedPoint, BotContainer
    /// and Point.
    /// </summary>
    [HideInInspector] public Image DiBgI;
    [HideInInspector] public Image NeedPointBg_ImaI;

    /// <summary>
    /// Every path must exist under the given transform. Transform.Find returns null for a missing
    /// child, and the chained GetComponent call then throws, so a renamed prefab node fails here
    /// during construction. A node that exists but lacks the requested component leaves its field
    /// equal to null.
    /// </summary>
    public TalentComponent(Transform transform) : base(transform)
    {
        // Each lookup starts from mTransform, so the order of these assignments carries no
        // dependency.
        point = mTransform.Find("Point").GetComponent<S3Button>();
        talentUp_Btn = mTransform.Find("BotContainer/Tip_Des/TalentUp_Btn").GetComponent<S3Button>();
        reset_Btn = mTransform.Find("Point/Reset_Btn").GetComponent<S3Button>();
        searchBtn = mTransform.Find("SearchBtn").GetComponent<S3Button>();
        needPoint = mTransform.Find("BotContainer/Tip_Des/NeedPoint").GetComponent<S3Button>();
        talentPack = mTransform.Find("TalentPack").GetComponent<Image>();
        nextLevek = mTransform.Find("BotContainer/Tip_Des/NextLevek").GetComponent<Image>();
        maxLevel = mTransform.Find("BotContainer/Tip_Des/MaxLevel").GetComponent<Image>();
        lockIma = mTransform.Find("BotContainer/Tip_Des/TalentUp_Btn/LockIma").GetComponent<Image>();
        tipsPointIma = mTransform.Find("BotContainer/Tip_Des/NeedPoint/TipsPointIma").GetComponent<Image>();
        level_Ima = mTransform.Find("BotContainer/Tip_Des/Icon/Level_Ima").GetComponent<Image>();
        icon_Ima = mTransform.Find("BotContainer/Tip_Des/Icon/Icon_Ima").GetComponent<Image>();
        bigBg = mTransform.Find("BotContainer/Tip_Des/Icon/BigBg").GetComponent<Image>();
        line = mTransform.Find("BotContainer/Tip_Des/Line").GetComponent<Image>();
        zhuBgOn = mTransform.Find("BotContainer/Tip_Des/Icon/ZhuBgOn").GetComponent<Image>();
        bg = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
        viewport = mTransform.Find("TalentPack/Viewport").GetComponent<Image>();
        bg_Ima = mTransform.Find("Point/Bg_Ima").GetComponent<Image>();
        searchIcon = mTransform.Find("SearchBtn/SearchIcon").GetComponent<Image>();
        di = mTransform.Find("BotContainer/Tip_Des/Di").GetComponent<Image>();
        point_Ima = mTransform.Find("Point/Point_Ima").GetComponent<Image>();
        DiBgI = mTransform.Find("BotContainer/Tip_Des/Di/Bg").GetComponent<Image>();
        NeedPointBg_ImaI = mTransform.Find("BotContainer/Tip_Des/NeedPoint/Bg_Ima").GetComponent<Image>();
        lockTxt = mTransform.Find("BotContainer/Tip_Des/LockTxt").GetComponent<Text>();
        nextAddTxt = mTransform.Find("BotContainer/Tip_Des/NextLevek/NextAddTxt").GetComponent<Text>();
        nextLevelTxt = mTransform.Find("BotContainer/Tip_Des/NextLevek/NextLevelTxt").GetComponent<Text>();
        maxLevelTxt = mTransform.Find("BotContainer/Tip_Des/MaxLevel/MaxLevelTxt").GetComponent<Text>();
        skillUp_Txt = mTransform.Find("BotContainer/Tip_Des/TalentUp_Btn/SkillUp_Txt").GetComponent<Text>();
        needPointTxt = mTransform.Find("BotContainer/Tip_Des/NeedPoint/NeedPointTxt").GetComponent<Text>();
        level_Txt = mTransform.Find("BotContainer/Tip_Des/Icon/Level_Ima/Level_Txt").GetComponent<Text>();
        searchTxt = mTransform.Find("SearchBtn/SearchTxt").GetComponent<Text>();
        addTxt = mTransform.Find("BotContainer/Tip_Des/AddTxt").GetComponent<Text>();
        num_Txt = mTransform.Find("Point/Num_Txt").GetComponent<Text>();
        nameTxt = mTransform.Find("BotContainer/Tip_Des/NameTxt").GetComponent<Text>();
        // These four nodes are stored as GameObjects rather than components, which gives callers
        // the node itself.
        content = mTransform.Find("TalentPack/Viewport/Content").gameObject;
        botContainer = mTransform.Find("BotContainer").gameObject;
        icon = mTransform.Find("BotContainer/Tip_Des/Icon").gameObject;
        tip_Des = mTransform.Find("BotContainer/Tip_Des").gameObject;

    }

}
/// <summary>
/// 组件化
/// </summary>
public class TalentItemComponent : ComponentBase
{
    [HideInInspector] public Image zhuBg;
    [HideInInspector] public Image zhuBgOn;
    [HideInInspector] public Image bigBg;
    [HideInInspector] public Image icon;
    [HideInInspector] public Image zhuPitchOn;
    [HideInInspector] public Image zhuJiHuo;
    [HideInInspector] public Image levelBg;
    [HideInInspector] public Image bigBgOn;
    [HideInInspector] public Text levelTxt;
    [HideInInspector] public Image lockIma;
    [HideInInspector] public Image hD;
    [HideInInspector] public GameObject row;

    /// <summary>
    /// All lookups here are direct children of the cell root, with no nested paths.
    /// </summary>
    public TalentItemComponent(Transform transform) : base(transform)
    {
        zhuBg = mTransform.Find("ZhuBg").GetComponent<Image>();
        zhuBgOn = mTransform.Find("ZhuBgOn").GetComponent<Image>();
        bigBg = mTransform.Find("BigBg").GetComponent<Image>();
        icon = mTransform.Find("Icon").GetComponent<Image>();
        zhuPitchOn = mTransform.Find("ZhuPitchOn").GetComponent<Image>();
        zhuJiHuo = mTransform.Find("ZhuJiHuo").GetComponent<Image>();
        levelBg = mTransform.Find("LevelBg").GetComponent<Image>();
        bigBgOn = mTransform.Find("BigBgOn").GetComponent<Image>();
        levelTxt = mTransform.Find("LevelTxt").GetComponent<Text>();
        lockIma = mTransform.Find("LockIma").GetComponent<Image>();
        hD = mTransform.Find("HD").GetComponent<Image>();
        // row is the only child of the cell stored as a GameObject.
        row = mTransform.Find("Row").gameObject;

    }

}
/// <summary>
/// 组件化
/// </summary>
public class TalentRowItemComponent : ComponentBase
{
    [HideInInspector] public GameObject talentRowItem;

    /// <summary>
    /// Takes the row's transform and resolves its single field from it through Find; no other child
    /// is looked up.
    /// </summary>
    public TalentRowItemComponent(Transform transform) : base(transform)
    {
        talentRowItem = mTransform.Find("").gameObject;

    }

}
}
